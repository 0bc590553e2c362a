/*
 * Runs one background polling thread for each configured database whose BXDBV config value reads
 * as something other than -1. Each thread asks this service's own HTTP endpoint to process pending
 * PDC bookings one at a time. Each loop pass checks ShouldWait, processes up to 50 new bookings
 * and up to 50 error bookings whose retry time has come, sleeps for the configured interval and
 * marks the running status. The running flag and thread map are shared under mySchedulerLock. A
 * thread that leaves its loop while the flag is set reinitializes its connection and starts its
 * own replacement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Net;

using BxDALInterfaces;
using BxDALforSBODIAPI;

using BxServiceLib.Configuration;
using BxServiceLib.Base;

using BxLibCore;

using BxPPS_DAL;
using BxPPSDataSets;
using BxPPSBLLModules;
using BxPPSDALModules;

using System.Reflection.Emit;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Unity;

namespace BXManufacturing.PDCProcessor
{
    public class BXPPSPDCProcessorScheduler
    {
        /// <summary>
        /// Each booking gets up to this many HTTP calls in one pass before it is logged as failed.
        /// </summary>
        private const int NUMBER_OF_TRIES_TO_PROCESSPDCS = 3;
        /// <summary>
        /// Besides the pause between tries, this value converts seconds to milliseconds: the loop
        /// sleeps this times PDCProcessIntervalSeconds, so the default 30 becomes 30000 ms.
        /// </summary>
        private const int DELAY_BETWEEN_TRIES_INMSEC = 1000;
        private const int MARK_MINUTE_INTERVAL = 10;
        /// <summary>
        /// Caps each ProcessPDCBookings call; a pass makes two calls, so it handles at most 50 new
        /// and 50 retried bookings, and the rest wait for later passes.
        /// </summary>
        private const int MAXIMAL_PROCESS_IN_ONE_RUN = 50;
        private const int DEFAULT_INTERVAL_SECONDS = 30;
        private const string HIDDEN_PASSWORD = "****";
        private const string PDC_EVENT_LOG_SOURCE = "PDC Processing Server";

        private int myPort;
        private int mySslPort;

        private BXPPSPDCProcessorBLL BLL { get; set; }

        /// <summary>
        /// Each thread builds its own Logger, so every company database writes to its own log file;
        /// Run uses an empty name for its setup log. SetupLogging must run before
        /// ConsoleWriteLineAndLog, which uses myLogger.
        /// </summary>
        public class Logger
        {
            protected BxLoggingFacility myLogger;
            public void SetupLogging(string dbName)
            {
                myLogger = new BxLoggingFacility();
                String logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BX\\BX Service Broker\\Logs");
                if (!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);
                myLogger.InitLoggerForFileLogging(logPath, "Fensanix Manufacturing PDCProcessor-" + dbName, "[{TIME}] {LEVEL} - {MESSAGE}", BxLoggingFacility.LogLevelSettingsEnum.Debug);
            }

            public string NowToString()
            {
                return DateTime.Now.ToString("yyyy.MM.dd. HH:mm:ss");
            }

            public void ConsoleWriteLineAndLog(string s, EventLogEntryType level)
            {
                myLogger.Log(level, s);
                Console.WriteLine("[" + NowToString() + "] " + s);
            }

            public void LogToEventLog(string message, EventLogEntryType messageType)
            {
                Util.LogEventToEventLog(PDC_EVENT_LOG_SOURCE, message, messageType);
            }
        }

        /// <summary>
        /// mySchedulerThreads maps CompanyDB to its loop thread; it and mySchedulerRunning are read
        /// and written only under mySchedulerLock.
        /// </summary>
        private Dictionary<string, Thread> mySchedulerThreads = null;
        private bool mySchedulerRunning = false;
        private readonly object mySchedulerLock = null;

        public bool SchedulerRunning
        {
            get
            {
                lock (mySchedulerLock)
                {
                    return mySchedulerRunning;
                }
            }
        }

        /// <summary>
        /// While this holds NULL_Date, the check after each sleep calls
        /// PDCProcessorMarkRunningStatus on every pass.
        /// </summary>
        private DateTime myLastProcessPDCBookingTime = BxCoreUtility.NULL_Date;

        public BXPPSPDCProcessorScheduler(BXPPSPDCProcessorBLL bll)
        {
            BLL = bll;
            mySchedulerLock = new object();
            mySchedulerThreads = new Dictionary<string, Thread>();
        }

        /// <summary>
        /// The myPort set here forms the URL of every booking request. Languages are set after the
        /// business layers and before the threads start, because each thread takes its UI culture
        /// from DBConnection.Culture when it is created.
        /// </summary>
        public void Run(List<DatabaseEntry> databases, int port,int sslPort)
        {
            Logger logger = new Logger();
            logger.SetupLogging("");
            try
            {
                myPort = port;
                mySslPort = sslPort;
                List<DBConnection> dbConnections = SetupBusinessLayers(logger, databases);
                SetupSAPLanguages(dbConnections);

                foreach (DBConnection dbCon in dbConnections)
                {
                    // Databases whose BXDBV value is -1 or unreadable get no thread.
                    if (dbCon.IsManufacturingDB)
                    {
                        StartNewThread(dbCon);
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the flag makes any loop thread already started leave its loop at its
                // next check and skip the restart; the original error is rethrown wrapped.
                logger.LogToEventLog(ex.ToString(), EventLogEntryType.Error);
                lock (mySchedulerLock)
                {
                    mySchedulerRunning = false;
                }
                throw new Exception("Error in preparation", ex);
            }
        }

        /// <summary>
        /// The flag is set and the thread registered under the lock before Start, so the new loop
        /// sees the flag on its first check. Add throws on an existing CompanyDB entry, which the
        /// restart path avoids by removing the old entry first.
        /// </summary>
        private void StartNewThread(DBConnection dbCon)
        {
            Thread loopThread = new Thread(ProcessPDCBookingsLoop);
            loopThread.CurrentUICulture = dbCon.Culture;
            lock (mySchedulerLock)
            {
                mySchedulerRunning = true;
                mySchedulerThreads.Add(dbCon.DBConnectionParams.CompanyDB, loopThread);
            }
            loopThread.Start(dbCon);
        }

        /// <summary>
        /// Errors inside a processing pass are logged and the loop goes on; an error from
        /// ShouldWait, the sleep or the status mark ends the loop and leads to the restart block
        /// below.
        /// </summary>
        private void ProcessPDCBookingsLoop(object inputParam)
        {
            DBConnection dbCon = (DBConnection)inputParam;
            Logger logger = new Logger();
            logger.SetupLogging(dbCon.DBConnectionParams.CompanyDB);
            try
            {
                while (SchedulerRunning)
                {
                    if (!ShouldWait(dbCon))
                    {
                        bool wasProcessing = false;
                        try
                        {
                            wasProcessing = ProcessPDCBookingOne(dbCon, logger);
                        }
                        catch (Exception ex)
                        {
                            string m = ex.Message;
                            string st = ex.StackTrace;
                            while (ex.InnerException != null)
                            {
                                ex = ex.InnerException;
                                m += ", " + ex.Message;
                                st += ", STACKIN=" + ex.StackTrace;
                            }
                            logger.ConsoleWriteLineAndLog(m + Environment.NewLine + st, EventLogEntryType.Error);
                        }
                    }

                    Thread.Sleep(DELAY_BETWEEN_TRIES_INMSEC*dbCon.PDCProcessIntervalSeconds);

                    // klienseknek is meg kell mutatnunk, hogy elunk :)
                    if (BxCoreUtility.IsNullDate(myLastProcessPDCBookingTime) || (dbCon.DBConnectionParams.GetDateTimeNow() - myLastProcessPDCBookingTime).TotalMinutes > MARK_MINUTE_INTERVAL)
                    {
                        dbCon.BLLModule.PDCProcessorMarkRunningStatus(dbCon.DBConnectionParams);
                    }
                }
            }
            catch (Exception ex)
            {
                // A thread abort is rethrown wrapped, which skips the restart block; any other
                // error goes to the event log and execution falls through to it.
                if (ex is ThreadAbortException) throw new Exception(ex.Message, ex);
                else logger.LogToEventLog(ex.ToString(), EventLogEntryType.Error);
            }

            // The thread removes its own entry and, if the flag is still set, rebuilds the
            // connection and starts a replacement on the same DBConnection. StartNewThread takes
            // this lock again, which works because the lock is re-entrant for its holder.
            lock (mySchedulerLock)
            {
                mySchedulerThreads.Remove(dbCon.DBConnectionParams.CompanyDB);
                if (mySchedulerRunning)
                {
                    InitializeDBConnection(logger, dbCon);
                    if (dbCon.IsManufacturingDB) StartNewThread(dbCon);
                }
            }
        }

        /// <summary>
        /// A row with no retry number, or one at or below zero, is due at once. Otherwise retry
        /// number k waits the k-th entry of RetryTimeMinutes after the last process date and time:
        /// with [5, 30], retry 2 that failed at 10:00 is due from 10:30. A retry number past the
        /// end of the list gives false.
        /// </summary>
        protected bool RetryTimeReached(DBConnection dbCon, BxPPSDataSet.PDCBookingRow row)
        {
            if (BxCoreUtility.IsNullInt(row.InventoryProcessRetryNumber))
                return true;
            if (row.InventoryProcessRetryNumber <= 0)
                return true;

            DateTime failureTime = BxCoreUtility.JoinDateTimeComposite(row.InventoryProcessDate, row.InventoryProcessTime);
            TimeSpan failureDuration = dbCon.DBConnectionParams.GetDateTimeNow() - failureTime;

            int retryNum = row.InventoryProcessRetryNumber - 1; // the first retry waits the first configured time
            if ((dbCon.RetryTimeMinutes != null) && (dbCon.RetryTimeMinutes.Count > retryNum))
            {
                int retryMinuteLimit = dbCon.RetryTimeMinutes[retryNum];
                if (failureDuration.TotalMinutes >= retryMinuteLimit)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when either query returned rows, even if ShouldWait stopped the batch
        /// before any of them was processed.
        /// </summary>
        private bool ProcessPDCBookingOne(DBConnection dbCon, Logger logger)
        {
            bool wasProcessing = false;
            BxPPSDataSet.PDCBookingDataTable bookings = dbCon.BLLModule.PDCBookingTableQueryNotUndoneByProcessState(dbCon.DBConnectionParams, (int)BxPPSDataSet.VVPDCProcessStateEnum.New, false, dbCon.DBConnectionParams.GetDateTimeNow());
            if (ProcessPDCBookings(dbCon, bookings, logger)) wasProcessing = true;

            BxPPSDataSet.PDCBookingDataTable allErrors = dbCon.BLLModule.PDCBookingTableQueryProcessStateErrorRetry(dbCon.DBConnectionParams, dbCon.DBConnectionParams.GetDateTimeNow());
            // Due retry rows are cloned into a fresh table so the batch holds only them, in query
            // order; AcceptChanges marks each copied row unchanged.
            BxPPSDataSet.PDCBookingDataTable retryBookings = BxPPSDataSet.Me.NewPDCBookingDataTable();
            foreach (BxPPSDataSet.PDCBookingRow row in allErrors)
            {
                if (RetryTimeReached(dbCon, row))
                {
                    BxPPSDataSet.PDCBookingRow retryRow = retryBookings.NewPDCBookingRow();
                    BxCoreUtility.CloneRow(row, retryRow);
                    retryBookings.AddPDCBookingRow(retryRow);
                    retryBookings.AcceptChanges();
                }
            }
            if (ProcessPDCBookings(dbCon, retryBookings, logger)) wasProcessing = true;

            return wasProcessing;
        }

        /// <summary>
        /// Processes rows in table order up to MAXIMAL_PROCESS_IN_ONE_RUN. The scheduler only logs
        /// each outcome and doesn't change the row; the booking's state is written by the service
        /// the HTTP call reaches.
        /// </summary>
        private bool ProcessPDCBookings(DBConnection dbCon, BxPPSDataSet.PDCBookingDataTable bookings, Logger logger)
        {
            bool wasProcessing = bookings.Rows.Count > 0;
            String errorMsg = null;

            int bookingCountForProcess = bookings.Count;
            if (bookingCountForProcess > MAXIMAL_PROCESS_IN_ONE_RUN) bookingCountForProcess = MAXIMAL_PROCESS_IN_ONE_RUN;

            for (int i = 0; i < bookingCountForProcess; i++)
            {
                // ShouldWait is rechecked before every booking, so a wait window that opens
                // mid-batch stops the rest of it.
                if (ShouldWait(dbCon))
                {
                    break;
                }

                BxPPSDataSet.PDCBookingRow pdcBookingRow = (BxPPSDataSet.PDCBookingRow)bookings.Rows[i];

                logger.ConsoleWriteLineAndLog("Starting processing of PDC booking " + pdcBookingRow.Code, EventLogEntryType.Information);
                try
                {
                    int n = 0;
                    bool ok = false;
                    // Up to three tries with a one-second sleep between them and none after the
                    // last. An exception from the call leaves the loop and goes to the catch
                    // below, which moves on to the next booking.
                    while (n < NUMBER_OF_TRIES_TO_PROCESSPDCS && !ok)
                    {
                        errorMsg = null;
                        using (MyWebClient wc = new MyWebClient())
                        {
                            // GetWebRequest multiplies this value by DELAY_BETWEEN_TRIES_INMSEC,
                            // so 1000 here gives a request timeout of 1,000,000 ms.
                            wc.SetTimeout(DELAY_BETWEEN_TRIES_INMSEC);
                            // The Basic credentials are the company database, a backslash, an
                            // empty user part and an empty password: for a company "DEMO" the
                            // encoded text is "DEMO\:".
                            wc.Headers.Add("Authorization", "Basic " + BxCoreUtility.EncodeTo64(string.Format("{0}{1}{2}:{3}", dbCon.DBConnectionParams.CompanyDB, "\\", string.Empty,string.Empty))); // itt a password üres stringnek kell lennie, különben sosem enged át, mert ilyenkor a pwszó NULL
                            // The request goes over plain HTTP to this host on myPort. The
                            // booking's Code becomes the bookingid query value, which
                            // ProcessBooking in the BLL looks up as the booking ID.
                            errorMsg = wc.DownloadString(new Uri(string.Format("http://localhost:{0}/api/bxppspdcprocessor/?bookingid={1}", myPort, pdcBookingRow.Code)));
                            // The body is the action's return value as JSON: a null result arrives
                            // as null and an empty string as two quote marks, so both count as
                            // success like an empty body.
                            if (BxCoreUtility.IsEmpty(errorMsg) || errorMsg.Equals("null", StringComparison.InvariantCultureIgnoreCase) || errorMsg.Equals("\"\""))
                            {
                                ok = true;
                            }
                            else
                            {
                                n++;
                                if (n < NUMBER_OF_TRIES_TO_PROCESSPDCS)
                                {
                                    Thread.Sleep(DELAY_BETWEEN_TRIES_INMSEC);
                                }
                            }
                        }
                    }
                    if(!ok)
                    {
                        logger.ConsoleWriteLineAndLog("Processing of PDC booking " + pdcBookingRow.Code + " failed: " + errorMsg, EventLogEntryType.Error);
                    }
                    else
                    {
                        logger.ConsoleWriteLineAndLog("Processing of PDC booking " + pdcBookingRow.Code+" successful!", EventLogEntryType.Information);
                    }
                }
                catch (Exception e)
                {
                    string errMsg = e.Message;
                    string stackTrace = e.StackTrace;
                    while (e.InnerException != null)
                    {
                        e = e.InnerException;
                        errMsg += ", " + e.Message;
                        stackTrace += ", STACKIN=" + e.StackTrace;
                    }
                    logger.ConsoleWriteLineAndLog("EXCEPTION= " + errMsg + Environment.NewLine + stackTrace,EventLogEntryType.Error);
                }
            }

            return wasProcessing;
        }

        /// <summary>
        /// Decides whether processing should pause, using a date (BXPPBSDT), a time (BXPPBSTM) and
        /// a minute count (BXPPPBM) from config. A missing or unparseable value, or a minute count
        /// of zero or less, means no wait. Otherwise a start in the future is replaced in config by
        /// the current date and time and the call waits. A past start waits until start plus the
        /// minute count has passed.
        /// </summary>
        private bool ShouldWait(DBConnection dbCon)
        {
            String nextStartingTime = dbCon.BLLModule.GetBXConfigValue(dbCon.DBConnectionParams, "BXPPBSDT");
            DateTime nextStart = BxCoreUtility.NULL_Date;
            try
            {
                nextStart = BxCoreUtility.DateParse(nextStartingTime);
            }
            catch (Exception)
            {
            }
            if (nextStart == BxCoreUtility.NULL_Date) return false;

            String nextStartingMinute = dbCon.BLLModule.GetBXConfigValue(dbCon.DBConnectionParams, "BXPPBSTM");
            BxTime nextStartMinute = new BxTime();
            try
            {
                nextStartMinute = new BxTime(BxCoreUtility.IntParse(nextStartingMinute));
            }
            catch (Exception)
            {
            }
            if (nextStartMinute.IsNull()) return false;

            //m: percmod, m-kent próbál ismét
            String m = dbCon.BLLModule.GetBXConfigValue(dbCon.DBConnectionParams, "BXPPPBM");
            int pbm = 0;
            try
            {
                pbm = BxCoreUtility.IntParse(m);
            }
            catch (Exception)
            {
            }
            if (pbm <= 0) return false;

            DateTime nowdt = dbCon.DBConnectionParams.GetDateTimeNow();

            //sb kezdési ideje + pbm > mostani idő - akkor wait, egyéb esetben ne waitoljunk
            nextStart = new DateTime(nextStart.Year, nextStart.Month, nextStart.Day, nextStartMinute.Hour, nextStartMinute.Minute, 0);
            // Example: with a stored start of 11:00 and a time now of 10:05, config is rewritten
            // to today and 10:05 and true is returned; with 15 minutes, the next calls then wait
            // until 10:20.
            if (DateTime.Compare(nextStart, nowdt) == 1 )
            {
                dbCon.BLLModule.SetBXConfigValue(dbCon.DBConnectionParams, "BXPPBSDT", BxCoreUtility.DateToString(nowdt));
                dbCon.BLLModule.SetBXConfigValue(dbCon.DBConnectionParams, "BXPPBSTM", new BxTime(nowdt.Hour,nowdt.Minute).SBOInternalFormat);
                if (pbm > 0) return true;
                return false;
            }

            // Example: start 10:00 with 15 minutes waits at 10:05, since 10:15 is not before it,
            // and stops waiting at 10:20.
            nextStart = nextStart.AddMinutes(pbm);

            if (DateTime.Compare(nextStart, nowdt) == -1) return false;

            return true;
        }

        private List<DBConnection> ReadConnectionConfig(Logger logger, List<DatabaseEntry> dbList)
        {
            List<DBConnection> dbConnections = new List<DBConnection>();
            foreach (DatabaseEntry entry in dbList)
            {
                string dbServer = entry.Server;
                if (entry.SQLVersion == "HANADB") dbServer += ":"+entry.Port.ToString();
                BxDBConnectionParams p = new BxDBConnectionParams(dbServer, entry.DatabaseName, entry.SAPUsername, entry.SAPPassword, entry.Language, entry.SQLUser, entry.SQLPassword);
                switch (entry.SQLVersion)
                {
                    case "MSSQL 2005": p.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2005; break;
                    case "MSSQL 2008": p.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2008; break;
                    case "MSSQL 2012": p.DbServerType = BxDBConnectionParams.DbServerTypeEnum.Sql2012; break;
                    case "HANADB": p.DbServerType = BxDBConnectionParams.DbServerTypeEnum.HanaDB; break;
                }
                p.ForceUnTrustedConnectionWithSBODI = true;
                p.SBOMainVersion = "2007";

                dbConnections.Add(new DBConnection(p));
            }
            return dbConnections;
        }

        private List<DBConnection> SetupBusinessLayers(Logger logger, List<DatabaseEntry> dbList)
        {
            List<DBConnection> dbConnections = ReadConnectionConfig(logger, dbList);
            foreach (DBConnection dbCon in dbConnections)
            {
                InitializeDBConnection(logger, dbCon);
            }
            return dbConnections;
        }

        /// <summary>
        /// Runs at startup and again on each thread restart, creating fresh BLL and DAL modules
        /// each time. A BXDBV value of -1, or any exception while reading the two config values,
        /// marks the database as non-manufacturing, so it gets no thread; if the interval read
        /// fails, the previous interval stays. Sequence services and retry times are set up only
        /// for manufacturing databases. The logged summary replaces both passwords.
        /// </summary>
        private void InitializeDBConnection(Logger logger, DBConnection dbCon)
        {
            dbCon.BLLModule = new BxPPSBLLModule(dbCon.DBConnectionParams);
            dbCon.DALModule = new BxPPSDALModule();

            int dbVersion = -1;
            string logMessage = "";
            try
            {
                dbCon.PDCProcessIntervalSeconds = (int)dbCon.BLLModule.GetBXConfigValueInt(dbCon.DBConnectionParams, "BXPDCPIT", DEFAULT_INTERVAL_SECONDS);
                dbVersion = (int)dbCon.BLLModule.GetBXConfigValueInt(dbCon.DBConnectionParams, "BXDBV", -1);
            }
            catch (Exception e)
            {
                logMessage = "Error at company initialization: " + e.Message + Environment.NewLine;
            }

            if (dbVersion != -1)
            {
                dbCon.IsManufacturingDB = true;

                BxDALforADONET.BxADONETTransaction.AuditSequenceServiceInitialize(dbCon.DBConnectionParams);
                BxPPS_DALModulesManager.Get(dbCon.DBConnectionParams).InitializeSequenceService();

                LoadRetryTimes(dbCon);

                logMessage += string.Format("ConnectionConfig: Server: {0}, Database: {1}, DBUser {2}, DBPassword: {3}, SBOUser: {4}, SBOPassword: {5}, Language: {6}, SQLVersion: {7}, Interval: {8} (from Fensanix Manufacturing AddOn Settings)",
                                            dbCon.DBConnectionParams.Server, dbCon.DBConnectionParams.CompanyDB, dbCon.DBConnectionParams.SAUser, HIDDEN_PASSWORD, dbCon.DBConnectionParams.UserName, HIDDEN_PASSWORD, dbCon.DBConnectionParams.Language, dbCon.DBConnectionParams.DbServerType.ToString(), dbCon.PDCProcessIntervalSeconds);
            }
            else
            {
                dbCon.IsManufacturingDB = false;

                logMessage += string.Format("No Fensanix Manufacturing AddOn installed on company db: {0}",
                                            dbCon.DBConnectionParams.CompanyDB);
            }
            logger.LogToEventLog(logMessage, EventLogEntryType.Information);
            logger.ConsoleWriteLineAndLog(logMessage, EventLogEntryType.Information);
        }

        /// <summary>
        /// Per-database state shared by Run, the loop thread and its restart: connection
        /// parameters, modules, interval, retry list and culture.
        /// </summary>
        public class DBConnection
        {
            public BxDBConnectionParams DBConnectionParams { get; set; }
            public int PDCProcessIntervalSeconds { get; set; }
            public bool IsManufacturingDB { get; set; }

            public BxPPSBLLModule BLLModule { get; set; }
            public BxPPSDALModule DALModule { get; set; }
            public List<int> RetryTimeMinutes { get; set; }

            public SBODIVVLanguageEnum SAPLang { get; set; }
            public System.Globalization.CultureInfo Culture { get; set; }

            public DBConnection(BxDBConnectionParams dbConnectionParams)
            {
                DBConnectionParams = dbConnectionParams;
                PDCProcessIntervalSeconds = DEFAULT_INTERVAL_SECONDS;
                BLLModule = null;
                DALModule = null;
                RetryTimeMinutes = new List<int>();
                SAPLang = SBODIVVLanguageEnum.hu_hu;
                Culture = System.Globalization.CultureInfo.CurrentCulture;
            }
        }

        /// <summary>
        /// Maps each database's Language string to the enum and then to a culture name; an unknown
        /// culture name makes the CultureInfo constructor throw, which Run reports as a preparation
        /// error.
        /// </summary>
        private void SetupSAPLanguages(List<DBConnection> dbConnections)
        {
            foreach (DBConnection dbCon in dbConnections)
            {
                dbCon.SAPLang = BxUtility.GetSAPLangForString(dbCon.DBConnectionParams.Language);
                dbCon.Culture = new System.Globalization.CultureInfo(BxUtility.GetCultureString(dbCon.SAPLang));
            }
        }

        /// <summary>
        /// Reads BXPPS006 as a semicolon-separated list of minutes and skips zero entries: "5;0;60"
        /// gives [5, 60]. A lone -1 returns early with an empty list, so RetryTimeReached returns
        /// false for every row with a positive retry number. An empty value or a list of zeros
        /// falls back to [30].
        /// </summary>
        private void LoadRetryTimes(DBConnection dbCon)
        {
            string retryTimes = dbCon.BLLModule.GetBXConfigValue(dbCon.DBConnectionParams, "BXPPS006");
            dbCon.RetryTimeMinutes = new List<int>();
            if (!BxCoreUtility.IsEmpty(retryTimes))
            {
                string[] retryTimeList = retryTimes.Split(';');
                if ((retryTimeList.Length == 1) && (BxCoreUtility.IntParse(retryTimeList[0]) == -1))
                    return;

                foreach (string s in retryTimeList)
                {
                    int minuteLimit = BxCoreUtility.IntParse(s);
                    if (minuteLimit != 0)
                        dbCon.RetryTimeMinutes.Add(minuteLimit);
                }
            }

            //Ne hagyd default nélkül...
            if (dbCon.RetryTimeMinutes.Count <= 0)
            {
                dbCon.RetryTimeMinutes.Add(30);
            }
        }

        #region WebClient Timeout változtatás

        /// <summary>
        /// WebClient whose requests take their timeout from myTimeout multiplied by
        /// DELAY_BETWEEN_TRIES_INMSEC; without a SetTimeout call the default 30 gives 30000 ms.
        /// </summary>
        class MyWebClient : WebClient
        {
            private int myTimeout = 30;
            public void SetTimeout(int seconds)
            {
                myTimeout = seconds;
            }
            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest w = base.GetWebRequest(uri);
                w.Timeout = myTimeout * DELAY_BETWEEN_TRIES_INMSEC;
                return w;
            }
        }

        #endregion
    }
}
