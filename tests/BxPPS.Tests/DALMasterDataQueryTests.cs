/*
 * Checks the DAL's read queries and its delete paths against one seeded fixture. The reads cover
 * items, item groups, WIP accounts, business partners, employees, manufacturing operations,
 * resource requirements, BoM headers and lines, and routing operations. Most calls share a single
 * ADO.NET transaction, while the WIP variance lookup and ManufacturingOperationRemoveSBO also run
 * through a DI API transaction. Several single-row getters return null or throw for a missing key
 * depending on a flag, and they throw when a filter matches more than one row. Queries by code
 * list return empty for an empty list. The Count helper counts every row of a typed table, so the
 * tests can show which dependent rows each delete removes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>Master data queries: items, G/L accounts, business partners, employees, operations, bills of materials and routings.</summary>
    public class DALMasterDataQueryTests : IClassFixture<DALMasterDataQueryTests.MasterDataDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALMasterDataQueryTests(MasterDataDatabase db)
        {
            myDb = db;
            // The DAL module is resolved from the fixture's parameters. Each test opens its own
            // transactions on those same parameters.
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>Items with each G/L method, operations OP10-OP30 with resource requirements, BoMs P1 and P2, routing operations PTO1 and PTO2.</summary>
        public class MasterDataDatabase : CompanyDatabase
        {
            public MasterDataDatabase()
            {
                // The items cover each GLMethod value: C, W, L and NULL. A3 alone has an
                // item-warehouse row carrying its own WIP accounts. OP10 and OP20 use group 200,
                // which has no OITB row. Cost amounts reference PTO1 only, OP30 only, and both
                // PTO2 and OP10.
                Execute("INSERT INTO OITB (ItmsGrpCod, ItmsGrpNam, WipAcct, WipVarAcct) VALUES (100, 'Raw', 'G-WIP', 'G-VAR'), (101, 'Semi', NULL, NULL);"
                    + "INSERT INTO OITM (ItemCode, ItemName, ItmsGrpCod, InvntryUom, PrchseItem, GLMethod) VALUES ('A1', 'Item A1', 100, 'kg', 'N', 'C'),"
                    + " ('A2', 'Item A2', 100, 'kg', 'N', 'W'), ('A3', 'Item A3', 101, 'pc', 'N', 'L'), ('A4', 'Item A4', 101, 'pc', 'N', NULL),"
                    + " ('OP10', 'Cutting', 200, 'h', 'Y', NULL), ('OP20', 'Welding', 200, 'h', 'N', NULL), ('P1', 'Pump', 100, 'pc', 'N', 'C'), ('P2', 'Valve', 101, 'pc', 'N', 'C');"
                    + "INSERT INTO OWHS (WhsCode, WhsName, WipAcct, WipVarAcct) VALUES ('01', 'Main', 'W-WIP', 'W-VAR');"
                    + "INSERT INTO OITW (ItemCode, WhsCode, OnHand, WipAcct, WipVarAcct) VALUES ('A3', '01', 0, 'I-WIP', 'I-VAR');"
                    + "INSERT INTO OCRD (CardCode, CardName, U_BXPLinkedCustomer) VALUES ('V1', 'Vendor', 'C1'), ('C1', 'Customer', NULL);"
                    + "INSERT INTO OHEM (empID, firstName) VALUES (7, 'Anna'), (8, 'Bela');"
                    + "INSERT INTO OSLP (SlpCode, SlpName) VALUES (3, 'Ann');"
                    + "INSERT INTO [@BXPMANUFACTURINGOPERATION] (Name, U_BXPOperationCode) VALUES ('OP10', 'OP10'), ('OP20', 'OP20'), ('OP30', 'OP30');"
                    + "INSERT INTO [@BXPOPERATIONRESOURCEREQUIREMENTS] (U_BXPOperationCode, U_BXPResourceType, U_BXPFeature, U_BXPIsMandatoryResource, U_BXPPreferredWorkCenter)"
                    + " VALUES ('OP10', 1, 'F1', 'Y', 'WC1'), ('OP20', 1, 'F1', 'N', NULL), ('OP30', 1, NULL, 'N', NULL);"
                    + "INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Saw');"
                    + "INSERT INTO [@BXPRESOURCEFEATURE] (Code, Name) VALUES ('F1', 'Cut');"
                    + "INSERT INTO [@BXPMACCCOSTAMOUNT] (U_BXPCostType, U_BXPProductTreeOperation, U_BXPManufacturingOperation) VALUES ('CT', 'PTO1', NULL), ('CT', NULL, 'OP30'), ('CT', 'PTO2', 'OP10');"
                    + "INSERT INTO [@BXPMANUFACTURINGOPERATIONPARAMETERS] (U_BXPOperationCode) VALUES ('OP30'), ('OP10');"
                    + "INSERT INTO [@BXPQUALITYASSURANCEJOURNAL] (U_BXPOperationCode) VALUES ('OP30');"
                    + "INSERT INTO [@BXPQUALITYASSURANCEJOURNALHEAD] (U_BXPOperationCode) VALUES ('OP30');"
                    + "INSERT INTO OITT (Code, TreeType, Qauntity, PriceList) VALUES ('P1', 'P', 1, 1), ('P2', 'P', 2, 1);"
                    + "INSERT INTO ITT1 (Father, ChildNum, Code, Quantity, IssueMthd, Warehouse, Type) VALUES ('P1', 0, 'A1', 2, 'M', '01', 4),"
                    + " ('P1', 1, 'OP10', 1, 'B', NULL, 290), ('P2', 0, 'A2', 3, 'B', '01', 4);"
                    + "INSERT INTO [@BXPPRODUCTTREEOPERATION] (Code) VALUES ('PTO1'), ('PTO2');"
                    + "INSERT INTO [@BXPPRODUCTTREEOPERATIONRESOURCEREQUIREMENTS] (U_BXPProductTreeOperationID) VALUES ('PTO1'), ('PTO2');"
                    + "INSERT INTO [@BXPPRODUCTTREEOPERATIONSUPPLIERS] (U_BXPProductTreeOperationID) VALUES ('PTO1'), ('PTO2');");
            }
        }

        [Fact]
        public void ItemsAccountsBusinessPartnersAndEmployees()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // The filter and order arguments are raw SQL fragments, here selecting group 100,
                // which holds A1, A2 and P1.
                Assert.Equal(new[] { "A1", "A2", "P1" }, myDal.ItemsQuery(tx, "ItmsGrpCod = 100", "ItemCode").Select(r => r.ItemCodeSBO));
                // Results come back ordered by code, not in the order of the list passed in.
                Assert.Equal(new[] { "A1", "A2" }, myDal.ItemsQueryByItemCodes(tx, new List<string> { "A2", "A1" }).Select(r => r.ItemCodeSBO));
                Assert.Empty(myDal.ItemsQueryByItemCodes(tx, new List<string>()));
                Assert.Equal("Item A1", myDal.ItemsGetByKey(tx, "A1", true).ItemNameSBO);
                Assert.Null(myDal.ItemsGetByKey(tx, "ZZ", false));
                Assert.Equal(L.ItemNotFoundForCodeFormat("ZZ"), Assert.Throws<Exception>(() => myDal.ItemsGetByKey(tx, "ZZ", true)).Message);
                Assert.Equal("Item A2", myDal.ItemGetNameByItemCode(tx, "A2", true));
                Assert.Null(myDal.ItemGetNameByItemCode(tx, "ZZ", false));
                Assert.Equal(L.ItemNotFoundForCodeFormat("ZZ"), Assert.Throws<Exception>(() => myDal.ItemGetNameByItemCode(tx, "ZZ", true)).Message);
                Assert.Equal(101, myDal.ItemGroupGetCodeByGroupName(tx, "Semi"));
                // An unknown group name yields BxCoreUtility.NULL_Int instead of null or an
                // exception.
                Assert.Equal(BxCoreUtility.NULL_Int, myDal.ItemGroupGetCodeByGroupName(tx, "None"));
                Assert.Equal("Raw", myDal.ItemGroupGetNameByGroupCode(tx, 100));
                Assert.Null(myDal.ItemGroupGetNameByGroupCode(tx, 999));

                // Traced by GLMethod: A1 with 'C' takes its group 100 account G-WIP, A2 with 'W'
                // takes warehouse 01's W-WIP, and A3 with 'L' takes its item-warehouse row's
                // I-WIP.
                Assert.Equal("G-WIP", myDal.ItemGetWIPInventoryAccount(tx, "A1", "01"));
                Assert.Equal("W-WIP", myDal.ItemGetWIPInventoryAccount(tx, "A2", "01"));
                Assert.Equal("I-WIP", myDal.ItemGetWIPInventoryAccount(tx, "A3", "01"));
                Assert.Equal("I-VAR", myDal.ItemGetWIPInventoryVarianceAccount(tx, "A3", "01"));
                // A4 has no GLMethod, which raises a literal, non-localized message that names the
                // item.
                Assert.Equal("Set GL Account By property not defined for item A4", Assert.Throws<Exception>(() => myDal.ItemGetWIPInventoryAccount(tx, "A4", "01")).Message);
                Assert.Equal(L.ItemNotFoundForCodeFormat("ZZ"), Assert.Throws<Exception>(() => myDal.ItemGetWIPInventoryVarianceAccount(tx, "ZZ", "01")).Message);

                Assert.Equal("Vendor", myDal.BusinessPartnerGet(tx, "CardCode = 'V1'", null).CardNameSBO);
                Assert.Null(myDal.BusinessPartnerGet(tx, "CardCode = 'ZZ'", null));
                // A null filter matches both partners, so the single-row getter throws. The
                // message is formatted with the null filter.
                Assert.Equal(L.MoreThanOneBusinessPartnerFoundByFilterFormat(null), Assert.Throws<Exception>(() => myDal.BusinessPartnerGet(tx, null, null)).Message);
                Assert.Equal(new[] { "C1", "V1" }, myDal.BusinessPartnersQuery(tx, null, "CardCode").Select(r => r.CardCodeSBO));
                Assert.Equal("V1", myDal.BusinessPartnersQueryByCardCodes(tx, new List<string> { "V1" }).Single().CardCodeSBO);
                Assert.Empty(myDal.BusinessPartnersQueryByCardCodes(tx, new List<string>()));
                // The linked customer is read from V1's U_BXPLinkedCustomer. An unknown vendor
                // gives null.
                Assert.Equal("C1", myDal.SupplierGetLinkedCustomerForVendor(tx, "V1"));
                Assert.Null(myDal.SupplierGetLinkedCustomerForVendor(tx, "ZZ"));

                // The string-ID overload, given "8", "7", "8", returns each employee once, ordered
                // Anna (7) then Bela (8).
                Assert.Equal(new[] { "Anna", "Bela" }, myDal.EmployeesQueryByEmployeeIDs(tx, new List<string> { "8", "7", "8" }).Select(r => r.FirstNameSBO));
                Assert.Equal("Bela", myDal.EmployeesQueryByEmployeeIDs(tx, new List<int> { 8 }).Single().FirstNameSBO);
                Assert.Empty(myDal.EmployeesQueryByEmployeeIDs(tx, new List<int>()));
                Assert.Equal("Ann", myDal.GetSalesEmployeeNameByCode(tx, 3));
                Assert.Null(myDal.GetSalesEmployeeNameByCode(tx, 4));
            }

            // The DI API transaction overload resolves A2's variance account through the same 'W'
            // rule, giving W-VAR.
            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
            {
                Assert.Equal("W-VAR", myDal.ItemGetWIPInventoryVarianceAccount(tx, "A2", "01"));
            }
        }

        [Fact]
        public void OperationsBoMLinesAndRoutingOperationsAreQueriedAndDeleted()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                BxPPSDataSet.ManufacturingOperationDataTable ops = myDal.ManufacturingOperationsQuery(tx, null, "Name");
                Assert.Equal(new[] { "OP10", "OP20", "OP30" }, ops.Select(r => r.Name));
                BxPPSDataSet.ManufacturingOperationRow op = ops[0];
                // OP10's fields are joined from its item, its resource requirement, feature F1 and
                // work center WC1. PrchseItem 'Y' maps to outsourcable true, and OP20's 'N' maps
                // to false.
                Assert.Equal(new object[] { "Cutting", "h", true, "F1", "Cut", "WC1", "Saw", true }, new object[] { op.DescriptionTrans, op.InventoryUoMTrans,
                    op.IsOutsourcableTrans, op.WorkCenterFeatureTrans, op.WorkCenterFeatureNameTrans, op.PreferredWorkCenterTrans, op.PreferredWorkCenterNameTrans, op.IsMandatoryWorkCenterTrans });
                Assert.False(ops[1].IsOutsourcableTrans);
                Assert.Equal("Welding", myDal.ManufacturingOperationsQueryByItemCodes(tx, new List<string> { "OP20" }).Single().DescriptionTrans);
                Assert.Empty(myDal.ManufacturingOperationsQueryByItemCodes(tx, new List<string>()));
                BxPPSDataSet.OperationResourceRequirementsDataTable rrs = myDal.OperationResourceRequirementsQuery(tx, null, "U_BXPOperationCode");
                // Ordered by operation code. OP20 and OP30 have no preferred work center, and OP30
                // has no feature, so the missing names come back as empty strings, not null.
                Assert.Equal(new[] { "Saw", "", "" }, rrs.Select(r => r.PreferredResourceNameTrans));
                Assert.Equal(new[] { "Cut", "Cut", "" }, rrs.Select(r => r.FeatureNameTrans));

                var line = myDal.ProductTreesLineGet(tx, "Father = 'P1' AND ChildNum = 0", null);
                Assert.Equal(new object[] { "A1", 2m, BxPPSDataSet.VVIssueMethodEnum.Manual, "01" }, new object[] { line.ItemCodeSBO, line.QuantitySBO, line.IssueMethodSBO, line.WarehouseSBO });
                Assert.Null(myDal.ProductTreesLineGet(tx, "Father = 'ZZ'", null));
                // The single-line getter sees both P1 rows (A1 and OP10) and throws. The query
                // below with the same filter returns only A1 unless its fourth argument is true.
                Assert.Equal(L.MoreThanOneProductTreesLineFoundByFilterFormat("Father = 'P1'"), Assert.Throws<Exception>(() => myDal.ProductTreesLineGet(tx, "Father = 'P1'", null)).Message);
                Assert.Equal(new[] { "A1" }, myDal.ProductTreesLinesQuery(tx, "Father = 'P1'", null).Select(r => r.ItemCodeSBO));
                Assert.Equal(new[] { "A1", "OP10" }, myDal.ProductTreesLinesQuery(tx, "Father = 'P1'", null, true).Select(r => r.ItemCodeSBO));
                Assert.Equal(new[] { "A1", "A2" }, myDal.ProductTreesLinesQuery(tx, null, "Father", false).Select(r => r.ItemCodeSBO));

                var tree = myDal.ProductTreesGetByKey(tx, "P2");
                // The seeded Qauntity 2 is read as QuantitySBO 2, and TreeType 'P' maps to
                // ProductionTree.
                Assert.Equal(new object[] { 2m, BxPPSDataSet.VVTreeTypesEnum.ProductionTree }, new object[] { tree.QuantitySBO, tree.TreeTypeSBO });
                Assert.Null(myDal.ProductTreesGetByKey(tx, "ZZ"));
                Assert.Equal(new[] { "P1", "P2" }, myDal.ProductTreesQuery(tx, null, "Code").Select(r => r.TreeCodeSBO));
                // The range P1 to P2 with group 100 keeps only P1, since P2 is in group 101. In
                // the next two calls, group 0 does not restrict anything: an item list alone, or a
                // lower bound alone, selects P2.
                Assert.Equal(new[] { "P1" }, myDal.ProductTreeQueryByProductCodeFromToAndItemGroupAndItems(tx, "P1", "P2", 100, null).Select(r => r.TreeCodeSBO));
                Assert.Equal(new[] { "P2" }, myDal.ProductTreeQueryByProductCodeFromToAndItemGroupAndItems(tx, null, null, 0, new List<string> { "P2" }).Select(r => r.TreeCodeSBO));
                Assert.Equal(new[] { "P2" }, myDal.ProductTreeQueryByProductCodeFromToAndItemGroupAndItems(tx, "P2", null, 0, null).Select(r => r.TreeCodeSBO));

                Assert.Equal("PTO1", myDal.ProductTreeOperationGetByCode(tx, "PTO1").Code);
                Assert.Null(myDal.ProductTreeOperationGetByCode(tx, "ZZ"));
                Assert.Equal(2, myDal.ProductTreeOperationSuppliersQuery(tx, null, null).Count);
                // Deleting PTO1 also removes its supplier and requirement rows and its cost
                // amount, so the cost amount count drops from 3 to 2.
                myDal.ProductTreeOperationDeleteByCode(tx, "PTO1");
                Assert.Null(myDal.ProductTreeOperationGetByCode(tx, "PTO1"));
                Assert.Equal(new[] { "PTO2" }, myDal.ProductTreeOperationSuppliersQuery(tx, null, null).Select(r => r.ProductTreeOperationID));
                Assert.Equal(new[] { "PTO2" }, myDal.ProductTreeOperationRequirementsQuery(tx, null, null).Select(r => r.ProductTreeOperationID));
                Assert.Equal(2, Count<BxPPSDataSet.MaCCCostAmountDataTable>(tx));
                // These two deletes clear only PTO2's child rows. The operation itself is still
                // found afterwards.
                myDal.ProductTreeOperationResourceRequirementsDeleteByOperationCode(tx, "PTO2");
                myDal.ProductTreeOperationSuppliersDeleteByOperationCode(tx, "PTO2");
                Assert.Empty(myDal.ProductTreeOperationRequirementsQuery(tx, null, null));
                Assert.Empty(myDal.ProductTreeOperationSuppliersQuery(tx, null, null));
                Assert.NotNull(myDal.ProductTreeOperationGetByCode(tx, "PTO2"));

                // Deleting OP20 also drops its resource requirement, so the count goes from 3 to
                // 2.
                myDal.ManufacturingOperationDeleteByItemCode(tx, "OP20");
                Assert.Equal(new[] { "OP10", "OP30" }, myDal.ManufacturingOperationsQuery(tx, null, "Name").Select(r => r.Name));
                Assert.Equal(2, Count<BxPPSDataSet.OperationResourceRequirementsDataTable>(tx));
            }

            // Removing OP30 through the DI API also clears its dependent rows, as the counts below
            // show.
            using (BxSBODITransaction tx = new BxSBODITransaction(myDb.Params))
                myDal.ManufacturingOperationRemoveSBO(tx, "OP30");

            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // The earlier delete of OP20 is still visible here. Traced counts: requirements 2
                // to 1 and cost amounts 2 to 1 (only PTO2/OP10 remains), parameters 2 to 1, and
                // both QA journal tables 1 to 0.
                Assert.Equal("OP10", myDal.ManufacturingOperationsQuery(tx, null, null).Single().Name);
                Assert.Equal(new[] { 1, 1, 1, 0, 0 }, new[] { Count<BxPPSDataSet.OperationResourceRequirementsDataTable>(tx), Count<BxPPSDataSet.MaCCCostAmountDataTable>(tx),
                    Count<BxPPSDataSet.ManufacturingOperationParametersDataTable>(tx), Count<BxPPSDataSet.QualityAssuranceJournalDataTable>(tx), Count<BxPPSDataSet.QualityAssuranceJournalHeadDataTable>(tx) });
            }
        }

        /// <summary>
        /// A null filter and a null order read every row of the table behind T.
        /// </summary>
        private static int Count<T>(BxADONETTransaction tx) where T : DataTable, new()
        {
            return tx.QueryDataTable<T>(null, null).Rows.Count;
        }
    }
}
