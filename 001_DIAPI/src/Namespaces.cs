// Namespaces that the files import and take nothing from.
namespace BxLocalization { }
namespace BxDataSetsInterfaces { }
namespace BxPPSDALModules.LayoutOptTypes { }
