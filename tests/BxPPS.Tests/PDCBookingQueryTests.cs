/*
 * Checks the PDC booking queries of the DAL module against one company database that all tests in
 * the class share through the fixture. The queries return typed data tables whose *Trans columns
 * are filled from lookups. These cover employee names, operation and item names, the work center
 * name, the order's main product and the bin code. The tests cover row limits and ordering, the
 * language-dependent order of first and family name, rows whose references match nothing, the
 * existence check by order number, and the quantity, serial/batch and bin queries. Because the
 * database outlives each test, tests that insert rows delete them afterwards or clear the tables
 * first.
 */
using System.Linq;
using BxDALforADONET;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>The PDC booking queries with their transient names, on a company database.</summary>
    public class PDCBookingQueryTests : IClassFixture<PDCBookingQueryTests.BookingsDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public PDCBookingQueryTests(BookingsDatabase db)
        {
            myDb = db;
            // The module comes from the manager for the fixture's connection parameters, so every
            // query runs on the seeded database.
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetPDCDALModule();
        }

        /// <summary>Four bookings of one work center and operation, on two production order operations.</summary>
        public class BookingsDatabase : CompanyDatabase
        {
            public BookingsDatabase()
            {
                // Booking 1 alone has bin 3 (01-A1); the others use bin 0, which has no OBIN row.
                // Bookings 2 and 4 are undone, and OPR2 points at order number 6000, which has no
                // OWOR row.
                Execute("INSERT INTO OHEM (empID, firstName, lastName) VALUES (7, 'Anna', 'Kovacs');"
                    + "INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('OP10', 'Milling', 'h');"
                    + "INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('P1', 'Pump', 'pc');"
                    + "INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('M1', 'Steel', 'kg');"
                    + "INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Mill 1');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status) VALUES (100, 5000, 'P1', 'R');"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID) VALUES (100, 1, 4, 4, 'M1', 'BX-L1');"
                    + "INSERT INTO OBIN (AbsEntry, BinCode) VALUES (3, '01-A1');"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocNum) VALUES ('OPR1', 5000);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocNum) VALUES ('OPR2', 6000);"
                    + Booking("1", "OPR1", "2026-12-01", 930, "N", 3)
                    + Booking("2", "OPR1", "2026-12-01", 800, "Y", 0)
                    + Booking("3", "OPR1", "2026-11-30", 1200, "N", 0)
                    + Booking("4", "OPR2", "2026-12-02", 1000, "Y", 0));
            }
        }

        /// <summary>
        /// Every booking is for DocEntry 100, operation OP10, work center WC1 and employee 7; the
        /// time is an integer such as 930, and the date gets a midnight time appended.
        /// </summary>
        private static string Booking(string code, string operationID, string date, int time, string undone, int bin)
        {
            return "INSERT INTO [@BXPPDCBOOKING] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderOperationID, U_BXPOperationCode, U_BXPWorkCenter,"
                + " U_BXPEmployeeID, U_BXPBinLocation, U_BXPPostingDate, U_BXPPostingTime, U_BXPIsUndone) VALUES ('" + code + "', 100, '" + operationID
                + "', 'OP10', 'WC1', 7, " + bin + ", '" + date + " 00:00:00', " + time + ", '" + undone + "');";
        }

        [Fact]
        public void BookingsQueryFillsTheNamesAndSortsByPostingDateAndTime()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Filters on DocEntry 100, orders by Code ascending and passes 2 as the last
                // argument: of the four matching bookings only 1 and 2 come back.
                BxPPSDataSet.PDCBookingDataTable top = myDal.PDCBookingsQuery(tx,
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.PDCBooking.ProductionOrderDocEntryColumn, 100),
                    BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.PDCBooking.CodeColumn) + " ASC", 2);

                Assert.Equal(new[] { "1", "2" }, top.Select(r => r.Code));
                BxPPSDataSet.PDCBookingRow row = top[0];
                // With the fixture's parameters the name is first name, then family name.
                Assert.Equal("Anna Kovacs", row.EmployeeNameTrans);
                Assert.Equal("Milling", row.OperationNameTrans);
                Assert.Equal("Mill 1", row.WorkCenterNameTrans);
                // The main product comes from the order row that DocEntry 100 points to, whose
                // ItemCode is P1.
                Assert.Equal("P1", row.MainProductCodeTrans);
                Assert.Equal("01-A1", row.BinLocationNameTrans);
                // Booking 2 has bin 0, which matches no OBIN row, so its bin name stays null
                // rather than empty.
                Assert.Null(top[1].BinLocationNameTrans);

                BxPPSDataSet.PDCBookingDataTable all = myDal.PDCBookingsQuery(tx, null, null);
                // Sorts by date, then time: booking 3 has the earliest date, 2 and 1 share a date
                // and are split by time 800 before 930, and 4 has the latest; false gives the
                // exact reverse.
                Assert.Equal(new[] { "3", "2", "1", "4" }, myDal.PDCBookingsSortByPostingDateAndTime(all, true).Select(r => r.Code));
                Assert.Equal(new[] { "4", "1", "2", "3" }, myDal.PDCBookingsSortByPostingDateAndTime(all, false).Select(r => r.Code));
            }
        }

        [Fact]
        public void BookingsQueryPutsTheFamilyNameFirstForTheChineseLanguage()
        {
            // Same server and database; only the language argument changes, to ln_Chinese.
            BxDBConnectionParams chinese = new BxDBConnectionParams(myDb.Params.Server, myDb.Params.CompanyDB, "manager", "manager", "ln_Chinese", "sa", "");
            // Row 0 can be any booking: all are by employee 7, so the reversed name holds
            // whichever comes first.
            using (BxADONETTransaction tx = new BxADONETTransaction(chinese))
                Assert.Equal("Kovacs Anna", myDal.PDCBookingsQuery(tx, null, null)[0].EmployeeNameTrans);
        }

        [Fact]
        public void BookingOfAnUnknownOperationWorkCenterOrderAndBinStillLoads()
        {
            // Booking 9 points at an order, operation, work center and bin that none of the seeded
            // tables contain; only employee 7 exists.
            myDb.Execute("INSERT INTO [@BXPPDCBOOKING] (Code, U_BXPProductionOrderDocEntry, U_BXPOperationCode, U_BXPWorkCenter, U_BXPEmployeeID, U_BXPBinLocation)"
                + " VALUES ('9', 999, 'OP99', 'WC9', 7, 9)");
            // The row is removed in finally because the database is shared: left in place, the
            // unfiltered query in the sorting test would return five bookings and its expected
            // order would fail.
            try
            {
                using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
                {
                    BxPPSDataSet.PDCBookingRow row = Assert.Single(myDal.PDCBookingsQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.PDCBooking.CodeColumn, "9"), null));
                    Assert.Equal("Anna Kovacs", row.EmployeeNameTrans);
                    // new string[4] is four nulls: the row still loads, with each unmatched lookup
                    // left null.
                    Assert.Equal(new string[4], new[] { row.OperationNameTrans, row.WorkCenterNameTrans, row.MainProductCodeTrans, row.BinLocationNameTrans });
                }
            }
            finally
            {
                myDb.Execute("DELETE FROM [@BXPPDCBOOKING] WHERE Code = '9'");
            }
        }

        [Fact]
        public void BookingExistsForAProductionOrderWithOrWithoutUndoneBookings()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // The check goes by order number through the operation: booking 4 has DocEntry
                // 100, but its operation OPR2 carries 6000, and being undone it is found for 6000
                // only with true. 5000 has the active bookings 1 and 3; 7000 has none.
                Assert.True(myDal.PDCBookingExistsByProductionOrder(tx, 5000, false));
                Assert.False(myDal.PDCBookingExistsByProductionOrder(tx, 6000, false));
                Assert.True(myDal.PDCBookingExistsByProductionOrder(tx, 6000, true));
                Assert.False(myDal.PDCBookingExistsByProductionOrder(tx, 7000, true));
            }
        }

        [Fact]
        public void QuantitySerialBatchAndBinQueriesFillTheNames()
        {
            // The four tables are emptied first, so rows already in them cannot shift the row
            // indexes read below; the second material row names a line and item that do not exist.
            myDb.Execute("DELETE FROM [@BXPPDCMATERIALQUANTITIES]; DELETE FROM [@BXPPDCPRODUCTQUANTITIES]; DELETE FROM [@BXPPDCSERIALBATCH]; DELETE FROM [@BXPPDCBINLOCATION];"
                    + "INSERT INTO [@BXPPDCMATERIALQUANTITIES] (U_BXPProductionOrderMaterialLineID, U_BXPMaterialCode, U_BXPBinLocation) VALUES ('BX-L1', 'M1', 3);"
                    + "INSERT INTO [@BXPPDCMATERIALQUANTITIES] (U_BXPProductionOrderMaterialLineID, U_BXPMaterialCode, U_BXPBinLocation) VALUES ('BX-NONE', 'M9', 0);"
                    + "INSERT INTO [@BXPPDCPRODUCTQUANTITIES] (U_BXPBookingCode, U_BXPProductCode, U_BXPBinLocation) VALUES ('1', 'P1', 3);"
                    + "INSERT INTO [@BXPPDCSERIALBATCH] (U_BXPItemCode, U_BXPBinLocation) VALUES ('M1', 3);"
                    + "INSERT INTO [@BXPPDCBINLOCATION] (U_BXPItemCode, U_BXPBinLocation) VALUES ('M1', 3);");

            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Ordered by material line ID, BX-L1 sorts before BX-NONE, so row 0 is the matched
                // one.
                BxPPSDataSet.PDCMaterialQuantitiesDataTable materials = myDal.PDCMaterialQuantitiesQueryWithTransient(tx, null,
                    BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.NewPDCMaterialQuantitiesDataTable().ProductionOrderMaterialLineIDColumn));
                // VisOrder comes from the WOR1 row whose U_BXPBxID equals the material line ID, 4
                // for BX-L1; a line with no match gets int.MaxValue instead of null.
                Assert.Equal(4, materials[0].VisOrderTrans);
                Assert.Equal("Steel", materials[0].MaterialNameTrans);
                Assert.Equal("01-A1", materials[0].BinLocationNameTrans);
                Assert.Equal(int.MaxValue, materials[1].VisOrderTrans);
                Assert.Null(materials[1].MaterialNameTrans);

                BxPPSDataSet.PDCProductQuantitiesDataTable products = myDal.PDCProductQuantitiesQueryWithTransient(tx, null, null);
                Assert.Equal("Pump", products[0].ProductNameTrans);
                Assert.Equal("01-A1", products[0].BinLocationNameTrans);

                BxPPSDataSet.PDCSerialBatchDataTable batches = myDal.PDCSerialBatchesQueryWithTransient(tx, null, null);
                Assert.Equal("Steel", batches[0].ItemNameTrans);
                // The unit is the item's inventory unit from OITM, kg for M1.
                Assert.Equal("kg", batches[0].UoMTrans);
                Assert.Equal("01-A1", batches[0].BinLocationNameTrans);

                BxPPSDataSet.PDCBinLocationDataTable bins = myDal.PDCBinLocationsQueryWithTransient(tx, null, null);
                Assert.Equal("Steel", bins[0].ItemNameTrans);
                Assert.Equal("kg", bins[0].UoMTrans);
                Assert.Equal("01-A1", bins[0].BinLocationNameTrans);
            }
        }
    }
}
