/*
 * Checks the DAL module's work center, shift plan, capacity segment and resource allocation
 * methods against one seeded company database. xUnit builds a single ResourcesDatabase for the
 * whole class, so every test reads the same rows. Each test opens its own ADO.NET transaction.
 * Tests that write mark it roll-back only, so deleted plans and new segments disappear at dispose
 * and other tests still see the seeded data. Expected values are derived from the fixture rows, so
 * changing a seeded value means re-deriving the assertions that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforADONET;
using BxDALInterfaces;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using Xunit;
using D = BxPPSDataSets.BxPPSDataSet;

namespace BxPPS.Tests
{
    /// <summary>Work centers, features, shift plans, capacity segments and allocations, on a company database.</summary>
    public class DALResourceTests : IClassFixture<DALResourceTests.ResourcesDatabase>
    {
        /// <summary>
        /// Shared fixture instance, also used for transaction parameters in every test.
        /// </summary>
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALResourceTests(ResourcesDatabase db)
        {
            myDb = db;
            // The DAL module comes from the manager that Get returns for these parameters; the
            // capacity test uses the same Get to initialize the sequence service.
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>Released order 100 (operation OPR1, milestone) and planned order 101 (OPR2, no milestone); allocations A1, A2 firm on 100, A3, A4 forecast on 101.</summary>
        public class ResourcesDatabase : CompanyDatabase
        {
            public ResourcesDatabase()
            {
                // One batch seeds all tables. Shift times are HHMM integers: S1 runs 06:00–14:00
                // and S2 runs 14:00 to 0. Only WD shifts exist, so the HO day of SP1 yields no
                // capacity. A2 (03-01..03-02) is the earliest allocation of DocNum 5 and A1 (ends
                // 03-05) is the latest. A4 names WC9 and OPR9, which have no rows, so its joined
                // names come back empty.
                Execute("INSERT INTO [@BXPWORKCENTER] (Code, Name, U_BXPShiftModel, U_BXPIsUnlimited, U_BXPQuantity) VALUES ('WC1', 'Mill 1', 'SP1', 'N', 2), ('WC2', 'Lathe', 'SP1', 'Y', 1);"
                    + "INSERT INTO [@BXPRESOURCEFEATURE] (Code, Name) VALUES ('F1', 'Milling feature'), ('F2', 'Turning');"
                    + "INSERT INTO [@BXPWORKCENTERFEATURES] (Code, Name) VALUES ('WF1', 'WC1 F1');"
                    + "INSERT INTO [@BXPRESOURCECAPACITY] (Code, Name) VALUES ('RC1', 'Capacity');"
                    + "INSERT INTO [@BXPSHIFT] (Code, U_BXPShift, U_BXPShiftDayType, U_BXPFromTime, U_BXPToTime, U_BXPProductiveRatio) VALUES ('S1', 'Early', 'WD', 600, 1400, 0), ('S2', 'Late', 'WD', 1400, 0, 2);"
                    + "INSERT INTO [@BXPSHIFTPLAN] (Code) VALUES ('SP1'), ('SP2');"
                    + "INSERT INTO [@BXPSHIFTPLANDAY] (U_BXPShiftPlan, U_BXPDate, U_BXPShiftDayType) VALUES ('SP1', '2024-03-04 00:00:00', 'WD'), ('SP1', '2024-03-05 00:00:00', 'WD'),"
                    + " ('SP1', '2024-03-06 00:00:00', 'HO'), ('SP2', '2023-12-31 00:00:00', 'WD'), ('SP2', '2024-01-01 00:00:00', 'WD');"
                    + "INSERT INTO [@BXPRESOURCECAPACITYSEGMENT] (Code, U_BXPWorkCenterCode, U_BXPDateFrom, U_BXPTimeFrom) VALUES ('CS1', 'WC1', '2024-03-01 00:00:00', 600), ('CS9', 'WC1', '2024-03-20 00:00:00', 600);"
                    + "INSERT INTO OITM (ItemCode, ItemName) VALUES ('OP10', 'Milling');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status) VALUES (100, 5, 'P1', 'R'), (101, 6, 'P2', 'P');"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, ItemType, ItemCode, U_BXPBxID, U_BXPMilestoneType) VALUES (100, 1, 4, 'OP10', 'OPR1', 1), (101, 1, 4, 'OP10', 'OPR2', 0);"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPOperationCode, U_BXPOperationName, U_BXPMainProductCode) VALUES ('OPR1', 'OP10', 'Milling', 'P1');"
                    + "INSERT INTO [@BXPPRODUCTIONORDEROPERATIONRESOURCEREQUIREMENTS] (Code, U_BXPProductionOrderOperationID, U_BXPOperationCode, U_BXPResourceType, U_BXPFeature) VALUES ('RQ1', 'OPR1', 'OP10', 1, 'F1');"
                    + "INSERT INTO [@BXPRESOURCEALLOCATION] (Code, U_BXPAllocationType, U_BXPResourceType, U_BXPWorkCenterCode, U_BXPDateFrom, U_BXPTimeFrom, U_BXPDateTo, U_BXPTimeTo,"
                    + " U_BXPProductionOrderDocEntry, U_BXPProductionOrderDocNum, U_BXPProductionOrderDocLineID, U_BXPProductionOrderOperationID, U_BXPRequirementCode) VALUES"
                    + " ('A1', 2, 1, 'WC1', '2024-03-04 00:00:00', 600, '2024-03-05 00:00:00', 1400, 100, 5, 1, 'OPR1', 'RQ1'),"
                    + " ('A2', 2, 1, 'WC2', '2024-03-01 00:00:00', 600, '2024-03-02 00:00:00', 1400, 100, 5, 2, 'OPR1', 'RQ1'),"
                    + " ('A3', 1, 1, 'WC1', '2024-04-01 00:00:00', 600, '2024-04-02 00:00:00', 1400, 101, 6, 1, 'OPR2', NULL),"
                    + " ('A4', 1, 1, 'WC9', '2024-04-03 00:00:00', 600, '2024-04-03 00:00:00', 1400, 101, 6, 2, 'OPR9', NULL);");
            }
        }

        /// <summary>
        /// Sorts codes so the assertions do not depend on the row order the DAL returns.
        /// </summary>
        private static IEnumerable<string> Codes(D.ResourceAllocationDataTable table)
        {
            return table.Select(r => r.Code).OrderBy(c => c);
        }

        [Fact]
        public void WorkCentersFeaturesAndCapacitiesAreReadByCode()
        {
            // Read-only test, so the transaction is not marked roll-back only.
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                D.WorkCenterRow wc = myDal.WorkCenterGetByCode(tx, "WC1");
                Assert.Equal("Mill 1", wc.Name);
                Assert.Equal("SP1", wc.ShiftModel);
                Assert.Equal(2m, wc.Quantity);
                // 'N' in U_BXPIsUnlimited reads as false, and quantity 2 reads as decimal 2.
                Assert.False(wc.IsUnlimited);
                // An unknown code gives null, not an exception.
                Assert.Null(myDal.WorkCenterGetByCode(tx, "WCX"));
                // Codes with no row are dropped silently, and an empty list gives an empty table.
                Assert.Equal(new[] { "WC2" }, myDal.WorkCentersQueryByWorkCenterCodes(tx, new List<string> { "WC2", "WCX" }).Select(r => r.Code));
                Assert.Equal(0, myDal.WorkCentersQueryByWorkCenterCodes(tx, new List<string>()).Count);
                Assert.Equal("Lathe", myDal.ResourceGetNameFromCode(tx, "WC2"));
                Assert.Null(myDal.ResourceGetNameFromCode(tx, "WCX"));

                Assert.Equal(1, myDal.WorkCenterFeaturesQuery(tx, null, null).Count);
                // The second argument is an ORDER BY text and the third caps the row count: Code
                // DESC with 1 row gives F2, "Turning".
                Assert.Equal(new[] { "Turning" }, myDal.ResourceFeaturesQuery(tx, null, D.Me.ResourceFeature.CodeColumn.QDBColumnName() + " DESC", 1).Select(r => r.Name));
                Assert.Equal("Milling feature", myDal.ResourceFeatureGetByCode(tx, "F1").Name);
                Assert.Equal(1, myDal.ResourceCapacityQuery(tx, null, null).Count);
            }
        }

        [Fact]
        public void ShiftPlanIsDeletedWithItsDaysOrOneYearOfThem()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Rolled back at dispose, so SP2 and its days remain for later tests.
                tx.SetTransactionRollBackOnly();
                D.ShiftPlanDayDataTable days = D.Me.ShiftPlanDay;
                // Only the 2023 day of SP2 (12-31) is removed; 2024-01-01 stays.
                myDal.ShiftPlanDayDeleteByShiftPlanCodeAndYear(tx, "SP2", 2023);
                Assert.Equal(new[] { new DateTime(2024, 1, 1) }, tx.QueryDataTable<D.ShiftPlanDayDataTable>(days.ShiftPlanColumn.ClauseEQ("SP2"), null).Select(d => d.Date));
                // Deleting the plan also removes its remaining days: only SP1's three days and one
                // plan row are left.
                myDal.ShiftPlanDeleteByCode(tx, "SP2");
                Assert.Equal(new[] { "SP1", "SP1", "SP1" }, tx.QueryDataTable<D.ShiftPlanDayDataTable>(null, null).Select(d => d.ShiftPlan));
                Assert.Equal(1, tx.QueryDataTable<D.ShiftPlanDataTable>(null, null).Count);
            }
        }

        [Fact]
        public void CapacitySegmentsFollowTheShiftPlanAndAreLinkedBetweenTheirNeighbours()
        {
            // Segment creation draws codes from the sequence service, which must be initialized
            // before the call.
            BxISequenceService seq = BxPPS_DALModulesManager.Get(myDb.Params).InitializeSequenceService();
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                tx.SetTransactionRollBackOnly();
                D.WorkCenterRow wc = myDal.WorkCenterGetByCode(tx, "WC1");
                DateTime from = new DateTime(2024, 3, 1), to = new DateTime(2024, 3, 31);
                D.ResourceCapacitySegmentDataTable table;
                D.ResourceCapacitySegmentRow last;
                string lastCode;
                // from and to are passed by ref and narrowed to the first and last day that
                // produced segments. March 4 and 5 have WD shifts, March 6 is HO with no HO shift,
                // and other dates have no plan day.
                myDal.ResourceCapacitySegmentCreateCoreToDataTable(tx, wc, ref from, ref to, null, seq, out table, out last, out lastCode, null);
                Assert.Equal(new DateTime(2024, 3, 4), from);
                Assert.Equal(new DateTime(2024, 3, 5), to);
                // S1 06:00–14:00 = 8 h = 28800 s. S2 14:00–0 = 10 h = 36000 s, so a ToTime of 0
                // counts as midnight at the end of the day.
                Assert.Equal(new[] { 28800m, 36000m, 28800m, 36000m }, table.Select(r => r.Duration));
                // A stored productive ratio of 0 (S1) comes back as 1; S2 keeps 2.
                Assert.Equal(new[] { 1m, 2m, 1m, 2m }, table.Select(r => r.ProductiveRatio));
                // The late shift of March 4 ends at midnight, so its DateTo moves to March 5.
                Assert.Equal(new DateTime(2024, 3, 5), table[1].DateTo);
                Assert.All(table, r => Assert.Equal("WC1", r.WorkCenterCode));
                Assert.Same(table[3], last);
                // Within the new table, each row's NextCode and PrevCode point at its neighbours.
                for (int i = 1; i < 4; i++)
                {
                    Assert.Equal(table[i].Code, table[i - 1].NextCode);
                    Assert.Equal(table[i - 1].Code, table[i].PrevCode);
                }

                // false looks backward and true looks forward from the date: CS1 (March 1) before,
                // CS9 (March 20) after.
                D.ResourceCapacitySegmentRow prev = myDal.ResourceCapacitySegmentGetSibling(tx, "WC1", new DateTime(2024, 3, 4), false);
                D.ResourceCapacitySegmentRow next = myDal.ResourceCapacitySegmentGetSibling(tx, "WC1", new DateTime(2024, 3, 4), true);
                Assert.Equal("CS1", prev.Code);
                Assert.Equal("CS9", next.Code);
                // Nothing comes after CS9 when searching from its own date, so the forward search
                // is strictly later.
                Assert.Null(myDal.ResourceCapacitySegmentGetSibling(tx, "WC1", new DateTime(2024, 3, 20), true));
                // Persists the segments between prev and next, using the from/to range narrowed
                // above, and relinks CS1 and CS9 to them.
                myDal.ResourceCapacitySegmentCreate(tx, wc, ref from, ref to, prev, next, seq);

                D.ResourceCapacitySegmentDataTable t = D.Me.ResourceCapacitySegment;
                // Ordering by date and then time puts CS1 first and CS9 last, with the four new
                // segments between them.
                D.ResourceCapacitySegmentDataTable chain = myDal.ResourceCapacitySegmentQueryWithResourceName(tx, t.WorkCenterCodeColumn.ClauseEQ("WC1"),
                    t.DateFromColumn.QDBColumnName() + ", " + t.TimeFromColumn.QDBColumnName());
                Assert.Equal(6, chain.Count);
                Assert.Equal(new[] { "CS1", "CS9" }, new[] { chain[0].Code, chain[5].Code });
                for (int i = 1; i < 6; i++)
                {
                    Assert.Equal(chain[i].Code, chain[i - 1].NextCode);
                    Assert.Equal(chain[i - 1].Code, chain[i].PrevCode);
                }
                // The name comes from the joined work center row, WC1 "Mill 1".
                Assert.Equal("Mill 1", chain[2].WorkCenterNameTrans);
            }
        }

        [Fact]
        public void AllocationsAreReadWithResourceAndOperationNames()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // DocNum 5 spans A2's March 1 start to A1's March 5 end.
                Assert.Equal(new DateTime(2024, 3, 1), myDal.ProdOrderGetFirstAllocationDate(tx, 5));
                Assert.Equal(new DateTime(2024, 3, 5), myDal.ProdOrderGetLastAllocationDate(tx, 5));
                // An order without allocations gives BxCoreUtility.NULL_Date, not an exception.
                Assert.Equal(BxCoreUtility.NULL_Date, myDal.ProdOrderGetFirstAllocationDate(tx, 99));

                // Zero doc num and line apply no filter. Only A1 and A2 are returned: order 101 is
                // planned and its WOR1 line has milestone type 0.
                D.ResourceAllocationDataTable open = myDal.WorkCenterAllocationsQueryOpenByProdOrderDocNumForMilestonedOperations(tx, 0, 0);
                Assert.Equal(new[] { "A1", "A2" }, open.Select(r => r.Code));
                Assert.Equal(new[] { "Mill 1", "Lathe" }, open.Select(r => r.WorkCenterNameTrans));
                // A2's operation code and name come from the OPR1 operation row.
                Assert.Equal("OP10", open[1].OperationCodeTrans);
                Assert.Equal("Milling", open[1].OperationNameTrans);
                Assert.Equal(1, myDal.WorkCenterAllocationsQueryOpenByProdOrderDocNumForMilestonedOperations(tx, 5, 1).Count);
                Assert.Equal(0, myDal.WorkCenterAllocationsQueryOpenByProdOrderDocNumForMilestonedOperations(tx, 6, 0).Count);

                Assert.Equal(new[] { "A3", "A4" }, Codes(myDal.WorkCenterAllocationsGetByProdOrderDocEntry(tx, 101)));
                D.ResourceAllocationDataTable of101 = myDal.WorkCenterAllocationsQuery(tx, D.Me.ResourceAllocation.ProductionOrderDocEntryColumn.ClauseEQ(101), "Code");
                // A4's missing work center gives an empty name, while its missing operation gives
                // a null code.
                Assert.Equal(new[] { "Mill 1", "" }, of101.Select(r => r.WorkCenterNameTrans));
                Assert.Equal(new[] { "OP10", null }, of101.Select(r => r.OperationCodeTrans));
                // The third argument caps the row count: Code DESC with 1 row gives A4.
                Assert.Equal("A4", myDal.WorkCenterAllocationsQuery(tx, null, "Code DESC", 1).Single().Code);
                Assert.Equal(4, myDal.ResourceAllocationQuery(tx, null, null).Count);

                // With the last argument true only A1 and A2 come back; with false, all four come
                // back.
                D.ResourceAllocationDataTable view = myDal.ResourceAllocationQueryForView(tx, null, "1", true);
                Assert.Equal(new[] { "A1", "A2" }, view.Select(r => r.Code));
                // The view joins feature, operation, main product and work center names onto each
                // allocation.
                Assert.Equal(new[] { "F1", "Milling feature", "OP10", "Milling", "P1", "Mill 1" },
                    new[] { view[0].FeatureTrans, view[0].FeatureNameTrans, view[0].OperationCodeTrans, view[0].OperationNameTrans, view[0].MainProductCodeTrans, view[0].WorkCenterNameTrans });
                view = myDal.ResourceAllocationQueryForView(tx, null, "1", false);
                Assert.Equal(new[] { "A1", "A2", "A3", "A4" }, view.Select(r => r.Code));
                // A3 has no requirement code, so its feature is null.
                Assert.Null(view[2].FeatureTrans);
                // A1 runs from March 4 06:00 to March 5 14:00: 1 day 8 h after
                // JoinDateTimeComposite merges each date with its HHMM time.
                Assert.Equal(new TimeSpan(1, 8, 0, 0), BxCoreUtility.JoinDateTimeComposite(view[0].DateTo, view[0].TimeTo) - BxCoreUtility.JoinDateTimeComposite(view[0].DateFrom, view[0].TimeFrom));

                // OPR1's allocations A1 and A2 sit on WC1 and WC2.
                Assert.Equal(new[] { "WC1", "WC2" }, myDal.WorkCentersQueryForProdOrderOperation(tx, "OPR1").Select(r => r.Code).OrderBy(c => c));
                // The test expects no work centers for OPR2, although A3 references it.
                Assert.Equal(0, myDal.WorkCentersQueryForProdOrderOperation(tx, "OPR2").Count);
            }
        }

        [Fact]
        public void AllocationsAreSelectedByReportParameters()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Wraps the query so each case compares sorted allocation codes.
                Func<D.QueryParameters, IEnumerable<string>> query = p => Codes(myDal.ResourceAllocationsQueryForParams(tx, p));
                // Combines ranges and filters; only A1 matches. Its DateTo of March 5 equals
                // DateFrom, so that bound is inclusive; A2 is on WC2.
                Assert.Equal(new[] { "A1" }, query(new D.QueryParameters { WorkCenterFrom = "WC1", WorkCenterTo = "WC1", DateFrom = new DateTime(2024, 3, 5), DateTo = new DateTime(2024, 4, 1),
                    Feature = "F1", ProductionOrderDocNumFrom = 5, ProductionOrderDocLine = 1, ProductionOrderDocEntryTo = 100, IncludePlannedProdOrders = true, IncludeReleasedProdOrders = true }));
                // Product P1 and operation OP10 match both allocations of order 100.
                Assert.Equal(new[] { "A1", "A2" }, query(new D.QueryParameters { ProductFrom = "P1", OperationFrom = "OP10", OperationTo = "OP10", IncludePlannedProdOrders = true, IncludeReleasedProdOrders = true }));
                // The include flags split on order status: released order 100 gives A1 and A2, and
                // planned order 101 gives A3 and A4.
                Assert.Equal(new[] { "A1", "A2" }, query(new D.QueryParameters { IncludeReleasedProdOrders = true }));
                Assert.Equal(new[] { "A3", "A4" }, query(new D.QueryParameters { IncludePlannedProdOrders = true }));
            }
        }
    }
}
