/*
 * Exercises the DAL module's item, bill-of-materials, manufacturing-operation and user-query
 * methods against a seeded company database. Most tests pair an ADO.NET transaction for SQL reads
 * and writes with a DI API transaction for business-object changes, both opened on the fixture's
 * parameters. The ItemsDatabase fixture is created once for the class and seeds items, BoM lines,
 * operation rows and resource data that several tests read. Small helpers build operation rows and
 * fetch or create DI API items and product trees, so that assertions can compare business-object
 * fields directly. The duplication tests snapshot the DAL temp directory first and then check that
 * no files are left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSLocalization;
using SAPbobsCOM;
using Xunit;
using static BxPPSDataSets.BxPPSDataSet;

namespace BxPPS.Tests
{
    /// <summary>Items, bills of materials, manufacturing operations and user queries through the DI API and SQL.</summary>
    public class DALItemAndBoMTests : IClassFixture<DALItemAndBoMTests.ItemsDatabase>
    {
        /// <summary>
        /// Shared fixture, used both for its connection parameters and for running seed SQL
        /// directly through Execute.
        /// </summary>
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALItemAndBoMTests(ItemsDatabase db)
        {
            myDb = db;
            // The DAL module is resolved from the fixture's parameters. Each test then opens its
            // own transactions on those same parameters.
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>
        /// Seed data. OP20 is inserted twice into the operation table so the lookup by item code
        /// hits its more-than-one branch. P2 gets lines with ChildNum 0 to 2, and the line at
        /// ChildNum 2 has row type 2. P1 gets a single line with image b.png, which the
        /// image-update test relies on.
        /// </summary>
        public class ItemsDatabase : CompanyDatabase
        {
            public ItemsDatabase()
            {
                Execute("INSERT INTO OITM (ItemCode, ItemName, InvntryUom, EvalSystem, PrchseItem) VALUES"
                    + " ('OPX', 'Old', 'pc', 'A', 'N'), ('OPW', '', '', 'A', 'N'), ('OPV', '', '', 'F', 'N'), ('OP10', 'Milling', 'h', 'A', 'Y'), ('P1', 'Pump', '', 'A', 'N'), ('C1', '', '', 'A', 'N'), ('C2', '', '', 'A', 'N');"
                    + "INSERT INTO OITW (ItemCode, WhsCode) VALUES ('OPW', '01');"
                    + "INSERT INTO OITT (Code, TreeType, Qauntity) VALUES ('P2', 'P', 1);"
                    + "INSERT INTO ITT1 (Father, ChildNum, Code, IssueMthd, U_BXPRowType, U_BXPRowImage, U_BXPMilestoneType) VALUES"
                    + " ('P2', 0, 'C1', 'M', 1, 'a.png', 0), ('P2', 1, 'C2', 'M', 1, 'a.png', 0), ('P2', 2, 'C1', 'M', 2, 'a.png', 0), ('P1', 0, 'C1', 'M', 1, 'b.png', 0);"
                    + "INSERT INTO [@BXPMANUFACTURINGOPERATION] (Name) VALUES ('OP10'), ('OP20'), ('OP20');"
                    + "INSERT INTO [@BXPOPERATIONRESOURCEREQUIREMENTS] (U_BXPOperationCode, U_BXPResourceType, U_BXPFeature, U_BXPIsMandatoryResource, U_BXPPreferredWorkCenter)"
                    + " VALUES ('OP10', 1, 'F1', 'Y', 'WC1');"
                    + "INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Mill 1');"
                    + "INSERT INTO [@BXPRESOURCEFEATURE] (Code, Name) VALUES ('F1', 'Precision');");
            }
        }

        /// <summary>
        /// Builds a detached row, created with NewRow and never added to its table, that carries
        /// the operation inputs the DAL reads. Name and OperationCode get the same code. The group
        /// code 105 and series 3 are fixed so that later asserts can expect them on the created or
        /// updated item.
        /// </summary>
        private static ManufacturingOperationRow Op(string name, string description, bool outsourcable)
        {
            var op = (ManufacturingOperationRow)new ManufacturingOperationDataTable().NewRow();
            op.Name = op.OperationCode = name;
            op.DescriptionTrans = description;
            op.OperationTimeUoM = "min";
            op.ItemGroupCodeTrans = 105;
            op.ItemSeriesTrans = 3;
            op.IsOutsourcableTrans = outsourcable;
            return op;
        }

        /// <summary>
        /// With no name, loads an existing item and fails the test if it is missing. With a name,
        /// adds a new item with that code and name, and the result of Add is not checked. The
        /// caller owns the returned object and disposes it.
        /// </summary>
        private static SBODIBOItems Item(Company company, string code, string name = null)
        {
            var item = new SBODIBOItems(company);
            if (name == null) Assert.True(item.GetByKey(code));
            else
            {
                item.ItemCode = code;
                item.ItemName = name;
                item.Add();
            }
            return item;
        }

        /// <summary>
        /// Loads an existing product tree and fails the test if the key is not found.
        /// </summary>
        private static ProductTrees Tree(Company company, string code)
        {
            var tree = (ProductTrees)company.GetBusinessObject(BoObjectTypes.oProductTrees);
            Assert.True(tree.GetByKey(code));
            return tree;
        }

        /// <summary>
        /// The DI lines collection exposes one current line at a time, so each index is selected
        /// before its ItemCode is read. ToList runs the whole walk at once. As a result, the cursor
        /// is left on the last line when the method returns.
        /// </summary>
        private static IEnumerable<string> LineItems(ProductTrees tree)
        {
            return Enumerable.Range(0, tree.Items.Count).Select(i => { tree.Items.SetCurrentLine(i); return tree.Items.ItemCode; }).ToList();
        }

        /// <summary>
        /// Traced: P1 "Pump" duplicated as NEW takes the operation description "New pump" as its
        /// name. Duplicating onto the existing DST keeps the source name "Pump" and ignores
        /// "Ignored". Both results get group 105.
        /// </summary>
        [Fact]
        public void ItemsAreDuplicatedThroughTheirXml()
        {
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                Item(tx.Company, "P1", "Pump").Dispose();
                Item(tx.Company, "DST", "Old").Dispose();
                var source = myDal.ItemsGetByKey(ado, "P1", true);
                // Snapshot of the temp directory, compared at the end to show that duplication
                // leaves no files behind.
                var tempFiles = Directory.GetFiles(myDal.GetTempDirectory());

                myDal.ItemDuplicateNotExisting(ado, tx, source, Op("NEW", "New pump", false));
                myDal.ItemDuplicateAlreadyExisting(ado, tx, source, Op("DST", "Ignored", false));
                // DST already exists after the earlier Item call, so the not-existing variant
                // fails inside the DI layer rather than with a localized message.
                Assert.Throws<SBODIBOException>(() => myDal.ItemDuplicateNotExisting(ado, tx, source, Op("DST", "", false)));

                using (SBODIBOItems item = Item(tx.Company, "NEW")) Assert.Equal(new object[] { "New pump", 105 }, new object[] { item.ItemName, item.ItemsGroupCode });
                using (SBODIBOItems item = Item(tx.Company, "DST")) Assert.Equal(new object[] { "Pump", 105 }, new object[] { item.ItemName, item.ItemsGroupCode });
                Assert.Equal(tempFiles, Directory.GetFiles(myDal.GetTempDirectory()));
                // The already-existing variant reports a missing target item, N3, with the
                // localized not-found message.
                Assert.Equal(L.CouldNotFindItemFormat("N3"), Assert.Throws<Exception>(() => myDal.ItemDuplicateAlreadyExisting(ado, tx, source, Op("N3", "", false))).Message);
                // Changing the source code makes the lookup of the source item fail, so the
                // message names NOPE rather than the target N2.
                source.ItemCodeSBO = "NOPE";
                Assert.Equal(L.CouldNotFindItemFormat("NOPE"), Assert.Throws<Exception>(() => myDal.ItemDuplicateNotExisting(ado, tx, source, Op("N2", "", false))).Message);
            }
        }

        /// <summary>
        /// Covers creating a new operation item (OPN), updating an existing one (OPX), changing its
        /// purchase flag and group, and removing it.
        /// </summary>
        [Fact]
        public void OperationItemIsCreatedUpdatedAndRemoved()
        {
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                Item(tx.Company, "OPX", "Old").Dispose();

                myDal.ItemCreateOrUpdateForManufacturingOperation(tx, ado, Op("OPN", "Drilling", true));
                myDal.ItemCreateOrUpdateForManufacturingOperation(tx, ado, Op("OPX", "Turning", true));

                // Expected values for a newly created operation item: name from the description,
                // UoM "min", not an inventory, sales or asset item, a purchase item because the
                // operation is outsourcable, standard costing, group 105, series 3, item role 1
                // and an empty production UoM.
                using (SBODIBOItems item = Item(tx.Company, "OPN"))
                    Assert.Equal(new object[] { "Drilling", "min", false, false, false, true, SBODIVVBoInventorySystem.bis_Standard, 105, 3, 1, "" },
                        new object[] { item.ItemName, item.InventoryUOM, item.InventoryItem, item.SalesItem, item.AssetItem, item.PurchaseItem, item.CostAccountingMethod,
                            item.ItemsGroupCode, item.Series, item.GetUserFieldValue("U_BXPItemRole"), item.GetUserFieldValue("U_BXPProductionUoM") });
                using (SBODIBOItems item = Item(tx.Company, "OPX")) Assert.Equal(new object[] { "Turning", false }, new object[] { item.ItemName, item.PurchaseItem });
                // The purchase flag is read back through the DAL row before and after
                // ItemSetPurchased(false), which shows that the setter clears it.
                Assert.True(myDal.ItemsGetByKey(tx, "OPX", true).PurchaseItemSBO);
                myDal.ItemSetPurchased(tx, "OPX", false);
                Assert.False(myDal.ItemsGetByKey(tx, "OPX", true).PurchaseItemSBO);

                // The update-only path rewrites the name to "Boring" and keeps UoM "min" and group
                // 105 from the operation row.
                myDal.ItemUpdateForManufacturingOperation(tx, Op("OPX", "Boring", false));
                var row = myDal.ItemsGetByKey(tx, "OPX", true);
                Assert.Equal(new object[] { "Boring", "min", 105 }, new object[] { row.ItemNameSBO, row.InventoryUOMSBO, row.ItemsGroupCodeSBO });
                // OPX was seeded with EvalSystem 'A'. An unknown item gives null instead of an
                // exception.
                Assert.Equal("A", myDal.ItemGetValuationMethod(tx, "OPX"));
                Assert.Null(myDal.ItemGetValuationMethod(tx, "NOPE"));

                myDal.ItemUpdateOperationGroupName(tx, "OPN", 110);
                using (SBODIBOItems item = Item(tx.Company, "OPN")) Assert.Equal(110, item.ItemsGroupCode);
                // The first removal succeeds. The second returns false because the item is already
                // gone, and the error goes to the out parameter.
                Assert.True(myDal.ItemRemove(tx, "OPN", out string error));
                Assert.False(new SBODIBOItems(tx.Company).GetByKey("OPN"));
                Assert.False(myDal.ItemRemove(tx, "OPN", out error));
            }
        }

        /// <summary>
        /// Traced outcome: OPW starts with warehouse 01 and, after the call with "02" and "F", has
        /// two warehouse lines with 02 at index 1 and FIFO costing. OPV ends with one line, 02, and
        /// moving average, so the later call with a null warehouse and "F" did not replace the "A"
        /// result.
        /// </summary>
        [Fact]
        public void OperationItemGetsItsWarehouseLineAndValuationMethod()
        {
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                // The raw DI Items object is used here instead of the Item helper because the
                // helper cannot set warehouse info. The same object is reused below to reload both
                // items.
                var item = (SAPbobsCOM.Items)tx.Company.GetBusinessObject(BoObjectTypes.oItems);
                item.ItemCode = "OPW";
                item.WhsInfo.WarehouseCode = "01";
                item.Add();
                Item(tx.Company, "OPV", "Paint").Dispose();

                myDal.OperationItemSetParametersIfNeeded(tx, "OPW", "02", "F");
                myDal.OperationItemSetParametersIfNeeded(tx, "OPV", "02", "A");
                myDal.OperationItemSetParametersIfNeeded(tx, "OPV", null, "F");

                Assert.True(item.GetByKey("OPW"));
                item.WhsInfo.SetCurrentLine(1);
                Assert.Equal(new object[] { 2, "02", SBODIVVBoInventorySystem.bis_FIFO }, new object[] { item.WhsInfo.Count, item.WhsInfo.WarehouseCode, item.CostAccountingMethod });
                Assert.True(item.GetByKey("OPV"));
                Assert.Equal(new object[] { 1, "02", SBODIVVBoInventorySystem.bis_MovingAverage }, new object[] { item.WhsInfo.Count, item.WhsInfo.WarehouseCode, item.CostAccountingMethod });
            }
        }

        /// <summary>
        /// Duplicates a two-line BoM and checks that the copy keeps the line order and gets fresh
        /// consecutive BxIDs in place of OLD1 and OLD2.
        /// </summary>
        [Fact]
        public void BillOfMaterialsIsDuplicatedWithNewBxIDs()
        {
            var manager = BxPPS_DALModulesManager.Get(myDb.Params);
            // The sequence service has to be initialized before GetSequenceService is passed to
            // the duplication call below.
            manager.InitializeSequenceService();
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                using (var bom = new SBODIBOProductTrees(tx.Company))
                {
                    bom.TreeCode = "P5";
                    bom.ProductTree_Lines_ItemCode = "C1";
                    bom.ProductTree_Lines_SetUserFieldValue("U_BXPBxID", "OLD1");
                    // The first line is filled in place. ProductTree_Lines_Add opens the second
                    // line, which the following setters fill.
                    bom.ProductTree_Lines_Add();
                    bom.ProductTree_Lines_ItemCode = "C2";
                    bom.ProductTree_Lines_SetUserFieldValue("U_BXPBxID", "OLD2");
                    bom.Add();
                }
                var tempFiles = Directory.GetFiles(myDal.GetTempDirectory());

                myDal.ProductTreesDuplicateNotExisting(tx, "P5", "P5-V2", manager.GetSequenceService());

                var tree = Tree(tx.Company, "P5-V2");
                Assert.Equal(new[] { "C1", "C2" }, LineItems(tree));
                // Each line's U_BXPBxID is converted with SequenceToLong so the two new IDs can be
                // compared as numbers. Consecutive numbering means ids[1] equals ids[0] + 1.
                var ids = Enumerable.Range(0, 2).Select(i => { tree.Items.SetCurrentLine(i); return manager.SequenceToLong((string)tree.Items.UserFields.Fields.Item("U_BXPBxID").Value); }).ToArray();
                Assert.Equal(ids[0] + 1, ids[1]);
                Assert.Equal(tempFiles, Directory.GetFiles(myDal.GetTempDirectory()));
                // A missing source BoM raises the localized could-not-find message that names the
                // source code.
                Assert.Equal(L.CouldNotFindBillOfMaterialsFormat("NOPE"),
                    Assert.Throws<Exception>(() => myDal.ProductTreesDuplicateNotExisting(tx, "NOPE", "X", manager.GetSequenceService())).Message);
            }
        }

        [Fact]
        public void BillOfMaterialsIsCreatedOrAppended()
        {
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                // P2 is created through the DI API with one C1 line, so the second CreateOrAppend
                // call appends to an existing tree instead of creating one.
                using (var bom = new SBODIBOProductTrees(tx.Company))
                {
                    bom.TreeCode = "P2";
                    bom.ProductTree_Lines_ItemCode = "C1";
                    bom.Add();
                }
                var headers = new ProductTreesDataTable();
                var header = (ProductTreesRow)headers.NewRow();
                header.TreeCodeSBO = "P1";
                // The typed TreeTypeSBO property is an enum, so the raw stored code "P" is written
                // through the column indexer. IssueMethodSBOColumn is set the same way with "B".
                header[headers.TreeTypeSBOColumn] = "P";
                header.QuantitySBO = 4;
                var lines = new ProductTrees_LinesDataTable();
                foreach (string code in new[] { "C1", "C2" })
                {
                    var line = (ProductTrees_LinesRow)lines.NewRow();
                    line.ItemCodeSBO = code;
                    line.QuantitySBO = 2;
                    line[lines.IssueMethodSBOColumn] = "B";
                    lines.Rows.Add(line);
                }
                lines[1].WarehouseSBO = "02";
                lines[1].RowImage = "c2.png";

                // The first call creates P1 from the header and both lines. The second call reuses
                // the same lines, now for P2, and appends them, which gives P2 the lines C1, C1
                // and C2.
                myDal.ProductTreesCreateOrAppend(tx, ado, header, lines);
                header.TreeCodeSBO = "P2";
                myDal.ProductTreesCreateOrAppend(tx, ado, header, lines);

                var tree = Tree(tx.Company, "P1");
                Assert.Equal(new[] { "C1", "C2" }, LineItems(tree));
                // Because LineItems leaves the cursor on the last line, the line-level values
                // checked here belong to C2: quantity 2, backflush, warehouse 02 and image c2.png.
                // The header's own U_BXPRowImage stays null.
                Assert.Equal(new object[] { SBODIVVBoItemTreeTypes.iProductionTree, 4.0, 2.0, SBODIVVBoIssueMethod.im_Backflush, "02", "c2.png", null },
                    new object[] { tree.TreeType, tree.Quantity, tree.Items.Quantity, tree.Items.IssueMethod, tree.Items.Warehouse,
                        tree.Items.UserFields.Fields.Item("U_BXPRowImage").Value, tree.UserFields.Fields.Item("U_BXPRowImage").Value });
                // The DAL writes the parent code back into the passed line rows, so after the
                // second call they carry P2.
                Assert.Equal("P2", lines[1].ParentItemSBO);
                Assert.Equal(new[] { "C1", "C1", "C2" }, LineItems(Tree(tx.Company, "P2")));

                header.TreeCodeSBO = "C1";
                header[headers.TreeTypeSBOColumn] = "A";
                // Tree type "A" is rejected with its own message even though no lines are passed.
                Assert.Equal(L.UnsupportedTreeTypeOnlyProductionTreeBoMsSupportedFormat(header.TreeTypeSBO),
                    Assert.Throws<Exception>(() => myDal.ProductTreesCreateOrAppend(tx, ado, header, null)).Message);
                header.TreeCodeSBO = "P2";
                // A 22-character item code is rejected by the length check, whose message is
                // asserted below.
                lines[0].ItemCodeSBO = "C123456789012345678901";
                Assert.Equal(L.TooLongName20ForBoMItemCodeFormat(lines[0].ItemCodeSBO),
                    Assert.Throws<Exception>(() => myDal.ProductTreesCreateOrAppend(tx, ado, header, lines)).Message);
            }
        }

        [Fact]
        public void BillOfMaterialsLinesGetImagesAndIssueToBackflush()
        {
            using (var tx = new BxADONETTransaction(myDb.Params))
            {
                myDal.ProductTreesUpdateRowImages(tx, "C1", "c1.png");
                myDal.ProductTreesUpdateIssueToBackflushForLines(tx, "P2", new List<int> { 1, 2 });

                var lines = tx.QueryDataTable<ProductTrees_LinesDataTable>(null, "Father, ChildNum");
                Assert.Equal(new[] { "c1.png", "c1.png", "a.png", "a.png" }, lines.Select(l => l.RowImage));
                Assert.Equal("MMBB", string.Concat(lines.Select(l => l[lines.IssueMethodSBOColumn])));
                Assert.Equal(new[] { 0, 0, 2, 2 }, lines.Select(l => l.MilestoneType));
                // The transaction is marked rollback-only so these updates to the shared seed rows
                // are not kept.
                tx.SetTransactionRollBackOnly();
            }
        }

        /// <summary>
        /// OP10's values are joined from its item (name Milling, UoM h, PrchseItem 'Y' read as
        /// outsourcable), from its resource requirement (F1, mandatory 'Y', WC1) and from the
        /// feature and work-center names.
        /// </summary>
        [Fact]
        public void ManufacturingOperationIsFoundByItemCode()
        {
            using (var tx = new BxADONETTransaction(myDb.Params))
            {
                var op = myDal.ManufacturingOperationGetByItemCode(tx, "OP10", true);
                Assert.Equal(new object[] { "Milling", "h", true, "F1", "Precision", true, "WC1", "Mill 1" }, new object[] { op.DescriptionTrans, op.InventoryUoMTrans,
                    op.IsOutsourcableTrans, op.WorkCenterFeatureTrans, op.WorkCenterFeatureNameTrans, op.IsMandatoryWorkCenterTrans, op.PreferredWorkCenterTrans, op.PreferredWorkCenterNameTrans });
                // With the second argument false, a missing code returns null. With true, it
                // throws the no-operation-found message.
                Assert.Null(myDal.ManufacturingOperationGetByItemCode(tx, "OP99", false));
                Assert.Equal(L.NoManufacturingOperationFoundForCodeFormat("OP99"), Assert.Throws<Exception>(() => myDal.ManufacturingOperationGetByItemCode(tx, "OP99", true)).Message);
                // Because OP20 was seeded twice, the lookup throws even with the second argument
                // false.
                Assert.Equal(L.MoreThanOneManufacturingOperationFoundForCodeFormat("OP20"), Assert.Throws<Exception>(() => myDal.ManufacturingOperationGetByItemCode(tx, "OP20", false)).Message);
            }
        }

        [Fact]
        public void UserQueriesAndFormattedSearchesAreAddedAndUpdated()
        {
            // Formatted search IndexID 1 for form 150, item 5, is seeded so that the add call for
            // that same pair below has an existing row to land on.
            myDb.Execute("INSERT INTO CSHS (IndexID, FormID, ItemID) VALUES (1, '150', '5')");
            // Declared outside the using block so the category can be looked up after the
            // transactions are disposed.
            Company company;
            int category;
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                company = tx.Company;
                using (var fs = new SBODIBOFormattedSearches(company))
                {
                    fs.FormID = "150";
                    fs.ItemID = "5";
                    fs.Add();
                }
                myDal.QueryCategoriesAdd(tx, "BX-Test");
                // GetNewObjectKey returns the key of the most recently added object, so it is read
                // right after each add and before the next one.
                category = int.Parse(company.GetNewObjectKey());
                myDal.UserQueriesAdd(tx, "BX Q1", "SELECT 1", category);
                var key = int.Parse(company.GetNewObjectKey());
                myDal.UserQueriesUpdate(tx, "BX Q1", "SELECT 2", key, category);
                myDal.FormattedSearchesAdd(tx, ado, "150", "6", key, false, null, false, false, "-1");
                // Traced against the asserts below: the pair 150/6 becomes new index 2 with no
                // refresh and column "-1". The existing pair 150/5 keeps index 1 and gets the
                // query key, refresh, field F1, force refresh, by field, column 3 and the query
                // action. No index 3 is created.
                myDal.FormattedSearchesAdd(tx, ado, "150", "5", key, true, "F1", true, true, "3");

                using (var qc = new SBODIBOQueryCategories(company))
                    Assert.True(qc.GetByKey(category) && qc.Name == "BX-Test");
                using (var uq = new SBODIBOUserQueries(company))
                    Assert.True(uq.GetByKey(key, category) && uq.QueryDescription == "BX Q1" && uq.Query == "SELECT 2");
                using (var fs = new SBODIBOFormattedSearches(company))
                {
                    Assert.True(fs.GetByKey(1));
                    Assert.Equal(new object[] { "5", key, true, "F1", true, true, "3", SBODIVVBoFormattedSearchActionEnum.bofsaQuery },
                        new object[] { fs.ItemID, fs.QueryID, fs.Refresh, fs.FieldID, fs.ForceRefresh, fs.ByField, fs.ColumnID, fs.Action });
                    Assert.True(fs.GetByKey(2));
                    Assert.Equal(new object[] { "6", false, "-1" }, new object[] { fs.ItemID, fs.Refresh, fs.ColumnID });
                    Assert.False(fs.GetByKey(3));
                }
                // An unknown user query key is reported with the localized message that names the
                // key.
                Assert.Equal(L.CannotFindUserQueriesForKeyFormat(999), Assert.Throws<Exception>(() => myDal.UserQueriesUpdate(tx, "x", "SELECT 3", 999, category)).Message);
            }
            // After both transactions are disposed, the category added inside them can no longer
            // be found.
            Assert.False(new SBODIBOQueryCategories(company).GetByKey(category));
        }
    }
}
