/*
 * Runs the DAL module's MaCC costing checks, sales-document lookups and report queries against one
 * seeded company database. xUnit builds the nested ReportsDatabase fixture once and shares it
 * across the three facts. Each fact opens its own transaction on the fixture's Params and asserts
 * on what the DAL returns. The first fact deletes cost and price schemas, but neither of the other
 * facts reads those tables, so the result of a fact does not depend on the order the facts run in.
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
using BxPPSDataSets.DataObjects;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>MaCC costing, sales lookups and the reports, on a company database.</summary>
    public class DALCostingSalesAndReportTests : IClassFixture<DALCostingSalesAndReportTests.ReportsDatabase>
    {
        /// <summary>
        /// The shared fixture, kept so facts can build transactions from its connection parameters.
        /// </summary>
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALCostingSalesAndReportTests(ReportsDatabase db)
        {
            myDb = db;
            // Looks up the DAL module for the same connection parameters the transactions use, so
            // the DAL and the assertions see the same seeded data.
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>
        /// Seeds every row the three facts query in a single batch when it is constructed.
        /// </summary>
        public class ReportsDatabase : CompanyDatabase
        {
            public ReportsDatabase()
            {
                // The seed links its rows through codes. Work-order lines point at operations
                // X1/X2 through U_BXPOperationReference, and X1's requirement RR1 has three
                // allocations, two of them to WC1. ORDR holds DocNum 1016 twice, and the JDT1 rows
                // vary CreatedBy, TransType and SourceID so the journal filters can be told apart.
                Execute("INSERT INTO OITM (ItemCode, ItemName, InvntryUom, U_BXPItemRole, U_BXPCostSchema, U_BXPPriceSchema) VALUES ('P1', 'Pump', 'pc', 0, 'CS1', 'PS1'),"
                    + " ('OP10', 'Milling', 'h', 1, NULL, NULL), ('OP20', 'Painting', 'h', 1, NULL, NULL), ('M1', 'Steel', 'kg', 0, NULL, NULL), ('M2', 'Bolt', 'pc', 0, NULL, NULL);"
                    + "INSERT INTO OITB (ItmsGrpCod, U_BXPCostSchema, U_BXPPriceSchema) VALUES (100, 'CS2', 'PS2');"
                    + "INSERT INTO [@BXPMACCCOSTSCHEMA] (Code) VALUES ('CS1'), ('CS2');"
                    + "INSERT INTO [@BXPMACCCOSTSCHEMALINE] (U_BXPCostSchema, U_BXPCostType3) VALUES ('CS1', 'CT1'), ('CS2', NULL);"
                    + "INSERT INTO [@BXPMACCCOSTAMOUNT] (U_BXPCostType) VALUES ('CT2');"
                    + "INSERT INTO [@BXPMACCPRICESCHEMA] (Code) VALUES ('PS1'), ('PS2');"
                    + "INSERT INTO [@BXPMACCPRICESCHEMALINE] (U_BXPPriceSchema) VALUES ('PS1'), ('PS2');"
                    + "INSERT INTO ORDR (DocEntry, DocNum) VALUES (15, 1015), (16, 1016), (17, 1016);"
                    + "INSERT INTO OQUT (DocEntry, DocNum) VALUES (20, 2020);"
                    + "INSERT INTO [@BXPORDERRECOMTOPORDERLINESREFERENCE] (U_BXPMTOScenario, U_BXPTopOrderLineDueDate) VALUES ('S1', '2024-05-01 00:00:00'),"
                    + " ('S1', '2024-03-01 00:00:00'), ('S2', '2024-04-01 00:00:00'), ('S3', '2024-01-01 00:00:00');"
                    + "INSERT INTO OWHS (WhsCode, WhsName) VALUES ('01', 'Main');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, PlannedQty, PostDate, DueDate, U_BXPBeginDate, U_BXPBeginTime)"
                    + " VALUES (100, 5, 'P1', 'R', 10, '2024-03-01 00:00:00', '2024-03-20 00:00:00', '2024-03-02 00:00:00', 700), (101, 6, 'P1', 'L', 1, NULL, NULL, NULL, NULL), (102, 7, 'P1', 'P', 1, NULL, NULL, NULL, NULL);"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemCode, PlannedQty, IssuedQty, wareHouse, ItemType, U_BXPBxID, U_BXPOperationReference, U_BXPRowType, U_BXPDueDate, U_BXPDueTime)"
                    + " VALUES (100, 0, 1, 'OP10', 10, 0, '01', 4, 'X1', NULL, 2, '2024-03-05 00:00:00', 1430), (100, 1, 2, 'M1', 10, 4, '01', 4, 'L1', 'X1', 3, '2024-03-04 00:00:00', 800),"
                    + " (100, 2, 3, 'M2', 2, 0, '01', 4, 'L2', NULL, 3, NULL, NULL), (100, 3, 4, 'OP20', 10, 0, '01', 4, 'X2', NULL, 2, NULL, NULL),"
                    + " (101, 0, 1, 'M1', 1, 0, '01', 4, 'L9', 'X1', 3, NULL, NULL), (102, 0, 1, 'M2', 3, 0, '01', 4, 'L8', NULL, 3, NULL, NULL), (100, 4, 5, 'M2', 1, 0, '01', 4, NULL, NULL, NULL, NULL, NULL);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderDocNum, U_BXPInHouseQuantity, U_BXPBeginDate, U_BXPBeginTime)"
                    + " VALUES ('X1', 100, 5, 1, '2024-03-04 00:00:00', 800), ('X2', 100, 5, 0, NULL, NULL);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATIONRESOURCEREQUIREMENTS] (Code, U_BXPProductionOrderOperationID) VALUES ('RR1', 'X1');"
                    + "INSERT INTO [@BXPRESOURCEALLOCATION] (Code, U_BXPResourceType, U_BXPWorkCenterCode, U_BXPRequirementCode) VALUES ('A1', 1, 'WC1', 'RR1'), ('A2', 1, 'WC2', 'RR1'), ('A3', 1, 'WC1', 'RR1');"
                    + "INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Mill 1'), ('WC2', 'Mill 2');"
                    + "INSERT INTO OCRD (CardCode, CardName) VALUES ('S1', 'Supplier 1'), ('S2', 'Supplier 2');"
                    + "INSERT INTO OPOR (DocEntry, DocNum, DocDate, DocDueDate, CardCode, U_BXPBxID) VALUES (7, 70, '2024-02-20 00:00:00', '2024-03-05 00:00:00', 'S1', '7');"
                    + "INSERT INTO POR1 (DocEntry, LineNum, ItemCode, Quantity, U_BXPBxID) VALUES (7, 0, 'OP10', 6, 'E1');"
                    + "INSERT INTO [@BXPPURCHASEORDERLINEEXTENSION] (Code, U_BXPPurchaseOrderDocEntry, U_BXPPurchaseOrderDocNum, U_BXPOperationCode, U_BXPQuantityOnOrder, U_BXPQuantityReceived,"
                    + " U_BXPProductionOrderOperationLineID, U_BXPSupplier, U_BXPProductionOrderDocEntry, U_BXPProductionOrderDocNum, U_BXPMainProductCode) VALUES ('E1', 7, 70, 'OP10', 5, 2, 'X1', 'S1', 100, 5, 'P1');"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATIONSUPPLIERS] (Code, U_BXPProductionOrderOperationID, U_BXPOperationCode, U_BXPSupplierCode, U_BXPPlannedQuantity)"
                    + " VALUES ('SUP1', 'X1', 'OP10', 'S1', 3), ('SUP2', 'X2', 'OP20', 'S2', 4), ('SUP3', 'X2', 'OP20', 'S1', 2);"
                    + "INSERT INTO JDT1 (CreatedBy, TransType, SourceID, Account) VALUES (50, 59, 1, 'A1'), (50, 59, NULL, 'A2'), (60, 60, NULL, 'A3'), (50, 60, NULL, 'A4'), (60, 59, 2, 'A5');");
            }
        }

        /// <summary>
        /// Covers the reference checks, the cascading deletes and expression evaluation.
        /// </summary>
        [Fact]
        public void MaCCReferencesDeletesAndExpressions()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // CT1 is referenced only from a cost-schema line and CT2 only from a cost-amount
                // row, so each source is enough for a true result.
                Assert.True(myDal.MaCCCostTypeHasReference(tx, "CT1"));
                Assert.True(myDal.MaCCCostTypeHasReference(tx, "CT2"));
                Assert.False(myDal.MaCCCostTypeHasReference(tx, "CT9"));
                Assert.False(myDal.MaCCIntermediateCostHasReference(tx, "IC1"));
                // CS1 is referenced by item P1 and CS2 only by item group 100; PS1 and PS2 follow
                // the same split for price schemas.
                Assert.True(myDal.MaCCCostSchemaHasReference(tx, "CS1"));
                Assert.True(myDal.MaCCCostSchemaHasReference(tx, "CS2"));
                Assert.False(myDal.MaCCCostSchemaHasReference(tx, "CS9"));
                Assert.True(myDal.MaCCPriceSchemaHasReference(tx, "PS1"));
                Assert.True(myDal.MaCCPriceSchemaHasReference(tx, "PS2"));
                Assert.False(myDal.MaCCPriceSchemaHasReference(tx, "PS9"));

                // Deleting a schema also removes its lines, which is why the line tables below
                // keep only the CS2 and PS2 rows.
                myDal.MaCCCostSchemaDelete(tx, "CS1");
                myDal.MaCCPriceSchemaDelete(tx, "PS1");
                Assert.Equal(new[] { "CS2" }, tx.QueryDataTable<BxPPSDataSet.MaCCCostSchemaDataTable>(null, null).Select(r => r["Code"]));
                Assert.Equal(new[] { "CS2" }, tx.QueryDataTable<BxPPSDataSet.MaCCCostSchemaLineDataTable>(null, null).Select(r => r["U_BXPCostSchema"]));
                Assert.Equal(new[] { "PS2" }, tx.QueryDataTable<BxPPSDataSet.MaCCPriceSchemaDataTable>(null, null).Select(r => r["Code"]));
                Assert.Equal(new[] { "PS2" }, tx.QueryDataTable<BxPPSDataSet.MaCCPriceSchemaLineDataTable>(null, null).Select(r => r["U_BXPPriceSchema"]));

                string error;
                // A valid expression leaves the out error null; an invalid one returns false with
                // a non-empty message.
                Assert.True(myDal.MaCCCheckExpression(tx, "1 + 1", out error));
                Assert.Null(error);
                Assert.False(myDal.MaCCCheckExpression(tx, "1 +", out error));
                Assert.False(string.IsNullOrEmpty(error));
                // 2 * 3.5 evaluates to the decimal 7.
                Assert.Equal(7m, myDal.MaCCCalculateExpression(tx, "2 * 3.5"));
                // Results come back in input order. "10 / 4.0" gives 2.5 rather than an integer
                // quotient.
                Assert.Equal(new List<decimal> { 2m, 2.5m }, myDal.MaCCCalculateExpressionList(tx, new List<string> { "1 + 1", "10 / 4.0" }));
            }
        }

        [Fact]
        public void SalesOrderAndQuotationLookupsAndScenarioOrder()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // An unknown DocEntry yields 0 rather than an exception.
                Assert.Equal(1015, myDal.SalesOrdersGetDocNumForDocEntry(tx, 15));
                Assert.Equal(0, myDal.SalesOrdersGetDocNumForDocEntry(tx, 99));
                Assert.Equal(1015, myDal.SalesOrdersGetByDocEntry(tx, 15)["DocNum"]);
                // The row lookups return null when nothing matches.
                Assert.Null(myDal.SalesOrdersGetByDocEntry(tx, 99));
                Assert.Equal(15, myDal.SalesOrdersGetByDocNum(tx, 1015)["DocEntry"]);
                // DocNum 1016 belongs to both DocEntry 16 and 17, so the lookup throws.
                // Assert.Throws requires exactly System.Exception, not a subclass.
                Assert.Throws<Exception>(() => myDal.SalesOrdersGetByDocNum(tx, 1016));
                Assert.Equal(2020, myDal.SalesQuotationsGetByDocEntry(tx, 20)["DocNum"]);
                Assert.Equal(20, myDal.SalesQuotationsGetByDocNum(tx, 2020)["DocEntry"]);
                Assert.Null(myDal.SalesQuotationsGetByDocNum(tx, 2021));
                // S1 owns the earliest single due date of the two, yet it sorts after S2. S1's
                // latest line is later than S2's only line. S3 is absent because only the listed
                // scenarios are ordered.
                Assert.Equal(new List<string> { "S2", "S1" }, myDal.OrderScenariosByDueDate(tx, new List<string> { "S1", "S2" }));
            }
        }

        [Fact]
        public void MaterialReportsOutsourcedOverviewAndJournalLines()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Order 101 also has an M1 line, but only the line of order 100, which has status
                // R, is returned.
                BxPPSDataSet.MaterialWaitersReportRow waiter = Assert.Single(myDal.MaterialWaitersQueryByItemCode(tx, "M1"));
                Assert.Equal(5, waiter.ProductionOrderDocNumTrans);
                Assert.Equal(BxPPSDataSet.VVProductionOrderStatusEnum.releasedOrder, waiter.ProdOrderStatusTrans);
                Assert.Equal(1, waiter.ProductionOrderDocLineTrans);
                // The operation begin comes from operation X1. Its stored times are hhmm integers,
                // so 800 becomes 8:00 and the order's 700 becomes 7:00.
                Assert.Equal(new DateTime(2024, 3, 4), waiter.OperationBeginDateTrans);
                Assert.Equal(new BxTime(8, 0), waiter.OperationBeginTimeTrans);
                Assert.Equal(new BxTime(7, 0), waiter.ProdOrderBeginTimeTrans);
                Assert.Equal(6m, waiter.QuantityTrans);

                BxPPSDataObjectSet.ProductionOrders_LinesObjectList requirements = myDal.ProdOrderLinesDataQueryForMaterialRequirementsReport(tx,
                    new BxPPSDataSet.QueryParameters { IncludeReleasedProdOrders = true });
                // The operation rows OP10 and OP20 are not listed. The M1 line's work centers come
                // from RR1's allocations, and WC1 appears once even though it is allocated twice.
                Assert.Equal(new[] { "M1 OP10 X1 WC1, WC2", "M2 M2 X2 ", "M2   " },
                    requirements.Select(r => r.ItemNoSBO + " " + r.OperationCodeTrans + " " + r.BxID + " " + r.WorkCenterListTrans));
                Assert.Equal("Steel", requirements[0].ItemNameTrans);
                Assert.Equal("Main", requirements[0].WarehouseNameTrans);
                // The report keeps the raw planned and issued quantities; their difference is the
                // open 6.
                Assert.Equal(6m, requirements[0].PlannedQuantitySBO - requirements[0].IssuedQuantitySBO);
                Assert.Equal(new BxTime(8, 0), requirements[0].DueTime);
                Assert.Equal("Pump", requirements[0].MainProductNameTrans);
                // With only planned orders included, just order 102 with status P comes back.
                Assert.Equal(new[] { 102 }, myDal.ProdOrderLinesDataQueryForMaterialRequirementsReport(tx,
                    new BxPPSDataSet.QueryParameters { IncludePlannedProdOrders = true }).Select(r => r.DocumentAbsoluteEntrySBO));
                // Both flags give the three released lines of order 100 followed by order 102.
                // Order 101 is never included.
                Assert.Equal(new[] { 100, 100, 100, 102 }, myDal.ProdOrderLinesDataQueryForMaterialRequirementsReport(tx,
                    new BxPPSDataSet.QueryParameters { IncludePlannedProdOrders = true, IncludeReleasedProdOrders = true }).Select(r => r.DocumentAbsoluteEntrySBO));
                // Only M1's operation has an allocation to WC2, so the WC2..WC2 range keeps that
                // row alone.
                Assert.Equal(new[] { "M1" }, myDal.ProdOrderLinesDataQueryForMaterialRequirementsReport(tx,
                    new BxPPSDataSet.QueryParameters { IncludeReleasedProdOrders = true, WorkCenterFrom = "WC2", WorkCenterTo = "WC2" }).Select(r => r.ItemNoSBO));

                BxPPSDataSet.PurchaseOrderLineExtensionDataTable overview = myDal.PurchaseOrderLineExtensionQueryOutsorcedManufacturingOverview(tx);
                // The overview numbers its rows 0 to 3 instead of reusing the extension or
                // supplier codes.
                Assert.Equal(new[] { "0", "1", "2", "3" }, overview.Select(r => r.Code));
                // The sort makes the check independent of row order. Supplier rows without a
                // purchase order carry NULL_Int as the entry and a zero quantity.
                Assert.Equal(new[] { "OP10 5 7 Supplier 1", "OP10 6 7 Supplier 1", "OP20 0 " + BxCoreUtility.NULL_Int + " Supplier 1", "OP20 0 " + BxCoreUtility.NULL_Int + " Supplier 2" },
                    overview.Select(r => r.OperationCode + " " + r.QuantityOnOrder.ToString("0.##") + " " + r.PurchaseOrderDocEntry + " " + r.SupplierNameTrans).OrderBy(s => s));
                BxPPSDataSet.PurchaseOrderLineExtensionRow ordered = overview.Single(r => r.QuantityOnOrder == 5m);
                // The operation due time is read through the column indexer and stays the raw
                // short 1430 taken from the OP10 line.
                Assert.Equal((short)1430, ordered[overview.OperationDueTimeTransColumn]);
                Assert.Equal(new DateTime(2024, 3, 5), ordered.PurchaseOrderDueDateTrans);
            }

            // The journal query runs on a business-object transaction rather than the ADO.NET one.
            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
            {
                // Only A1 matches creator 50 alone: creator 50, type 59, SourceID 1. The second
                // call returns A2 (50, 59) and A3 (60, 60), both without a SourceID, while A4 (50,
                // 60) and A5 are left out.
                Assert.Equal(new[] { "A1" }, myDal.JournalEntryLinesQuery(tx, 50, 0, 0).Select(r => r.AccountCodeSBO));
                Assert.Equal(new[] { "A2", "A3" }, myDal.JournalEntryLinesQuery(tx, 0, 50, 60).Select(r => r.AccountCodeSBO));
            }
        }
    }
}
