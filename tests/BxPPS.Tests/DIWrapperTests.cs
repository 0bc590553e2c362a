using System;
using System.Data;
using System.IO;
using System.Xml;
using BxLibCore;
using BxPPSDALModules;
using SAPbobsCOM;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>The SBODIBO* wrappers on the DI API stand-in.</summary>
    public class DIWrapperTests
    {
        private readonly Company myCompany = new Company();

        [Theory]
        [InlineData(typeof(SBODIBOInventoryGenExit))]
        [InlineData(typeof(SBODIBOInventoryGenEntry))]
        [InlineData(typeof(SBODIBOPurchaseDeliveryNotes))]
        [InlineData(typeof(SBODIBOPurchaseOrders))]
        [InlineData(typeof(SBODIBOPurchaseQuotation))]
        public void DocumentIsPostedWithLinesBatchesSerialsAndBinsAndFoundByKey(Type documentType)
        {
            DateTime date = new DateTime(2026, 12, 1);
            using (SBODIBODocuments doc = (SBODIBODocuments)Activator.CreateInstance(documentType, myCompany))
            {
                doc.DocDate = date;
                doc.CardCode = "V100";
                doc.Comments = "PDC booking 7";
                doc.Series = 3;
                doc.Document_SetUserFieldValue("U_BXPBxID", "B-1");

                doc.Document_Lines_ItemCode = "BATCHED";
                doc.Document_Lines_Quantity = 5;
                doc.Document_Lines_WarehouseCode = "01";
                doc.Document_Lines_BaseType = SBODIBODocuments.Document_Lines_BaseTypeEnum.oProductionOrders;
                doc.Document_Lines_TransactionType = SBODIVVBoTransactionTypeEnum.botrntReject;
                doc.Document_Lines_SetUserFieldValue("BXPPDCBookingID", 42);
                doc.Document_Lines_BatchNumbers_BatchNumber = "LOT-A";
                doc.Document_Lines_BatchNumbers_Quantity = 2m;
                doc.Document_Lines_BinLocations_BinAbsEntry = 11;
                doc.Document_Lines_BinLocations_Quantity = 2m;
                doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine = doc.DocLineBatchIndex;
                doc.Document_Lines_BatchNumbers_Add();
                doc.Document_Lines_BatchNumbers_BatchNumber = "LOT-B";
                doc.Document_Lines_BatchNumbers_Quantity = 3m;
                doc.Document_Lines_BinLocations_Add();
                doc.Document_Lines_BinLocations_BinAbsEntry = 12;
                doc.Document_Lines_BinLocations_Quantity = 3m;
                doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine = doc.DocLineBatchIndex;

                doc.Document_Lines_Add();
                Assert.Equal(0, doc.DocLineBatchIndex);
                doc.Document_Lines_ItemCode = "SERIAL";
                doc.Document_Lines_Quantity = 2;
                doc.Document_Lines_SerialNumbers_SystemSerialNumber = 501;
                doc.Document_Lines_SerialNumbers_InternalSerialNumber = "SN-1";
                doc.Document_Lines_SerialNumbers_Add();
                doc.Document_Lines_SerialNumbers_SystemSerialNumber = 502;
                doc.Document_Lines_SerialNumbers_InternalSerialNumber = "SN-2";

                Assert.Null(doc.Add(false));
            }

            int docEntry = int.Parse(myCompany.GetNewObjectKey());
            using (SBODIBODocuments doc = (SBODIBODocuments)Activator.CreateInstance(documentType, myCompany))
            {
                Assert.True(doc.GetByKey(docEntry));
                Assert.Equal(date, doc.DocDate);
                Assert.Equal("V100", doc.CardCode);
                Assert.Equal("PDC booking 7", doc.Comments);
                Assert.Equal(3, doc.Series);
                Assert.Equal("B-1", doc.Document_GetUserFieldValue("BXPBxID"));
                Assert.Equal(2, doc.Document_Lines_Count);

                Assert.Equal("BATCHED", doc.Document_Lines_ItemCode);
                Assert.Equal(SBODIBODocuments.Document_Lines_BaseTypeEnum.oProductionOrders, doc.Document_Lines_BaseType);
                Assert.Equal(SBODIVVBoTransactionTypeEnum.botrntReject, doc.Document_Lines_TransactionType);
                Assert.Equal(42, doc.Document_Lines_GetUserFieldValue("U_BXPPDCBookingID"));
                Assert.Equal(2, doc.Document_Lines_BatchNumbers_Count);
                doc.Document_Lines_BatchNumbers_SetCurrentLine(1);
                Assert.Equal("LOT-B", doc.Document_Lines_BatchNumbers_BatchNumber);
                Assert.Equal(3m, doc.Document_Lines_BatchNumbers_Quantity);
                doc.Document_Lines_BinLocations_SetCurrentLine(1);
                Assert.Equal(12, doc.Document_Lines_BinLocations_BinAbsEntry);
                Assert.Equal(1, doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine);

                doc.Document_Lines_SetCurrentLine(1);
                Assert.Equal("SERIAL", doc.Document_Lines_ItemCode);
                Assert.Equal(2.0, doc.Document_Lines_Quantity);
                Assert.Equal(2, doc.Document_Lines_SerialNumbers_Count);
                doc.Document_Lines_SerialNumbers_SetCurrentLine(1);
                Assert.Equal("SN-2", doc.Document_Lines_SerialNumbers_InternalSerialNumber);
                Assert.Equal(502, doc.Document_Lines_SerialNumbers_SystemSerialNumber);
            }
        }

        [Fact]
        public void DocumentThatTheDIAPIRefusesGivesItsErrorOrThrows()
        {
            using (SBODIBOInventoryGenExit doc = new SBODIBOInventoryGenExit(myCompany))
            {
                doc.Document_Lines_Quantity = 1;

                string error = doc.Add(false);

                Assert.StartsWith("Can not add SBODIBOInventoryGenExit document -1: ", error);
                Assert.EndsWith(myCompany.GetLastErrorDescription(), error);
                Assert.NotEqual("", myCompany.GetLastErrorDescription());
                SBODIBOException thrown = Assert.Throws<SBODIBOException>(() => doc.Add(true));
                Assert.Equal(error, thrown.Message);
            }
        }

        [Fact]
        public void StockTransferAndJournalEntryArePosted()
        {
            using (SBODIBOStockTransfer st = new SBODIBOStockTransfer(myCompany))
            {
                st.FromWarehouse = "01";
                st.StockTransfer_SetUserFieldValue("U_BXPPuONum", 77);
                st.StockTransfer_Lines_ItemCode = "A";
                st.StockTransfer_Lines_Quantity = 4;
                st.StockTransfer_Lines_WarehouseCode = "02";
                st.StockTransfer_Lines_BatchNumbers_BatchNumber = "LOT-A";
                st.StockTransfer_Lines_BatchNumbers_Quantity = 4m;
                st.StockTransfer_Lines_Add();
                st.StockTransfer_Lines_ItemCode = "B";
                st.StockTransfer_Lines_Quantity = 1;
                st.StockTransfer_Lines_WarehouseCode = "03";
                st.StockTransfer_Lines_BatchNumbers_BatchNumber = "LOT-B";
                st.StockTransfer_Lines_BatchNumbers_Quantity = 1m;

                Assert.Null(st.Add(false));
            }
            using (SBODIBOStockTransfer st = new SBODIBOStockTransfer(myCompany))
            {
                Assert.True(st.GetByKey(int.Parse(myCompany.GetNewObjectKey())));
                Assert.Equal("01", st.FromWarehouse);
                Assert.Equal(2, st.StockTransfer_Lines_Count);
                st.StockTransfer_Lines_SetCurrentLine(1);
                Assert.Equal("03", st.StockTransfer_Lines_WarehouseCode);
                Assert.Equal("LOT-B", st.StockTransfer_Lines_BatchNumbers_BatchNumber);
                Assert.Equal(1m, st.StockTransfer_Lines_BatchNumbers_Quantity);
            }

            using (SBODIJournalEntryDocument je = new SBODIJournalEntryDocument(myCompany))
            {
                je.Memo = "WIP";
                je.Reference = "PO 5";
                je.Document_Lines_AccountCode = "_SYS00000000010";
                je.Document_Lines_Debit = 12.5;
                je.Document_Lines_Add();
                je.Document_Lines_AccountCode = "_SYS00000000020";
                je.Document_Lines_Credit = 12.5;

                Assert.Null(je.Add(true));
            }
            using (SBODIJournalEntryDocument je = new SBODIJournalEntryDocument(myCompany))
            {
                Assert.True(je.GetByKey(int.Parse(myCompany.GetNewObjectKey())));
                Assert.Equal("WIP", je.Memo);
                Assert.Equal("PO 5", je.Reference);
                Assert.False(je.GetByKey(999));
            }
        }

        [Fact]
        public void ItemIsCreatedReadUpdatedAndDuplicatedThroughXML()
        {
            using (SBODIBOItems item = new SBODIBOItems(myCompany))
            {
                item.ItemCode = "OP10";
                item.ItemName = "Milling";
                item.InventoryItem = false;
                item.PurchaseItem = true;
                item.CostAccountingMethod = SBODIVVBoInventorySystem.bis_Standard;
                item.ItemsGroupCode = 100;
                item.SetUserFieldValue("U_BXPItemRole", 2);
                item.Add();
                Assert.Throws<SBODIBOException>(() => item.Add());
            }

            string xml = Path.GetTempFileName();
            try
            {
                using (SBODIBOItems item = new SBODIBOItems(myCompany))
                {
                    Assert.True(item.GetByKey("OP10"));
                    Assert.Equal("Milling", item.ItemName);
                    Assert.False(item.InventoryItem);
                    Assert.True(item.PurchaseItem);
                    Assert.Equal(SBODIVVBoInventorySystem.bis_Standard, item.CostAccountingMethod);
                    item.ItemName = "Milling 2";
                    item.Update();
                    item.SaveXML(ref xml);
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                doc.DocumentElement.ChildNodes[0]["Items"]["row"]["ItemCode"].InnerText = "OP20";
                doc.Save(xml);

                using (SBODIBOItems copy = new SBODIBOItems(myCompany, xml))
                {
                    copy.ItemsGroupCode = 200;
                    copy.Add();
                }
                using (SBODIBOItems item = new SBODIBOItems(myCompany))
                {
                    Assert.True(item.GetByKey("OP20"));
                    Assert.Equal("Milling 2", item.ItemName);
                    Assert.True(item.PurchaseItem);
                    Assert.Equal(SBODIVVBoInventorySystem.bis_Standard, item.CostAccountingMethod);
                    Assert.Equal(200, item.ItemsGroupCode);
                    Assert.Equal("2", item.GetUserFieldValue("BXPItemRole").ToString());
                    Assert.True(item.GetByKey("OP10"));
                    Assert.Equal(100, item.ItemsGroupCode);
                    Assert.False(item.GetByKey("OP30"));
                }
                using (SBODIBOItems missing = new SBODIBOItems(myCompany))
                {
                    missing.ItemCode = "OP30";
                    Assert.Throws<SBODIBOException>(() => missing.Update());
                }
            }
            finally
            {
                File.Delete(xml);
            }
        }

        [Fact]
        public void BillOfMaterialsIsCreatedUpdatedAndDuplicatedThroughXML()
        {
            DataTable lines = new DataTable();
            lines.Columns.Add("Code", typeof(string));
            lines.Columns.Add("U_BXPBxID", typeof(string));
            lines.Columns.Add("U_BXPOperation", typeof(string));
            DataRow line = lines.Rows.Add("C1", "10", null);
            BxDebugValueTrace trace = new BxDebugValueTrace();

            using (SBODIBOProductTrees bom = new SBODIBOProductTrees(myCompany))
            {
                bom.TreeCode = "P1";
                bom.TreeType = SBODIVVBoItemTreeTypes.iProductionTree;
                bom.Quantity = 1;
                bom.ProductTree_Lines_ItemCode = "C1";
                bom.ProductTree_Lines_Quantity = 2;
                bom.ProductTree_Lines_IssueMethod = SBODIVVBoIssueMethod.im_Manual;
                bom.ProductTree_Lines_SetUserFieldValue("U_BXPBxID", "10");
                bom.SetFieldValuesFromDataTableRow(lines, line, trace, true);
                bom.Add();
            }
            Assert.Equal("U_BXPBxID=10", trace.ToString());

            string xml = Path.GetTempFileName();
            try
            {
                using (SBODIBOProductTrees bom = new SBODIBOProductTrees(myCompany))
                {
                    Assert.True(bom.GetByKey("P1"));
                    Assert.Equal("10", bom.ProductTree_GetUserFieldValue("BXPBxID"));
                    bom.ProductTree_Lines_Add();
                    bom.ProductTree_Lines_ItemCode = "C2";
                    bom.ProductTree_Lines_Quantity = 3;
                    bom.ProductTree_Lines_SetUserFieldValue("U_BXPBxID", "11");
                    bom.Update();
                    bom.SaveXML(ref xml);
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                XmlNode bo = doc.DocumentElement.ChildNodes[0];
                bo["ProductTrees"]["row"]["TreeCode"].InnerText = "P2";
                foreach (XmlNode row in bo["ProductTrees_Lines"].ChildNodes) row["U_BXPBxID"].InnerText += "0";
                doc.Save(xml);

                using (SBODIBOProductTrees copy = new SBODIBOProductTrees(myCompany, xml))
                {
                    copy.Add();
                }
                using (SBODIBOProductTrees bom = new SBODIBOProductTrees(myCompany))
                {
                    Assert.True(bom.GetByKey("P2"));
                    Assert.Equal(SBODIVVBoItemTreeTypes.iProductionTree, bom.TreeType);
                    Assert.Equal("C1", bom.ProductTree_Lines_ItemCode);
                    Assert.Equal(SBODIVVBoIssueMethod.im_Manual, bom.ProductTree_Lines_IssueMethod);
                    Assert.Equal("100", bom.ProductTree_Lines_GetUserFieldValue("BXPBxID"));
                    bom.ProductTree_Lines_Add();
                    bom.ProductTree_Lines_Quantity = 1;
                    Assert.Throws<SBODIBOException>(() => bom.Update());
                }
            }
            finally
            {
                File.Delete(xml);
            }
        }

        [Fact]
        public void QueryCategoryUserQueryAndFormattedSearchAreAddedReadAndUpdated()
        {
            int category, query, search;
            using (SBODIBOQueryCategories qc = new SBODIBOQueryCategories(myCompany))
            {
                qc.Name = "BX PPS";
                qc.Add();
                category = int.Parse(myCompany.GetNewObjectKey());
            }
            using (SBODIBOUserQueries uq = new SBODIBOUserQueries(myCompany))
            {
                uq.QueryCategory = category;
                uq.QueryDescription = "Operations";
                uq.Query = "SELECT 1";
                uq.Add();
                query = int.Parse(myCompany.GetNewObjectKey());
            }
            using (SBODIBOFormattedSearches fs = new SBODIBOFormattedSearches(myCompany))
            {
                fs.Action = SBODIVVBoFormattedSearchActionEnum.bofsaQuery;
                fs.FormID = "BXP1";
                fs.ItemID = "3";
                fs.QueryID = query;
                fs.Refresh = true;
                fs.Add();
                search = int.Parse(myCompany.GetNewObjectKey());
            }

            using (SBODIBOQueryCategories qc = new SBODIBOQueryCategories(myCompany))
            {
                Assert.True(qc.GetByKey(category));
                Assert.Equal("BX PPS", qc.Name);
                qc.Name = "BX PPS 2";
                qc.Update();
                Assert.True(qc.GetByKey(category));
                Assert.Equal("BX PPS 2", qc.Name);
            }
            using (SBODIBOUserQueries uq = new SBODIBOUserQueries(myCompany))
            {
                Assert.False(uq.GetByKey(query, category + 1));
                Assert.True(uq.GetByKey(query, category));
                Assert.Equal("Operations", uq.QueryDescription);
                uq.Query = "SELECT 2";
                uq.Update();
                Assert.True(uq.GetByKey(query, category));
                Assert.Equal("SELECT 2", uq.Query);
            }
            using (SBODIBOFormattedSearches fs = new SBODIBOFormattedSearches(myCompany))
            {
                Assert.True(fs.GetByKey(search));
                Assert.Equal(SBODIVVBoFormattedSearchActionEnum.bofsaQuery, fs.Action);
                Assert.True(fs.Refresh);
                Assert.Equal(query, fs.QueryID);
                fs.ForceRefresh = true;
                fs.Update();
                Assert.True(fs.GetByKey(search));
                Assert.True(fs.ForceRefresh);
            }
            using (SBODIBOUserQueries uq = new SBODIBOUserQueries(myCompany))
            {
                uq.QueryCategory = category;
                Assert.Throws<SBODIBOException>(() => uq.Add());
            }
        }
    }
}
