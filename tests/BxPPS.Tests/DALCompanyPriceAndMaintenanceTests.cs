/*
 * Tests the DAL module against one company database shared by every test in the class. The nested
 * PricesDatabase fixture adds company, numbering, price-list, item, order-line and user-table rows
 * on top of the schema. Each test works through one BxADONETTransaction and checks the DAL's
 * results with raw queries through Fields. Tests that delete or change seeded rows mark their
 * transaction rollback-only, because the fixture's rows are shared. The last test also checks the
 * static InitNullDataRowsValues on a DataTable built in memory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using BxDALforADONET;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>UDF categories on forms, company settings, prices and price lists, and maintenance helpers, on a company database.</summary>
    public class DALCompanyPriceAndMaintenanceTests : IClassFixture<DALCompanyPriceAndMaintenanceTests.PricesDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALCompanyPriceAndMaintenanceTests(PricesDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        public class PricesDatabase : CompanyDatabase
        {
            public PricesDatabase()
            {
                // ONNM's AutoKey 7 is the first category number the UDF test expects. OPLN gets
                // list 2 before list 1, so the ordered price-list results show sorting. WOR1 has
                // BxIDs A and B twice each, C once and two NULLs.
                Execute("INSERT INTO OADM (ContInvnt, MainCurncy) VALUES ('N', 'EUR');"
                    + "INSERT INTO ONNM (ObjectCode, AutoKey) VALUES ('114', 7);"
                    + "INSERT INTO OPLN (ListNum, ListName) VALUES (2, 'Sales'), (1, 'Base');"
                    + "INSERT INTO OITM (ItemCode, LstEvlPric, LastPurPrc, LastPurCur) VALUES ('A1', 9, 10, 'USD');"
                    + "INSERT INTO ITM1 (ItemCode, PriceList, Price, Currency, Ovrwritten) VALUES ('A1', 1, 12.5, 'EUR', 'Y');"
                    + "INSERT INTO WOR1 (DocEntry, LineNum, U_BXPBxID) VALUES (1, 1, 'A'), (1, 2, 'A'), (1, 3, 'B'), (1, 4, 'B'), (1, 5, 'C'), (1, 6, NULL), (1, 7, NULL);"
                    + "INSERT INTO [@BXPWORKCENTER] (Code, Name, U_BXPIsUnlimited, U_BXPQuantity) VALUES ('WC1', 'Mill 1', 'Y', 2);"
                    + "INSERT INTO [@BXPREASONCODES] (Code, Name) VALUES ('R1', 'Scrap');");
            }
        }

        /// <summary>
        /// Reads the first row of sql and joins the named fields with single spaces, e.g. "8 3 -1
        /// Y". It gives null when the query returns no row.
        /// </summary>
        private static string Fields(BxADONETTransaction tx, string sql, params string[] names)
        {
            using (TxADONETRecordset rs = new TxADONETRecordset(tx, sql))
                return rs.EoF ? null : string.Join(" ", names.Select(rs.GetFieldString));
        }

        [Fact]
        public void UDFCategoriesAreCreatedAssignedToFormsAndDeleted()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Each call hands out the current AutoKey and raises it: 7, then 8, which leaves 9
                // in ONNM.
                int codeID = myDal.GetNextSBOUDFCategorySequenceNumber(tx);
                Assert.Equal(7, codeID);
                Assert.Equal(8, myDal.GetNextSBOUDFCategorySequenceNumber(tx));
                Assert.Equal("9", Fields(tx, "SELECT AutoKey FROM ONNM", "AutoKey"));

                myDal.UDFCategoryCreate(tx, codeID, "BXTEST", 150, 1);
                // The category's form is stored negated, so form 150 is kept as FormID -150.
                Assert.Equal("-150", Fields(tx, "SELECT FormID FROM CUDC WHERE CodeID = 7", "FormID"));
                Assert.True(myDal.UDFCategoryCodeIDExists(tx, 7));
                Assert.Equal(7, myDal.UDFCategoryGetCodeIDForNameIDAndFormID(tx, "BXTEST", 150));
                Assert.Equal(0, myDal.UDFCategoryGetCodeIDForNameIDAndFormID(tx, "BXTEST", 139));
                // Update moves the category for this name and form from code 7 to code 8.
                myDal.UDFCategoryUpdate(tx, 8, "BXTEST", 150, 1);
                Assert.False(myDal.UDFCategoryCodeIDExists(tx, 7));
                Assert.Equal(8, myDal.UDFCategoryGetCodeIDForNameIDAndFormID(tx, "BXTEST", 150));

                Assert.False(myDal.UDFCategoryIsAssignedToForm(tx, "150", "BXTEST", 8, 3, 1));
                myDal.UDFCategoryAssignToForm(tx, "150", "BXTEST", 8, 3, 1);
                // Width 0 and index 0 still find the assignment, but a different last argument (2)
                // does not.
                Assert.True(myDal.UDFCategoryIsAssignedToForm(tx, "150", "BXTEST", 0, 0, 1));
                Assert.False(myDal.UDFCategoryIsAssignedToForm(tx, "150", "BXTEST", 8, 3, 2));
                // The CPRF row holds the width 8 and index 3 passed in, with ColID -1 and
                // VisInForm Y.
                Assert.Equal("8 3 -1 Y", Fields(tx, "SELECT * FROM CPRF WHERE FormID = '-150'", "Width", "VisualIndx", "ColID", "VisInForm"));
                myDal.UDFCategoryAssignToFormUpdate(tx, "150", "BXTEST", 12, 4, 1);
                Assert.Equal("12 4", Fields(tx, "SELECT * FROM CPRF WHERE FormID = '-150'", "Width", "VisualIndx"));

                myDal.UDFCategoryCreate(tx, 20, "BXTA", 150, 1);
                myDal.UDFCategoryCreate(tx, 21, "BXTB", 139, 1);
                myDal.UDFCategoryCreate(tx, 22, "XBXT", 150, 1);
                // Deleting by name for form 139 leaves code 8, which belongs to form 150.
                // DeleteLike with "BXT" is expected to remove BXTA and BXTB but keep XBXT (22), so
                // it matches names beginning with BXT.
                myDal.UDFCategoryDelete(tx, "BXTEST", 139);
                Assert.True(myDal.UDFCategoryCodeIDExists(tx, 8));
                myDal.UDFCategoryDelete(tx, "BXTEST", 150);
                Assert.False(myDal.UDFCategoryCodeIDExists(tx, 8));
                myDal.UDFCategoryDeleteLike(tx, "BXT");
                Assert.False(myDal.UDFCategoryCodeIDExists(tx, 20) || myDal.UDFCategoryCodeIDExists(tx, 21));
                Assert.True(myDal.UDFCategoryCodeIDExists(tx, 22));
            }
        }

        [Fact]
        public void CompanyCurrencyAndPerpetualInventoryStateAreRead()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                Assert.Equal("EUR", myDal.GetLocalCurrencyFromCompanyDetails(tx));
                Assert.Equal("N", myDal.GetPerpentualInventoryState(tx));
                // Emptying OADM inside the transaction makes both readers give null instead of
                // failing. The transaction is then marked rollback-only, as the OADM row is
                // shared.
                new TxADONETRecordset(tx, "DELETE FROM OADM").Dispose();
                Assert.Null(myDal.GetLocalCurrencyFromCompanyDetails(tx));
                Assert.Null(myDal.GetPerpentualInventoryState(tx));
                tx.SetTransactionRollBackOnly();
            }
        }

        [Fact]
        public void PricesAreReadFromPriceListsAndLastPricesAndUpdated()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                decimal price;
                string currency;
                bool isManual;
                // The test expects list 1, the list that A1's ITM1 price row uses, even though
                // list 2 was inserted first.
                Assert.Equal(1, myDal.PriceListGetDefault(tx));
                Assert.True(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", 1, out price, out currency));
                Assert.Equal(12.5m, price);
                Assert.Equal("EUR", currency);
                // List -1 is expected to give OITM's last purchase price and currency (10 USD).
                Assert.True(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", -1, out price, out currency, out isManual));
                Assert.Equal(10m, price);
                Assert.Equal("USD", currency);
                // List -2 gives the last evaluated price 9. With a null currency argument it takes
                // the company currency EUR; a given currency such as CHF is returned as is.
                Assert.True(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", -2, out price, out currency, out isManual, null));
                Assert.Equal(9m, price);
                Assert.Equal("EUR", currency);
                Assert.True(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", -2, out price, out currency, out isManual, "CHF"));
                Assert.Equal("CHF", currency);
                // List 2 has no ITM1 row for A1, so the call returns false with price 0 and an
                // empty currency. An unknown item also returns false.
                Assert.False(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", 2, out price, out currency, out isManual));
                Assert.Equal(0m, price);
                Assert.Equal("", currency);
                Assert.False(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "NONE", -1, out price, out currency));

                // With true, an entry 0 with an empty name comes first. The lists follow in number
                // order, although list 2 was inserted before list 1.
                Assert.Equal(new[] { "0:", "1:Base", "2:Sales" }, myDal.PriceListsQueryAsValidValues(tx, true).Select(v => v.Key + ":" + v.Value));
                Assert.Equal(new[] { "1", "2" }, myDal.PriceListsQueryAsValidValues(tx, false).Select(v => v.Key));

                // The last argument is what comes back as isManual: false, and then true after the
                // second update.
                myDal.ItemUpdatePriceList(tx, "A1", 1, 15.25m, "USD", false);
                Assert.True(myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", 1, out price, out currency, out isManual));
                Assert.Equal(15.25m, price);
                Assert.Equal("USD", currency);
                Assert.False(isManual);
                myDal.ItemUpdatePriceList(tx, "A1", 1, 15.25m, "USD", true);
                myDal.ItemGetPriceAndCurrencyForPriceList(tx, "A1", 1, out price, out currency, out isManual);
                Assert.True(isManual);
                tx.SetTransactionRollBackOnly();
            }
        }

        [Fact]
        public void MaintenanceHelpersReadColumnsDuplicatesAndRows()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // The test expects every user-defined column of OWOR to start with U_ and to
                // include U_BXPBeginDate, but not U_BXPBxID. OPLN has none.
                var columns = myDal.GetUserDefinedColumnsForTable(tx, "OWOR");
                Assert.Contains("U_BXPBeginDate", columns);
                Assert.All(columns, c => Assert.StartsWith("U_", c));
                Assert.DoesNotContain("U_BXPBxID", columns);
                Assert.Empty(myDal.GetUserDefinedColumnsForTable(tx, "OPLN"));

                // WOR1 gives 2, for the duplicated A and B. The two NULL rows do not count as a
                // duplicate, or the result would be 3. The work-center table is expected to give
                // -1.
                Assert.Equal(2, myDal.ValidateBxIDColumn(tx, "WOR1"));
                Assert.Equal(-1, myDal.ValidateBxIDColumn(tx, "[@BXPWORKCENTER]"));

                // The row type chooses the user table. WC1's 'Y' flag and quantity 2 come back
                // typed, and unknown codes give null.
                BxPPSDataSet.WorkCenterRow wc = myDal.GetUserTableRow<BxPPSDataSet.WorkCenterRow>(tx, "WC1");
                Assert.Equal("Mill 1", wc.Name);
                Assert.True(wc.IsUnlimited);
                Assert.Equal(2m, wc.Quantity);
                Assert.Null(myDal.GetUserTableRow<BxPPSDataSet.WorkCenterRow>(tx, "WC9"));
                Assert.Equal("Scrap", myDal.GetUserTableRow<BxPPSDataSet.ReasonCodesRow>(tx, "R1").Name);
                Assert.Null(myDal.GetUserTableRow<BxPPSDataSet.ReasonCodesRow>(tx, "R9"));
                Assert.Null(myDal.GetUserTableRow<BxPPSDataSet.ShiftPlanDayRow>(tx, "S9"));
            }
            // This check runs after the transaction has been disposed; it needs no database.
            Assert.True(Directory.Exists(myDal.GetTempDirectory()));

            DataTable dt = new DataTable("T");
            // Seven unnamed columns, one for each type the helper handles, with int twice. The
            // last int column gets default 5 and is then set to DBNull explicitly.
            foreach (Type type in new[] { typeof(string), typeof(int), typeof(short), typeof(decimal), typeof(double), typeof(DateTime), typeof(int) })
                dt.Columns.Add(null, type);
            dt.Columns[6].DefaultValue = 5;
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0][6] = DBNull.Value;
            // Each DBNull is replaced by its type's empty value: an empty string, zeros and
            // NULL_Date. The last column gets its default 5 instead.
            BxPPSDALModule.InitNullDataRowsValues(dt);
            Assert.Equal(new object[] { "", 0, (short)0, 0m, 0d, BxCoreUtility.NULL_Date, 5 }, dt.Rows[0].ItemArray);
            // A bool column has no empty value, so the call throws Exception carrying the
            // localized unknown-type message for that type, column and table.
            dt.Columns.Add("Flag", typeof(bool));
            Assert.Equal(L.UnknownDataTypeForColumnInFormat(typeof(bool), "Flag", "T"),
                Assert.Throws<Exception>(() => BxPPSDALModule.InitNullDataRowsValues(dt)).Message);
        }
    }
}
