/*
 * Plugs this service into the broker. Initialize parses the serialized database entries and
 * registers this module, the controller type and a BLL built for those databases in the Unity
 * container, which lets the container supply the controller's two constructor arguments. It also
 * creates the scheduler over that BLL. SetPorts hands the ports to the BLL and keeps them, and
 * BrokerReady starts the scheduler with the stored databases and ports. So the calls must come in
 * that order; SetPorts before Initialize would find BLL null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

using BxServiceLib.Extensibility;
using BxServiceCommon;
using BxServiceBrokerWebAPIBase;

using Unity;

using BxLibCore;
using BxPPSBLLModules;
using BxPPSDALModules;
using System.Reflection;
using BxServiceLib.Configuration;

namespace BXManufacturing.PDCProcessor
{
    public class BXPPSPDCProcessorWebAPI : IWebAPIModuleBase, IWebAPIModuleAccessChecker
    {
        private List<DatabaseEntry> Databases { get; set; }

        private int Port { get; set; }
        private int SslPort { get; set; }

        private BXPPSPDCProcessorBLL BLL { get; set; }
        private BXPPSPDCProcessorScheduler PDCProcessorScheduler { get; set; }

        public void Initialize(IUnityContainer unity, string serializedDatabaseEntries)
        {
            Databases = BxServiceLib.Configuration.DatabaseEntry.ToList(serializedDatabaseEntries);

            unity.RegisterInstance(this);
            unity.RegisterType<BXPPSPDCProcessorController>();

            // The BLL receives this assembly's version.
            BLL = new BXPPSPDCProcessorBLL(Assembly.GetAssembly(GetType()).GetName().Version);
            BLL.SetDatabases(Databases);
            unity.RegisterInstance(BLL);

            PDCProcessorScheduler = new BXPPSPDCProcessorScheduler(BLL);
        }

        public void SetPorts(int port, int sslPort)
        {
            Port = port;
            SslPort = sslPort;

            BLL.SetPorts(port, sslPort);
        }

        /// <summary>
        /// An unknown company throws from the BLL instead of returning false.
        /// </summary>
        public bool CheckCompany(IActionTaskInfoAccess pageTask)
        {
            return BLL.CheckCompany(pageTask.Company);
        }

        public bool CheckAccess(IActionTaskInfoAccess pageTask)
        {
            // mindig igaz, mert itt nincs authentikáció
            return true;
        }

        public string GetModule(IActionTaskInfoAccess pageTask)
        {
            return null;
        }

        public Dictionary<string, int> GetMaxConcurrentConnections(string company)
        {
            // NULL, vagy üres hasíttábla=> akkor nincs connection limit
            return null;
        }

        public void BrokerReady(IUnityContainer unity)
        {
            // ha minden modul megvan, akkor indul csak el a PDC processzoáló szál! A módosított port miatt.
            PDCProcessorScheduler.Run(Databases, Port, SslPort);
        }
    }
}
