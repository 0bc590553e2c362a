// Namespaces that the files import and take nothing from yet; their types come with the files that use them.
namespace BxDALInterfaces { }
namespace BxPPSLocalization { }
