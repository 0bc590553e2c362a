/*
 * Tests production orders read and written in two ways: through the DI API order wrapper and
 * through the DAL module's SQL methods, with results checked by querying WOR1 and OWOR directly
 * over ADO.NET. The xUnit class fixture seeds one database that every test in this class shares.
 * Each test changes different columns, and the last test rolls both of its transactions back, so
 * the tests do not depend on each other's results. The constructor resolves the DAL module from
 * the fixture's connection parameters. The Line and Order helpers open their own transaction, so
 * they read only what a test's transaction committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using Xunit;
using static BxPPSDataSets.BxPPSDataSet;
using static BxPPSDataSets.DataObjects.BxPPSDataObjectSet;

namespace BxPPS.Tests
{
    /// <summary>Production orders and their lines read and written by SQL, beside the DI API.</summary>
    public class DALProductionOrderDITests : IClassFixture<DALProductionOrderDITests.OrdersDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALProductionOrderDITests(OrdersDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>
        /// Seeds order 100 with two material lines (ItemType 4) and one ItemType 290 row, and order
        /// 200 with two material lines, the second with row type 2. Every line starts with image
        /// a.png, issue type M and milestone type 0, which the last test checks against.
        /// </summary>
        public class OrdersDatabase : CompanyDatabase
        {
            public OrdersDatabase()
            {
                Execute("INSERT INTO OITM (ItemCode, ItemName) VALUES ('P1', 'Pump'), ('M1', 'Steel'), ('M2', 'Screw');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, DueDate) VALUES (100, 5000, 'P1', 'R', '2026-12-10 00:00:00'), (200, 6000, 'P1', 'R', '2026-12-11 00:00:00');"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, BaseQty, IssueType, U_BXPBxID, U_BXPRowType, U_BXPRowImage, U_BXPMilestoneType) VALUES"
                    + " (100, 0, 0, 4, 'M1', 2, 'M', 'L0', 1, 'a.png', 0), (100, 1, 1, 4, 'M2', 1, 'M', 'L1', 1, 'a.png', 0), (100, 2, 2, 290, 'R1', 1, 'M', 'L2', 1, 'a.png', 0),"
                    + " (200, 0, 0, 4, 'M1', 3, 'M', 'L3', 1, 'a.png', 0), (200, 1, 1, 4, 'M2', 1, 'M', 'L4', 2, 'a.png', 0);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPInHouseQuantity) VALUES ('OPR1', 1);");
            }
        }

        /// <summary>
        /// Reads a WOR1 row in a fresh ADO.NET transaction and takes the first row that matches the
        /// DocEntry/LineNum filter.
        /// </summary>
        private ProductionOrders_LinesRow Line(int docEntry, int lineNum)
        {
            using (var tx = new BxADONETTransaction(myDb.Params))
                return tx.QueryDataTable<ProductionOrders_LinesDataTable>("DocEntry = " + docEntry + " AND LineNum = " + lineNum, null)[0];
        }

        private ProductionOrdersRow Order(int docEntry)
        {
            using (var tx = new BxADONETTransaction(myDb.Params))
                return tx.QueryDataTable<ProductionOrdersDataTable>("DocEntry = " + docEntry, null)[0];
        }

        [Fact]
        public void ProductionOrderIsReadByKeyAndUpdated()
        {
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                var po = new SBODIBOProductionOrders(tx.Company, myDb.Params);
                // An unknown key returns false rather than throwing. Key 100 loads the header and
                // its lines, using the DAL module and the ADO.NET transaction alongside the DI
                // company.
                Assert.False(po.GetByKey(999, myDal, ado));
                Assert.True(po.GetByKey(100, myDal, ado));

                // Index 1 selects LineNum 1 (item M2, base quantity 1, BxID L1). Count is 2
                // although order 100 has three WOR1 rows: the ItemType 290 row is not among them.
                po.ProductionOrders_Lines_SetCurrentLine(1);
                Assert.Equal(new object[] { 100, new DateTime(2026, 12, 10), "P1", 2, 1, 1.0, "L1" }, new object[] { po.AbsoluteEntry, po.DueDate, po.GetUserFieldValue("ItemCode"),
                    po.ProductionOrders_Lines_Count, po.ProductionOrders_Lines_LineNumber, po.ProductionOrders_Lines_BaseQuantity, po.ProductionOrders_Lines_GetUserFieldValue("U_BXPBxID") });

                // Sets one header user field, plus the current line's base quantity and one of its
                // user fields. Update writes them before both transactions are disposed.
                po.SetUserFieldValue("U_BXPCompletedOutsourcedQuantity", 3m);
                po.ProductionOrders_Lines_BaseQuantity = 4;
                po.ProductionOrders_Lines_SetUserFieldValue("U_BXPRowImage", "n.png");
                po.Update();
            }
            Assert.Equal(new object[] { 3m, 4m, "n.png", "a.png" }, new object[] { Order(100).CompletedOutsourcedQuantity, Line(100, 1).BaseQuantitySBO, Line(100, 1).RowImage, Line(100, 0).RowImage });
        }

        [Fact]
        public void ProductionOrderAndLinesAreStoredByTheirUserFields()
        {
            // With this unique index, the duplicate BxID set further down fails in the database.
            // The index stays in the shared database for later tests.
            myDb.Execute("CREATE UNIQUE INDEX BxIX_WOR1_BxID ON WOR1 (U_BXPBxID)");
            using (var tx = new BxADONETTransaction(myDb.Params))
            {
                var po = myDal.ProdOrderQuery(tx, "DocEntry = 200", null);
                po.ProductionOrders_Lines = myDal.ProdOrderLinesQuery(tx, "DocEntry = 200", null);
                po.DueDateSBO = new DateTime(2027, 1, 5);
                po.BeginTime = new BxTime(1430);
                var line = po.ProductionOrders_Lines[1];
                line.RowImage = "n.png";
                line.DueTime = new BxTime(815);
                line.BaseQuantitySBO = 9;
                // Attaching an operation row to the line makes the update also write OPR1's
                // in-house quantity, checked below.
                line.ProductionOrdersOperation = new ProductionOrderOperationObjectRow { Code = "OPR1", InHouseQuantity = 5 };

                myDal.ProdOrderUpdateProdOrderAndLines(tx, po, false, null);

                var row = tx.QueryDataTable<ProductionOrders_LinesDataTable>("DocEntry = 200 AND LineNum = 1", null)[0];
                // Image and due time are stored. Base quantity stays 1 although 9 was set, and
                // U_BXPDueDate stays null, so this update writes only some of the line's columns.
                Assert.Equal(new object[] { "n.png", 815, 1m, true }, new object[] { row.RowImage, row.DueTime.SBOInternalFormatInteger, row.BaseQuantitySBO, row.IsNull("U_BXPDueDate") });
                Assert.Equal(5m, tx.QueryDataTable<ProductionOrderOperationDataTable>(null, null).Single().InHouseQuantity);

                line.BxID = "L3";
                var errors = new BxDictionary<int, KeyValuePair<int, string>>();
                var thrown = Assert.ThrowsAny<Exception>(() => myDal.ProdOrderUpdateProdOrderAndLines(tx, po, true, errors));
                Assert.Equal(new KeyValuePair<int, string>(6000, thrown.Message), errors[200]);
            }
            // The header due date and begin time from the first, successful update are committed
            // even though the second update threw inside the same transaction.
            Assert.Equal(new object[] { new DateTime(2027, 1, 5), 1430 }, new object[] { Order(200).DueDateSBO, Order(200).BeginTime.SBOInternalFormatInteger });
        }

        [Fact]
        public void CompletedAndRejectedQuantitiesImagesAndBackflushAreWritten()
        {
            // Writes through a DI transaction and reads back inside it. The rollback at the end
            // keeps these quantities out of the shared database.
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                var po = myDal.ProdOrderQuery(tx, "DocEntry = 200", null);
                po.CompletedOutsourcedQuantity = 7;
                po.RejectedOutsourcedQuantity = 2;
                myDal.ProdOrderUpdateCompletedAndRejectedOutsourcedQuantity(tx, po);
                var lines = myDal.ProdOrderLinesQuery(tx, "DocEntry = 200", null);
                lines[1].CompletedQuantity = 11;
                lines[1].CompletedOutsourcedQuantity = 3;
                lines[1].RejectedQuantity = 1;
                lines[1].RejectedOutsourcedQuantity = 4;
                myDal.ProdOrderLineUpdateCompletedAndRejectedQuantities(tx, lines);

                po = myDal.ProdOrderQuery(tx, "DocEntry = 200", null);
                Assert.Equal(new[] { 7m, 2m }, new[] { po.CompletedOutsourcedQuantity, po.RejectedOutsourcedQuantity });
                var line = myDal.ProdOrderLinesQuery(tx, "DocEntry = 200", null)[1];
                Assert.Equal(new[] { 11m, 3m, 1m, 4m }, new[] { line.CompletedQuantity, line.CompletedOutsourcedQuantity, line.RejectedQuantity, line.RejectedOutsourcedQuantity });
                tx.SetTransactionRollBackOnly();
            }
            // A second ADO.NET transaction, also rolled back, for the single-row quantity update,
            // the image update by item and the backflush switch.
            using (var tx = new BxADONETTransaction(myDb.Params))
            {
                var lines = tx.QueryDataTable<ProductionOrders_LinesDataTable>("DocEntry = 200", "LineNum");
                lines[0].CompletedQuantity = 5;
                lines[0].CompletedOutsourcedQuantity = 6;
                lines[0].RejectedQuantity = 7;
                lines[0].RejectedOutsourcedQuantity = 8;
                myDal.ProdOrderLineRowUpdateCompletedAndRejectedQuantities(tx, lines[0]);
                // Sets the image for lines of item M2; the assertions below show that row 200/1,
                // which has row type 2, is left out.
                myDal.ProductionOrdersUpdateRowImages(tx, "M2", "m2.png");
                myDal.ProductionOrderUpdateIssueToBackflushForLines(tx, 100, new List<int> { 0, 2 });

                // Sorted by DocEntry then LineNum, indexes 0 to 2 are order 100's lines and 3 to 4
                // are order 200's, so lines[3] is row 200/0.
                lines = tx.QueryDataTable<ProductionOrders_LinesDataTable>("DocEntry IN (100, 200)", "DocEntry, LineNum");
                Assert.Equal(new[] { 5m, 6m, 7m, 8m }, new[] { lines[3].CompletedQuantity, lines[3].CompletedOutsourcedQuantity, lines[3].RejectedQuantity, lines[3].RejectedOutsourcedQuantity });
                // 100/1 holds m2.png whatever image the first test committed there. 200/1 is also
                // item M2 but keeps its old image.
                Assert.Equal(new[] { "a.png", "m2.png", "a.png", "a.png" }, lines.Take(4).Select(l => l.RowImage));
                Assert.NotEqual("m2.png", lines[4].RowImage);
                // Expected issue types per row in the order above: 100/0 B, 100/1 M, 100/2 B,
                // 200/0 M, 200/1 M.
                Assert.Equal("BMBMM", string.Concat(lines.Select(l => l[lines.ProductionOrderIssueTypeSBOColumn])));
                Assert.Equal(new[] { 2, 0, 2, 0, 0 }, lines.Select(l => (int)l[lines.MilestoneTypeColumn]));
                tx.SetTransactionRollBackOnly();
            }
        }
    }
}
