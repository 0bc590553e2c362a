// Namespaces that the files import and take nothing from.
namespace BxServiceBrokerWebAPIBase { }
namespace BxPPSDataSets.BxPPSDataSetTableAdapters { }
