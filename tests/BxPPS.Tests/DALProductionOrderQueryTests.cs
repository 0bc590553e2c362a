/*
 * Tests the DAL module's query methods for production order headers, lines, operations, resource
 * requirements and operation suppliers, on a seeded company database. Each test runs its queries
 * read-only in one ADO.NET transaction. Filters are built with the data set's column helpers
 * (ClauseEQ, QDBColumnName) and passed as SQL text. Three points recur across the tests:
 * single-row queries return null when nothing matches, they throw a localized message when more
 * than one row matches, and line queries leave out ItemType 290 rows unless an extra argument asks
 * for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforADONET;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets.DataObjects;
using BxPPSLocalization;
using Xunit;
using D = BxPPSDataSets.BxPPSDataSet;

namespace BxPPS.Tests
{
    /// <summary>The production order, line, operation and supplier queries, on a company database.</summary>
    public class DALProductionOrderQueryTests : IClassFixture<DALProductionOrderQueryTests.OrdersDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALProductionOrderQueryTests(OrdersDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>Order 100 (P1): material L1, routing stage L2, resource L3; order 101 (P2): routing stage L4, material L5.</summary>
        public class OrdersDatabase : CompanyDatabase
        {
            public OrdersDatabase()
            {
                Execute("INSERT INTO OITM (ItemCode, ItemName) VALUES ('P1', 'Pump'), ('P2', 'Valve'), ('M1', 'Steel'), ('OP10', 'Milling');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, Project) VALUES (100, 5, 'P1', 'R', 'PRJ1'), (101, 6, 'P2', 'P', NULL);"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID, U_BXPRowType) VALUES (100, 0, 1, 4, 'M1', 'L1', 1),"
                    + " (100, 1, 0, 4, 'OP10', 'L2', 2), (100, 2, 2, 290, 'WC1', 'L3', NULL), (101, 0, 0, 4, 'OP10', 'L4', 2), (101, 1, 1, 4, 'M1', 'L5', 1);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocEntry, U_BXPOperationCode) VALUES ('L2', 100, 'OP10'), ('L4', 101, 'OP10');"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATIONRESOURCEREQUIREMENTS] (Code, U_BXPProductionOrderOperationID, U_BXPFeature)"
                    + " VALUES ('R1', 'L2', 'F1'), ('R2', 'L2', 'F2'), ('R3', 'L4', 'F1');"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATIONSUPPLIERS] (Code, U_BXPProductionOrderOperationID, U_BXPSupplierCode) VALUES ('S1', 'L2', 'V1'), ('S2', 'L2', 'V9'), ('S3', 'L4', 'V1');"
                    + "INSERT INTO OCRD (CardCode, CardName) VALUES ('V1', 'Vendor One');");
            }
        }

        /// <summary>
        /// Builds an equality filter on the lines table's BxID column, for the single-line queries
        /// below.
        /// </summary>
        private static string LineBxID(string bxID)
        {
            return D.Me.ProductionOrders_Lines.BxIDColumn.ClauseEQ(bxID);
        }

        [Fact]
        public void ProductionOrderIsReadWithItemNameAndProjectAndOnlyOnce()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                string order100 = D.Me.ProductionOrders.DocEntryColumn.ClauseEQ(100);
                // The header comes back with its item name filled in from OITM (P1 gives Pump).
                BxPPSDataObjectSet.ProductionOrdersObjectRow order = myDal.ProdOrderQuery(tx, order100, null);
                Assert.Equal(5, order.DocumentNumberSBO);
                Assert.Equal("P1", order.ItemNoSBO);
                Assert.Equal("Pump", order.ItemNameTrans);
                Assert.False(order.IsDueAndBeginDatesInvalidated);
                // With the fourth argument true the item name is not filled in and reads as an
                // empty string.
                Assert.Equal("", myDal.ProdOrderQuery(tx, order100, null, true).ItemNameTrans);
                Assert.Null(myDal.ProdOrderQuery(tx, D.Me.ProductionOrders.DocEntryColumn.ClauseEQ(999), null));
                // A null filter matches both orders, so the single-row query throws the "more than
                // one" message formatted with that null filter.
                Assert.Equal(L.MoreThanOneProductionOrderFoundByFilterFormat(null), Assert.Throws<Exception>(() => myDal.ProdOrderQuery(tx, null, null)).Message);

                // The sort text goes straight into the query; DocEntry DESC returns 101 before
                // 100.
                Assert.Equal(new[] { 101, 100 }, myDal.ProdOrderQueryTable(tx, null, D.Me.ProductionOrders.DocEntryColumn.QDBColumnName() + " DESC").Select(o => o.AbsoluteEntrySBO));
                Assert.Equal("PRJ1", myDal.ProdOrderProjectCode(tx, 100));
                // Order 101 has a NULL Project, so the project code comes back null rather than
                // empty.
                Assert.Null(myDal.ProdOrderProjectCode(tx, 101));
            }
        }

        [Fact]
        public void LinesAreItemLinesOrWithResourcesAndCarryTheirOrder()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                string lines100 = D.Me.ProductionOrders_Lines.DocEntryColumn.ClauseEQ(100);
                // L2 comes before L1 because the lines are ordered by VisOrder (0, then 1), not by
                // LineNum (1, then 0). The ItemType 290 row L3 is left out. The order's number and
                // main product, and the item name from OITM, are filled in on each line.
                BxPPSDataObjectSet.ProductionOrders_LinesObjectList lines = myDal.ProdOrderLinesQuery(tx, lines100, null);
                Assert.Equal(new[] { "L2", "L1" }, lines.Select(l => l.BxID));
                Assert.Equal("P1", lines[0].MainProductCodeTrans);
                Assert.Equal(5, lines[0].DocNumberTrans);
                Assert.Equal("Milling", lines[0].ItemNameTrans);
                // With the arguments false and true, L3 is included (it has VisOrder 2) and the
                // order fields stay null.
                lines = myDal.ProdOrderLinesQuery(tx, lines100, null, false, true);
                Assert.Equal(new[] { "L2", "L1", "L3" }, lines.Select(l => l.BxID));
                Assert.Null(lines[0].MainProductCodeTrans);

                // L3 is a resource row and is dropped, so only L5 remains; it carries order 101's
                // product P2 and number 6.
                lines = myDal.ProdOrderLinesQueryByBxIDs(tx, new List<string> { "L5", "L3" });
                Assert.Equal("L5", lines.Single().BxID);
                Assert.Equal("P2", lines[0].MainProductCodeTrans);
                Assert.Equal(6, lines[0].DocNumberTrans);
                Assert.Null(myDal.ProdOrderLinesQueryByBxIDs(tx, new List<string> { "L5" }, false)[0].MainProductCodeTrans);
                // An empty BxID list gives an empty result, while an empty key list further down
                // throws.
                Assert.Equal(0, myDal.ProdOrderLinesQueryByBxIDs(tx, new List<string>()).Count);

                // The key pairs are (DocEntry, LineNum). The result ignores the list's order and
                // comes back as L2, L1 (order 100 by VisOrder), then L5. L3 at (100, 2) appears
                // only when the second argument is true.
                var keys = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(101, 1), new KeyValuePair<int, int>(100, 0), new KeyValuePair<int, int>(100, 2), new KeyValuePair<int, int>(100, 1) };
                Assert.Equal(new[] { "L2", "L1", "L5" }, myDal.ProdOrderLinesQuery(tx, keys).Select(r => r.BxID));
                Assert.Equal(new[] { "L2", "L1", "L3", "L5" }, myDal.ProdOrderLinesQuery(tx, keys, true).Select(r => r.BxID));
                Assert.Throws<Exception>(() => myDal.ProdOrderLinesQuery(tx, new List<KeyValuePair<int, int>>()));

                BxPPSDataObjectSet.ProductionOrders_LinesObjectRow line = myDal.ProdOrderLineQuery(tx, LineBxID("L1"), null);
                Assert.Equal("P1", line.MainProductCodeTrans);
                Assert.Equal(5, line.DocNumberTrans);
                Assert.Equal("Pump", line.MainProductNameTrans);
                Assert.Equal("Steel", line.ItemNameTrans);
                // The resource line L3 is not found unless the last argument is true; with it,
                // LineNumberSBO is 2.
                Assert.Null(myDal.ProdOrderLineQuery(tx, LineBxID("L3"), null));
                Assert.Equal(2, myDal.ProdOrderLineQuery(tx, LineBxID("L3"), null, true).LineNumberSBO);
                // The message shows that the query appends ItemTypeSBO = 4 to the caller's filter.
                // That is why resource lines are excluded and why the two material-type rows of
                // order 100 count as a duplicate.
                Assert.Equal(L.MoreThanOneProductionOrderLineFoundByFilterFormat(lines100 + " AND " + D.Me.ProductionOrders_Lines.ItemTypeSBOColumn.ClauseEQ(4)),
                    Assert.Throws<Exception>(() => myDal.ProdOrderLineQuery(tx, lines100, null)).Message);

                // Each seeded order has one routing stage, so the last operation is that line; an
                // unknown DocEntry gives null.
                Assert.Equal("L2", myDal.ProdOrderLineGetLastOperationForDocEntry(tx, 100).BxID);
                Assert.Equal("L4", myDal.ProdOrderLineGetLastOperationForDocEntry(tx, 101).BxID);
                Assert.Null(myDal.ProdOrderLineGetLastOperationForDocEntry(tx, 999));
            }
        }

        [Fact]
        public void OperationsRequirementsAndSuppliersAreReadWithSupplierNames()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                D.ProductionOrderOperationDataTable operations = D.Me.ProductionOrderOperation;
                Assert.Equal(100, myDal.ProdOrderOperationQuery(tx, operations.CodeColumn.ClauseEQ("L2"), null).ProductionOrderDocEntry);
                Assert.Null(myDal.ProdOrderOperationQuery(tx, operations.CodeColumn.ClauseEQ("L9"), null));
                Assert.Equal(L.MoreThanOneProductionOrderOperationFoundByFilterFormat(null), Assert.Throws<Exception>(() => myDal.ProdOrderOperationQuery(tx, null, null)).Message);
                // DESC on Code returns L4 before L2.
                Assert.Equal(new[] { "L4", "L2" }, myDal.ProdOrderOperationsQuery(tx, null, operations.CodeColumn.QDBColumnName() + " DESC").Select(o => o.Code));

                // This filter is built from the suppliers table's column and is used against that
                // table below.
                string ofL2 = D.Me.ProductionOrderOperationSuppliers.ProductionOrderOperationIDColumn.ClauseEQ("L2");
                Assert.Equal(new[] { "F1", "F2" }, myDal.ProdOrderOperationsRequirementsQuery(tx,
                    D.Me.ProductionOrderOperationResourceRequirements.ProductionOrderOperationIDColumn.ClauseEQ("L2"), "Code").Select(r => r.Feature));
                // S2 points to V9, which has no OCRD row. It is still returned, with a null
                // supplier name, while S1's V1 resolves to Vendor One.
                Assert.Equal(new[] { "Vendor One", null }, myDal.ProdOrderOperationSuppliersQuery(tx, ofL2, "Code").Select(s => s.SupplierNameTrans));
                Assert.Equal("L4", myDal.ProdOrderOperationSupplierQuery(tx, D.Me.ProductionOrderOperationSuppliers.CodeColumn.ClauseEQ("S3"), null).ProductionOrderOperationID);
                // Two suppliers belong to L2, so the single-row query throws, with the filter text
                // in the message.
                Assert.Equal(L.MoreThanOneSupplierFoundByFilterFormat(ofL2), Assert.Throws<Exception>(() => myDal.ProdOrderOperationSupplierQuery(tx, ofL2, null)).Message);
            }
        }
    }
}
