using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>Stock, warehouse, batch, serial number and bin location queries, on a company database.</summary>
    public class DALStockQueryTests : IClassFixture<DALStockQueryTests.StockDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALStockQueryTests(StockDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>Batch item B1 (lots L1, L2; B2 has a lot L1 too), serial item S1 (SN1 available, SN2 not), both allocated to lines of production order 100.</summary>
        public class StockDatabase : CompanyDatabase
        {
            public StockDatabase()
            {
                // B1 lot L1 sits in warehouses 01 and 02, which makes an item-and-lot lookup
                // ambiguous without a warehouse. ITL1 AllocQty carries the allocations; log 4 for
                // order 101 has AllocQty 0.
                Execute("INSERT INTO OWHS (WhsCode, WhsName) VALUES ('01', 'Main'), ('02', 'Second');"
                    + "INSERT INTO OITW (ItemCode, WhsCode, OnHand) VALUES ('A1', '01', 5), ('A1', '02', 3), ('B1', '01', 9);"
                    + "INSERT INTO OBIN (AbsEntry, BinCode, BarCode) VALUES (1, '01-A1', 'BC1'), (2, '01-B1', NULL);"
                    + "INSERT INTO OIBQ (ItemCode, BinAbs, WhsCode, OnHandQty) VALUES ('A1', 1, '01', 2);"
                    + "INSERT INTO OBTN (AbsEntry, ItemCode, SysNumber, DistNumber) VALUES (10, 'B1', 1, 'L1'), (11, 'B1', 2, 'L2'), (12, 'B2', 1, 'L1');"
                    + "INSERT INTO OIBT (ItemCode, BatchNum, WhsCode) VALUES ('B1', 'L1', '01'), ('B1', 'L1', '02'), ('B1', 'L2', '01');"
                    + "INSERT INTO OBBQ (SnBMDAbs, BinAbs, WhsCode, OnHandQty) VALUES (10, 1, '01', 4), (10, 2, '02', 6), (12, 2, '01', 7);"
                    + "INSERT INTO OSRN (AbsEntry, ItemCode, SysNumber, DistNumber) VALUES (20, 'S1', 1, 'SN1'), (21, 'S1', 2, 'SN2');"
                    + "INSERT INTO OSRI (IntrSerial, Status, ItemCode, SysSerial) VALUES ('SN1', 0, 'S1', 1), ('SN2', 1, 'S1', 2);"
                    + "INSERT INTO OSBQ (SnBMDAbs, BinAbs) VALUES (20, 2);"
                    + "INSERT INTO OITL (LogEntry, ApplyType, ApplyEntry, ApplyLine) VALUES (1, 202, 100, 0), (2, 202, 100, 1), (3, 202, 100, 2), (4, 202, 101, 0);"
                    + "INSERT INTO ITL1 (LogEntry, ItemCode, SysNumber, Quantity, AllocQty) VALUES (1, 'B1', 1, 0, 4), (2, 'B1', 2, 0, 3), (3, 'S1', 1, 0, 1), (4, 'B1', 1, -2, 0);"
                    + "INSERT INTO OCYC (CycleCode) VALUES (5);");
            }
        }

        [Fact]
        public void StockBatchSerialAndBinQueries()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                Assert.Equal(5m, myDal.ItemWarehouseInfoGetInStockQuantityByItemCodeAndWarehouseCode(tx, "A1", "01"));
                // Sums across warehouses: 5 + 3 = 8. An unknown item gives 0.
                Assert.Equal(8m, myDal.ItemWarehouseInfoGetInStockQuantityByItemCode(tx, "A1"));
                Assert.Equal(0m, myDal.ItemWarehouseInfoGetInStockQuantityByItemCode(tx, "ZZ"));
                Assert.Equal(new Dictionary<string, decimal> { { "01", 5m }, { "02", 3m } }, myDal.ItemWarehouseInfoGetInStockQuantitiesByItemCode(tx, "A1"));
                // Rows are untyped here and read by column name.
                Assert.Equal(new[] { "01", "02" }, myDal.WarehousesQuery(tx, null, "WhsCode").Select(r => r["WhsCode"]));
                Assert.NotNull(myDal.InventoryCyclesGetByKey(tx, 5));
                Assert.Null(myDal.InventoryCyclesGetByKey(tx, 6));

                // Allocated quantity per lot: L1 = 4 (log 1), L2 = 3 (log 2).
                Assert.Equal(new Dictionary<string, decimal> { { "L1", 4m }, { "L2", 3m } }, myDal.BatchNumberGetAllocatedQuantities(tx, "B1"));
                var batches = myDal.BatchNumberGetAllocatedQuantitiesForDocument(tx, 100, -1, 202);
                Assert.Equal(new[] { 0, 1 }, batches.Keys.OrderBy(k => k));
                Assert.Equal(new[] { new KeyValuePair<string, decimal>("L1", 4m) }, batches[0]);
                Assert.Equal(new[] { 1 }, myDal.BatchNumberGetAllocatedQuantitiesForDocument(tx, 100, 1, 202).Keys);
                // Order 101's only log entry allocates 0, and the result is empty.
                Assert.Empty(myDal.BatchNumberGetAllocatedQuantitiesForDocument(tx, 101, -1, 202));
                var serials = myDal.SerialNumberGetAllocatedQuantitiesForDocument(tx, 100, -1, 202);
                Assert.Equal(new[] { new KeyValuePair<string, decimal>("SN1", 1m) }, serials[2]);
                Assert.Single(serials);

                // B1 has three OIBT rows: L1 twice and L2 once.
                Assert.Equal(3, myDal.BatchNumbersQuery(tx, "ItemCode = 'B1'", null).Count);
                // Naming warehouse 02 picks the single L1 row there.
                Assert.Equal("02", myDal.BatchNumberGetByNumberAndItemCode(tx, "L1", "B1", true, "02")["WhsCode"]);
                Assert.NotNull(myDal.BatchNumberGetByNumberAndItemCode(tx, "L1", "B1", false));
                Assert.Null(myDal.BatchNumberGetByNumberAndItemCode(tx, "L9", "B1", true));
                // With the flag true and no warehouse, L1 matches two rows and the lookup throws
                // this localized message.
                Assert.Equal(L.MoreThanOneBatchNumbersFoundForBatchAndItemFormat("L1", "B1"),
                    Assert.Throws<Exception>(() => myDal.BatchNumberGetByNumberAndItemCode(tx, "L1", "B1", true)).Message);
                // L1 of B1 is OBTN entry 10, whose only warehouse-01 bin row is bin 1, 01-A1, with
                // quantity 4.
                Assert.Equal(new[] { new KeyValuePair<string, decimal>("01-A1", 4m) }, myDal.BatchNumberGetBinLocationByNumberAndItemCode(tx, "L1", "B1", "01"));

                // SN1 counts as allocated through ITL1 log 3.
                Assert.Equal(new[] { true, false }, myDal.SerialNumbersQuery(tx, "ItemCode = 'S1'", "SysSerial", true).Select(r => r.IsAllocatedTrans));
                // With the last argument false only SysSerial 1 comes back; SN2, with Status 1, is
                // left out.
                Assert.Equal(new[] { 1 }, myDal.SerialNumbersQuery(tx, "ItemCode = 'S1'", null, false).Select(r => r.SystemSerialNumberSBO));
                Assert.Equal(new[] { 1 }, myDal.SerialNumbersQuery(tx, null, null, false).Select(r => r.SystemSerialNumberSBO));
                BxPPSDataSet.SerialNumbersRow sn1 = myDal.SerialNumberGetByNumberAndItemCode(tx, "SN1", "S1");
                Assert.True(sn1.IsAllocatedTrans);
                Assert.True(myDal.SerialNumberGetIsAllocated(tx, sn1));
                Assert.False(myDal.SerialNumberGetByNumberAndItemCode(tx, "SN2", "S1").IsAllocatedTrans);
                Assert.Null(myDal.SerialNumberGetByNumberAndItemCode(tx, "SN9", "S1"));
                // SN1 (OSRN entry 20) is in bin 2. SN2 has no OSBQ row, so the result is null.
                Assert.Equal("01-B1", myDal.SerialNumberGetBinLocationByNumber(tx, "SN1"));
                Assert.Null(myDal.SerialNumberGetBinLocationByNumber(tx, "SN2"));

                // Results come back in bin order, not in the order of the id list; an empty list
                // gives an empty table.
                Assert.Equal(new[] { "01-A1", "01-B1" }, myDal.BinLocationsQueryByIDs(tx, new List<int> { 2, 1 }).Select(r => r.BinLocationCodeSBO));
                Assert.Empty(myDal.BinLocationsQueryByIDs(tx, new List<int>()));
                Assert.Equal("01-B1", myDal.BinLocationGetByID(tx, 2, true).BinLocationCodeSBO);
                Assert.Null(myDal.BinLocationGetByID(tx, 9, false));
                // With the flag true a missing bin throws; with false it returns null.
                Assert.Equal(L.NoBinLocationFoundForFormat(9), Assert.Throws<Exception>(() => myDal.BinLocationGetByID(tx, 9, true)).Message);
                // A code lookup matches either the barcode (BC1) or the bin code (01-B1).
                Assert.Equal(1, myDal.BinLocationGetByCode(tx, "BC1", true).InternalNumberSBO);
                Assert.Equal(2, myDal.BinLocationGetByCode(tx, "01-B1", true).InternalNumberSBO);
                Assert.Null(myDal.BinLocationGetByCode(tx, "X", false));
                Assert.Equal(L.NoBinLocationFoundForFormat("X"), Assert.Throws<Exception>(() => myDal.BinLocationGetByCode(tx, "X", true)).Message);
                Assert.Equal(2m, myDal.GetBinLocationAvailableQuantityByCode(tx, "A1", "01", "01-A1"));
                // There is no OIBQ row for A1 in bin 01-B1, so the result is 0, not null.
                Assert.Equal(0m, myDal.GetBinLocationAvailableQuantityByCode(tx, "A1", "01", "01-B1"));
            }

            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
            {
                Assert.Equal(2, myDal.SerialNumberGetSystemSerialByNumberAndItemCode(tx, "SN2", "S1"));
                // An item-and-serial pair with no match gives 0 rather than null.
                Assert.Equal(0, myDal.SerialNumberGetSystemSerialByNumberAndItemCode(tx, "SN2", "B1"));
            }
        }
    }
}
