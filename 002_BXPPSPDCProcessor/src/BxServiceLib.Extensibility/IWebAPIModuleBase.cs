using BxServiceCommon;
using Unity;

namespace BxServiceLib.Extensibility
{
    /// <summary>
    /// A Web API module that the service broker loads: Initialize, then SetPorts, then BrokerReady once every module is
    /// initialised and the broker accepts requests.
    /// </summary>
    public interface IWebAPIModuleBase
    {
        void Initialize(IUnityContainer unity, string serializedDatabaseEntries);
        void SetPorts(int port, int sslPort);
        void BrokerReady(IUnityContainer unity);
    }

    /// <summary>
    /// The checks that the service broker asks a module for before it dispatches a request.
    /// </summary>
    public interface IWebAPIModuleAccessChecker
    {
        bool CheckCompany(IActionTaskInfoAccess pageTask);
        bool CheckAccess(IActionTaskInfoAccess pageTask);
    }
}
