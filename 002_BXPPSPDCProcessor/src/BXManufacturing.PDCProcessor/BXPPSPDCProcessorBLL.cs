/*
 * Serves booking-processing requests for each configured company database. SetDatabases has to run
 * first: it builds a connection-parameter object and a BxPPSBLLModule for each database entry and
 * stores both under the company database name. Every request method then looks both up by the
 * request's AuthenticationContext. ProcessBooking loads one PDC booking by ID and stores an Error
 * state when the booking has no production order operation; otherwise it hands the booking to
 * PDCBookingProcess. It returns that method's result text, or a flattened exception text when
 * anything throws.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BxServiceLib.Configuration;
using BxLibCore;
using BxDALInterfaces;
using BxPPSDataSets;
using BxPPSDataSets.BxPPSDataSetTableAdapters;
using BxPPSBLLModules;
using BxPPSDALModules;
using BxPPSLocalization;
using BxPPS_DAL;

using BLServicesBaseInterfaces;

namespace BXManufacturing.PDCProcessor
{
    public class BXPPSPDCProcessorBLL : IPDCProcessorServices
    {
        private List<DatabaseEntry> Databases { get; set; }

        private int Port { get; set; }
        private int SslPort { get; set; }

        /// <summary>
        /// Sessions and PPSBLLs share the same keys, the CompanyDB of each entry, and SetDatabases
        /// replaces both dictionaries on each call.
        /// </summary>
        private Dictionary<string, BxDBConnectionParams> Sessions { get; set; }
        private Dictionary<string, BxPPSBLLModule> PPSBLLs { get; set; }

        private Version ServerVersion { get; set; }

        public BXPPSPDCProcessorBLL(Version serverVersion)
        {
            ServerVersion = serverVersion;
        }

        public string ProcessBooking(BLRequestContext request, string id)
        {
            // These lookups run outside the try, so a company that SetDatabases didn't register
            // throws to the caller instead of producing a returned message.
            BxDBConnectionParams dbConnParams = Sessions[request.AuthenticationContext];
            BxPPSBLLModule bll = PPSBLLs[request.AuthenticationContext];

            string retVal = null;
            try
            {
                BxPPSDataSet.PDCBookingDataTable pdcBookingTable = bll.PDCBookingTableQueryByID(dbConnParams, id);
                // When no booking matches the ID, retVal stays null and null is returned.
                if (pdcBookingTable.Rows.Count > 0)
                {
                    BxPPSDataSet.PDCBookingRow pdcBookingRow = pdcBookingTable[0];

                    // rendelés művelet ellenőrzése: ha nembetöltött, akkor kész hiba, rögtön errorba ment a bookingolás
                    if (BxCoreUtility.IsEmpty(pdcBookingRow.ProductionOrderOperationID))
                    {
                        retVal = L.ProdOrderOperationNotFoundFormat(pdcBookingRow.ProductionOrderDocEntry, pdcBookingRow.OperationCode);
                        // The row is saved in the Error state with the same text that is returned,
                        // so the failure is recorded on the booking as well as reported.
                        pdcBookingRow.InventoryProcessState = BxPPSDataSet.VVPDCProcessStateEnum.Error;
                        pdcBookingRow.InventoryProcessError = retVal;
                        bll.PDCBookingUpdate(dbConnParams, pdcBookingRow);
                    }
                    else
                    {
                        // With config value BXPTCCIM set (default false), missing materials are
                        // inserted into the booking before processing.
                        if (bll.GetBXConfigValueBool(dbConnParams, "BXPTCCIM", false))
                        {
                            bll.PDCBooking_InsertMissingMaterials(pdcBookingRow);
                        }

                        bll.PDCBookingProcess(dbConnParams, pdcBookingRow, out retVal, 1, 0);
                    }
                }
            }
            catch (Exception e)
            {
                // Walks the InnerException chain, joining messages with ", " and stack traces with
                // ", STACKIN="; an outer "A" wrapping "B" gives "EXCEPTION= A, B", a newline, then
                // the traces.
                string errMsg = e.Message;
                string stackTrace = e.StackTrace;
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                    errMsg += ", " + e.Message;
                    stackTrace += ", STACKIN=" + e.StackTrace;
                }
                retVal = "EXCEPTION= " + errMsg + Environment.NewLine + stackTrace;
            }

            return retVal;
        }

        public bool TriggerProcessing(BLRequestContext request)
        {
            BxDBConnectionParams dbConnParams = Sessions[request.AuthenticationContext];
            BxPPSBLLModule bll = PPSBLLs[request.AuthenticationContext];

            return true;
        }

        #region Initialization, Check

        public void SetDatabases(List<DatabaseEntry> dblist)
        {
            Databases = dblist;

            Sessions = new Dictionary<string, BxDBConnectionParams>();
            PPSBLLs = new Dictionary<string, BxPPSBLLModule>();

            foreach (DatabaseEntry databaseEntry in Databases)
            {
                string dbServer = databaseEntry.Server;
                // For HANADB the port is appended to the server in host:port form; the other
                // versions use the server name as given.
                if (databaseEntry.SQLVersion == "HANADB") dbServer += ":" + BxCoreUtility.IntToString(databaseEntry.Port);
                BxDBConnectionParams dbConnParams = new BxDBConnectionParams(
                    dbServer, databaseEntry.DatabaseName, databaseEntry.SAPUsername,
                    databaseEntry.SAPPassword, databaseEntry.Language, databaseEntry.SQLUser,
                    databaseEntry.SQLPassword, false);
                switch (databaseEntry.SQLVersion)
                {
                    case "MSSQL 2005": dbConnParams.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2005; break;
                    case "MSSQL 2008": dbConnParams.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2008; break;
                    case "MSSQL 2012": dbConnParams.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2012; break;
                    case "HANADB": dbConnParams.DbServerType = BxDBConnectionParams.DbServerTypeEnum.HanaDB; break;
                }
                dbConnParams.ForceUnTrustedConnectionWithSBODI = true;
                dbConnParams.SBOMainVersion = "2007";

                // Audit and PPS sequence services are initialized for each database before any
                // booking for it is processed.
                BxDALforADONET.BxADONETTransaction.AuditSequenceServiceInitialize(dbConnParams);
                BxPPS_DALModulesManager.Get(dbConnParams).InitializeSequenceService();

                // A duplicate CompanyDB makes Add throw, which aborts setup for the entries that
                // follow.
                PPSBLLs.Add(dbConnParams.CompanyDB, new BxPPSBLLModule(dbConnParams));
                Sessions.Add(dbConnParams.CompanyDB, dbConnParams);
            }
        }

        public bool CheckCompany(string company)
        {
            // Reports an unknown company by throwing, so the method returns true or throws, never
            // false.
            if (!Sessions.ContainsKey(company)) throw new Exception("Unknown/unconfigured company: " + company);

            return true;
        }

        public void SetPorts(int port, int sslPort)
        {
            Port = port;
            SslPort = sslPort;
        }

        #endregion

    }
}
