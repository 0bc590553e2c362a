/*
 * Runs the PDC processor end to end on company databases. ProcessorDatabase seeds one production
 * order with an operation row and a material row. It also has helpers that insert a booking with
 * its quantity rows, write the JSON connection entry, read one value back and find a free TCP
 * port. HostedProcessor starts a BrokerHost in this process on that port and calls the
 * bxppspdcprocessor endpoint over HTTP, with the company database name in a Basic Authorization
 * header. The tests post bookings and inspect the goods issue, goods receipt and WOR1 values, the
 * marking of refused and incomplete bookings and the adding of missing material rows. The last
 * test launches the host program under mono against three databases and judges its scheduler from
 * its log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BxCoreUtility = BxLibCore.BxCoreUtility;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDALModules;
using BxPPSLocalization;
using ServiceBrokerHost;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>A company with the add-on: a production order 100 of P1 (warehouse 01) with the operation OPR1 (OP10 on WC1) and the material M1 (warehouse 02).</summary>
    public class ProcessorDatabase : CompanyDatabase
    {
        public ProcessorDatabase()
        {
            Execute("INSERT INTO OADM (ContInvnt, DfltWhs) VALUES ('Y', '01');"
                + "INSERT INTO OHEM (empID, firstName, lastName) VALUES (7, 'Anna', 'Kovacs');"
                + "INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('OP10', 'Milling', 'h'), ('P1', 'Pump', 'pc'), ('M1', 'Steel', 'kg');"
                + "INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Mill 1');"
                + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, Warehouse) VALUES (100, 5000, 'P1', 'R', '01');"
                + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID, U_BXPRowType) VALUES (100, 0, 0, 4, 'OP10', 'OPR1', 3);"
                + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID, IssueType, wareHouse, BaseQty) VALUES (100, 1, 1, 4, 'M1', 'BX-M1', 'B', '02', 2);"
                + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderDocNum) VALUES ('OPR1', 100, 5000);");
        }

        /// <summary>A booking of P1 on OPR1 (good and rejected quantity), with a material row of M1 in batch LOT-7 when material is not null.</summary>
        public string Booking(string code, string operation, int good, int rejected, string material, int state = 0, DateTime? failed = null)
        {
            // The date is fixed and the time is 930; a null operation writes SQL NULL. A failed
            // time is stored as hours times 100 plus minutes, so 14:05 becomes 1405, and sets the
            // retry number to 1. Any non-null material, even an empty string, adds a material row
            // of 10 on BX-M1 and a batch row of M1 in LOT-7; row codes are the booking code with
            // P, M or B appended.
            return "INSERT INTO [@BXPPDCBOOKING] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderOperationID, U_BXPOperationCode, U_BXPWorkCenter, U_BXPEmployeeID,"
                + " U_BXPBinLocation, U_BXPPostingDate, U_BXPPostingTime, U_BXPIsUndone, U_BXPInventoryProcessState, U_BXPInventoryProcessRetryNumber, U_BXPInventoryProcessDate, U_BXPInventoryProcessTime)"
                + " VALUES ('" + code + "', 100, " + (operation == null ? "NULL" : "'" + operation + "'") + ", 'OP10', 'WC1', 7, 0, '2026-12-01 00:00:00', 930, 'N', " + state + ", "
                + (failed == null ? "NULL, NULL, NULL" : "1, '" + failed.Value.ToString("yyyy-MM-dd") + " 00:00:00', " + (failed.Value.Hour * 100 + failed.Value.Minute)) + ");"
                + "INSERT INTO [@BXPPDCPRODUCTQUANTITIES] (Code, U_BXPBookingCode, U_BXPProductCode, U_BXPQuantity, U_BXPRejectedQuantity, U_BXPBinLocation) VALUES ('" + code + "P', '" + code + "', 'P1', " + good + ", " + rejected + ", 0);"
                + (material == null ? "" : "INSERT INTO [@BXPPDCMATERIALQUANTITIES] (Code, U_BXPBookingCode, U_BXPProductionOrderMaterialLineID, U_BXPMaterialCode, U_BXPQuantity, U_BXPBinLocation) VALUES ('" + code + "M', '" + code + "', 'BX-M1', '" + material + "', 10, 0);"
                    + "INSERT INTO [@BXPPDCSERIALBATCH] (Code, U_BXPBookingCode, U_BXPItemCode, U_BXPSerialBatchNo, U_BXPIsSerialNumber, U_BXPQuantity, U_BXPBinLocation) VALUES ('" + code + "B', '" + code + "', 'M1', 'LOT-7', 'N', 10, 0);");
        }

        public string Entry()
        {
            // One connection entry as JSON; the host reads an array of these, one per company.
            return "{\"Server\":\"" + Params.Server + "\",\"DatabaseName\":\"" + Params.CompanyDB + "\",\"SAPUsername\":\"manager\",\"SAPPassword\":\"secret\",\"Language\":\"ln_English\",\"SQLUser\":\"sa\",\"SQLPassword\":\"secret\",\"SQLVersion\":\"MSSQL 2012\",\"Port\":0}";
        }

        public string Query(string sql)
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(Params))
            using (var rs = new TxADONETRecordset(tx, sql))
                return rs.EoF ? null : rs.GetFieldString(sql.Substring(7, sql.IndexOf(' ', 7) - 7));
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped again so the
            // host can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>The PDC Processor module, started in this process by the host's part, answering over HTTP.</summary>
    public class HostedProcessor : ProcessorDatabase, IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the port is set when the host
        /// is built on it.
        /// </summary>
        private readonly int myPort = FreePort();
        private readonly BrokerHost myHost;

        public HostedProcessor()
        {
            // The single entry is wrapped in brackets to form the array the host reads.
            myHost = new BrokerHost("[" + Entry() + "]", myPort);
        }

        public string Get(string company, string query)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers.Add("Authorization", "Basic " + BxCoreUtility.EncodeTo64(company + "\\:"));
                try
                {
                    return client.DownloadString("http://localhost:" + myPort + "/api/bxppspdcprocessor/?" + query);
                }
                catch (WebException e) when (e.Response is HttpWebResponse)
                {
                    // An HTTP error status is returned as its number in text, such as 403, instead
                    // of an exception; other failures still throw.
                    return ((int)((HttpWebResponse)e.Response).StatusCode).ToString();
                }
            }
        }

        void IDisposable.Dispose()
        {
            // The host is stopped before the database is disposed; the plain Dispose call reaches
            // the base class method because this interface implementation is explicit.
            myHost.Dispose();
            Dispose();
        }
    }

    public class PDCProcessorTests : IClassFixture<HostedProcessor>
    {
        private readonly HostedProcessor myDb;

        public PDCProcessorTests(HostedProcessor db)
        {
            myDb = db;
        }

        [Fact]
        public void BookingIsPostedThroughTheProcessBookingEndpoint()
        {
            // Booking 101: 5 good and 1 rejected P1 on OPR1, consuming 10 of M1 from batch LOT-7.
            myDb.Execute(myDb.Booking("101", "OPR1", 5, 1, "M1"));

            // A processed booking answers with the JSON literal null.
            Assert.Equal("null", myDb.Get(myDb.Params.CompanyDB, "bookingid=101"));

            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
            using (SBODIBOInventoryGenExit issue = new SBODIBOInventoryGenExit(tx.Company))
            using (SBODIBOInventoryGenEntry receipt = new SBODIBOInventoryGenEntry(tx.Company))
            {
                Assert.True(issue.GetByKey(1));
                // The issue takes 10 of M1 in batch LOT-7 from warehouse 02, the material row's
                // warehouse, not the order's 01; Reference2 carries the booking code.
                Assert.Equal(new object[] { "M1", 10.0, "02", "LOT-7", 10m }, new object[] { issue.Document_Lines_ItemCode, issue.Document_Lines_Quantity,
                    issue.Document_Lines_WarehouseCode, issue.Document_Lines_BatchNumbers_BatchNumber, issue.Document_Lines_BatchNumbers_Quantity });
                Assert.Equal("101", issue.Reference2);
                Assert.True(receipt.GetByKey(1));
                Assert.Equal(2, receipt.Document_Lines_Count);
                // The receipt has one line per quantity: the 5 good as a completion into the
                // order's warehouse 01 against order 100, and the 1 rejected as a reject line.
                Assert.Equal(new object[] { 100, 5.0, "01", SBODIVVBoTransactionTypeEnum.botrntComplete }, new object[] { receipt.Document_Lines_BaseEntry,
                    receipt.Document_Lines_Quantity, receipt.Document_Lines_WarehouseCode, receipt.Document_Lines_TransactionType });
                receipt.Document_Lines_SetCurrentLine(1);
                Assert.Equal(new object[] { 1.0, SBODIVVBoTransactionTypeEnum.botrntReject }, new object[] { receipt.Document_Lines_Quantity, receipt.Document_Lines_TransactionType });
            }
            // Trimming trailing zeros and the point leaves the whole number, 5, from the decimal
            // text.
            Assert.Equal("5", myDb.Query("SELECT U_BXPCompletedQuantity FROM WOR1 WHERE U_BXPBxID = 'OPR1'").TrimEnd('0', '.'));
            Assert.Equal("1", myDb.Query("SELECT U_BXPRejectedQuantity FROM WOR1 WHERE U_BXPBxID = 'OPR1'").TrimEnd('0', '.'));
            // State 1 marks the booking processed, and asking again still answers null.
            Assert.Equal("1", myDb.Query("SELECT U_BXPInventoryProcessState FROM [@BXPPDCBOOKING] WHERE Code = '101'"));
            Assert.Equal("null", myDb.Get(myDb.Params.CompanyDB, "bookingid=101"));
        }

        [Fact]
        public void FailedOrIncompleteBookingsAreMarkedErrorAndUnknownCompaniesRejected()
        {
            // Booking 201 has an empty material code, so its goods issue is refused; booking 202
            // has no operation ID and no material rows.
            myDb.Execute(myDb.Booking("201", "OPR1", 2, 0, "") + myDb.Booking("202", null, 2, 0, null));

            string refused = myDb.Get(myDb.Params.CompanyDB, "bookingid=201");
            // The refusal comes back as a quoted JSON string; the booking gets state 2, retry
            // number 1 and the same text without quotes as its error.
            Assert.StartsWith("\"Can not add SBODIBOInventoryGenExit document -1: ", refused);
            Assert.Equal("2", myDb.Query("SELECT U_BXPInventoryProcessState FROM [@BXPPDCBOOKING] WHERE Code = '201'"));
            Assert.Equal("1", myDb.Query("SELECT U_BXPInventoryProcessRetryNumber FROM [@BXPPDCBOOKING] WHERE Code = '201'"));
            Assert.Equal(refused.Trim('"'), myDb.Query("SELECT U_BXPInventoryProcessError FROM [@BXPPDCBOOKING] WHERE Code = '201'"));

            // Without an operation ID the answer is the localized not-found message for DocEntry
            // 100 and operation code OP10, and the booking also gets state 2.
            Assert.Equal("\"" + L.ProdOrderOperationNotFoundFormat(100, "OP10") + "\"", myDb.Get(myDb.Params.CompanyDB, "bookingid=202"));
            Assert.Equal("2", myDb.Query("SELECT U_BXPInventoryProcessState FROM [@BXPPDCBOOKING] WHERE Code = '202'"));

            // Neither failed booking left a completed quantity of 2 on the operation row.
            Assert.Null(myDb.Query("SELECT U_BXPCompletedQuantity FROM WOR1 WHERE U_BXPBxID = 'OPR1' AND U_BXPCompletedQuantity = 2"));
            // A company the host was not started with is refused with 403, while trigger=1 answers
            // true.
            Assert.Equal("403", myDb.Get("NOSUCHCOMPANY", "bookingid=201"));
            Assert.Equal("true", myDb.Get(myDb.Params.CompanyDB, "trigger=1"));
        }
    }

    public class PDCProcessorMissingMaterialsTests : IClassFixture<HostedProcessor>
    {
        private readonly HostedProcessor myDb;

        public PDCProcessorMissingMaterialsTests(HostedProcessor db)
        {
            myDb = db;
        }

        [Fact]
        public void MissingBackflushMaterialsAreInsertedBeforeProcessing()
        {
            // Booking 301 has no material rows; with BXPTCCIM set to Y, processing is expected to
            // add one before posting.
            myDb.Execute("INSERT INTO Configuration (Code, Value) VALUES ('BXPTCCIM', 'Y');" + myDb.Booking("301", "OPR1", 3, 1, null));

            Assert.Equal("null", myDb.Get(myDb.Params.CompanyDB, "bookingid=301"));

            // The added row holds 8, which is the base quantity 2 times the 3 good plus 1
            // rejected, and the issue posts those 8 from warehouse 02.
            Assert.Equal("8", myDb.Query("SELECT U_BXPQuantity FROM [@BXPPDCMATERIALQUANTITIES] WHERE U_BXPBookingCode = '301' AND U_BXPProductionOrderMaterialLineID = 'BX-M1'").TrimEnd('0', '.'));
            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
            using (SBODIBOInventoryGenExit issue = new SBODIBOInventoryGenExit(tx.Company))
            {
                Assert.True(issue.GetByKey(1));
                Assert.Equal(new object[] { "M1", 8.0, "02" }, new object[] { issue.Document_Lines_ItemCode, issue.Document_Lines_Quantity, issue.Document_Lines_WarehouseCode });
            }
        }
    }

    /// <summary>The host program started as the README says, with its scheduler threads.</summary>
    public class PDCProcessorHostProgramTests
    {
        [Fact]
        public void SchedulerProcessesDueBookingsOfAddOnCompaniesOnly()
        {
            // Three databases: a and c get Configuration rows, while b gets none and is expected
            // to be logged as lacking the add-on.
            using (ProcessorDatabase a = new ProcessorDatabase())
            using (ProcessorDatabase b = new ProcessorDatabase())
            using (ProcessorDatabase c = new ProcessorDatabase())
            {
                DateTime now = DateTime.Now;
                // In a, 401 is new with material, 402 failed two days ago and 403 failed just now;
                // with these settings 402 is retried and 403 is not.
                a.Execute("INSERT INTO Configuration (Code, Value) VALUES ('BXDBV', '1'), ('BXPDCPIT', '1'), ('BXPPS006', '5');"
                    + a.Booking("401", "OPR1", 1, 0, "M1") + a.Booking("402", "OPR1", 1, 0, null, 2, now.AddDays(-2))
                    + a.Booking("403", "OPR1", 1, 0, null, 2, now));
                // c gets schedule values built from the current date, the current HHmm time and
                // 60; its booking 501 is expected to stay at state 0.
                c.Execute("INSERT INTO Configuration (Code, Value) VALUES ('BXDBV', '1'), ('BXPDCPIT', '1'), ('BXPPBSDT', '" + now.ToString("yyyy-MM-dd") + "'),"
                    + " ('BXPPBSTM', '" + now.ToString("HHmm") + "'), ('BXPPPBM', '60');" + c.Booking("501", "OPR1", 1, 0, null));
                string entries = Path.GetTempFileName();
                File.WriteAllText(entries, "[" + a.Entry() + "," + b.Entry() + "," + c.Entry() + "]");
                List<string> log = new List<string>();
                int port = ProcessorDatabase.FreePort();
                // The host runs as a separate mono process with the entries file and port;
                // standard input is redirected because closing it is how the test stops the host.
                Process host = Process.Start(new ProcessStartInfo("mono", "ServiceBrokerHost.exe \"" + entries + "\" " + port)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                });
                // Output arrives on another thread, so every access to log takes the lock.
                host.OutputDataReceived += (sender, e) => { lock (log) log.Add(e.Data); };
                host.BeginOutputReadLine();
                Func<string, bool> logged = text => { lock (log) return log.Any(l => l != null && l.Contains(text)); };
                // Waits up to 300 × 100 ms, 30 seconds, for the host to report that it is
                // listening.
                for (int i = 0; i < 300 && !logged("listening"); i++) Thread.Sleep(100);
                using (TcpClient client = new TcpClient("localhost", port)) // a client that resets its connection before the reply
                {
                    client.Client.Send(Encoding.ASCII.GetBytes("GET /api/bxppspdcprocessor/?trigger=1 HTTP/1.1\r\nHost: localhost\r\nAuthorization: Basic " + BxCoreUtility.EncodeTo64(a.Params.CompanyDB + "\\:") + "\r\n\r\n"));
                    // Linger with a zero timeout makes the dispose close the socket with a reset;
                    // the HasExited check below shows the host survives it.
                    client.LingerState = new LingerOption(true, 0);
                }
                // Waits up to 60 seconds for both due bookings, then 3 more seconds, so that 403
                // or 501 would reach the log if the scheduler picked them up.
                for (int i = 0; i < 600 && !(logged("booking 401 successful!") && logged("booking 402 successful!")); i++) Thread.Sleep(100);
                Thread.Sleep(3000);
                Assert.False(host.HasExited, string.Join("\n", log));
                // Closing standard input ends the host, which must exit within 30 seconds before
                // its log is checked.
                host.StandardInput.Close();
                Assert.True(host.WaitForExit(30000));
                File.Delete(entries);

                // The connection line is logged with both passwords masked.
                Assert.True(logged("ConnectionConfig: Server: " + a.Params.Server + ", Database: " + a.Params.CompanyDB + ", DBUser sa, DBPassword: ****, SBOUser: manager, SBOPassword: ****"), string.Join("\n", log));
                Assert.True(logged("No Fensanix Manufacturing AddOn installed on company db: " + b.Params.CompanyDB));
                Assert.True(logged("Processing of PDC booking 401 successful!") && logged("Processing of PDC booking 402 successful!"), string.Join("\n", log));
                Assert.False(logged("Starting processing of PDC booking 403") || logged("Starting processing of PDC booking 501"));
                Assert.Equal("1", a.Query("SELECT U_BXPInventoryProcessState FROM [@BXPPDCBOOKING] WHERE Code = '401'"));
                Assert.Equal("0", c.Query("SELECT U_BXPInventoryProcessState FROM [@BXPPDCBOOKING] WHERE Code = '501'"));
                // Running the scheduler leaves a BXPDCPRS configuration value in a.
                Assert.NotNull(a.Query("SELECT Value FROM Configuration WHERE Code = 'BXPDCPRS'"));
            }
        }
    }
}
