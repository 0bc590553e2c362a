/*
 * Posts journal entries, stock transfers, goods issues and receipts through the DAL on a
 * business-object transaction, then reads each document back with GetByKey to compare header,
 * line, batch, serial and bin fields. Request data is built as typed table rows through the Add
 * helper, and the returned rows are later changed in place to re-post with a zero quantity or a
 * missing item code. ThrowsForQuantity checks that such a rejection leaves the last new-object key
 * unchanged. DocumentsDatabase provides the production order, BoM price, serial numbers and goods
 * receipt that the lookups resolve against.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using SAPbobsCOM;
using Xunit;
using static BxPPSDataSets.BxPPSDataSet;

namespace BxPPS.Tests
{
    /// <summary>The inventory documents that the DAL posts through the DI API stand-in.</summary>
    public class DALInventoryDocumentTests : IClassFixture<DALInventoryDocumentTests.DocumentsDatabase>
    {
        /// <summary>
        /// The single document date used throughout; other dates are offsets from it so assertions
        /// can compare exact values.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 1);
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALInventoryDocumentTests(DocumentsDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        /// <summary>Order 100 of P1, P1's BoM price, serials of S1 and S2, a GRPO.</summary>
        public class DocumentsDatabase : CompanyDatabase
        {
            public DocumentsDatabase()
            {
                // ContInvnt 'N' lets receipts take their unit price from the BoM's price list
                // (list 2, price 12.5). The order's OcrCode DR1 later appears as the costing code,
                // and SN-1 exists for both S1 and S2 with different system serials.
                Execute("INSERT INTO OADM (ContInvnt) VALUES ('N');"
                    + "INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, OcrCode) VALUES (100, 5000, 'P1', 'R', 'DR1');"
                    + "INSERT INTO OITT (Code, PriceList) VALUES ('P1', 2);"
                    + "INSERT INTO ITM1 (ItemCode, PriceList, Price) VALUES ('P1', 2, 12.5);"
                    + "INSERT INTO OSRI (IntrSerial, ItemCode, SysSerial) VALUES ('SN-1', 'S1', 501), ('SN-2', 'S1', 502), ('SN-1', 'S2', 601);"
                    + "INSERT INTO OPDN (DocEntry, U_BXPBxID) VALUES (7, 'GR-7');");
            }
        }

        /// <summary>
        /// Creates the row from the table so it gets the typed schema, lets the caller fill it,
        /// appends it and returns it so a test can change it later.
        /// </summary>
        private static TRow Add<TRow>(BxTypedDataTable<TRow> table, Action<TRow> set) where TRow : DataRow
        {
            TRow row = (TRow)table.NewRow();
            set(row);
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Keys arrive as strings or ints, so the key is converted to int first; the assert fails
        /// the test if no document has that key.
        /// </summary>
        private static Documents Read(BxSBODITransaction tx, BoObjectTypes type, object key)
        {
            var doc = (Documents)tx.Company.GetBusinessObject(type);
            Assert.True(doc.GetByKey(Convert.ToInt32(key)));
            return doc;
        }

        private static object U(UserFields fields, string name)
        {
            // Returns the raw value of a user field, which stays null when the DAL never set it.
            return fields.Fields.Item(name).Value;
        }

        private static void ThrowsForQuantity(BxSBODITransaction tx, Action post)
        {
            // The last new-object key is captured before the post. If it is still the same
            // afterwards, the rejected post created no document.
            string key = tx.Company.GetNewObjectKey();
            Assert.Equal(L.QuantityMustBeGreaterThanZero, Assert.Throws<Exception>(post).Message);
            Assert.Equal(key, tx.Company.GetNewObjectKey());
        }

        [Fact]
        public void JournalEntryIsPostedWithItsLinesAndAnUnbalancedOneIsRefused()
        {
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                var lines = new JournalEntryLinesDataTable();
                // The debit line also sets an offset account, row details and both references, all
                // of which should come back on the first journal line.
                Add(lines, r => { r.AccountCodeSBO = "_SYS10"; r.DebitAmountSBO = 12.5m; r.OffsetAccountSBO = "_SYS20"; r.RowDetailsSBO = "WIP"; r.Reference1SBO = "R1"; r.Reference2SBO = "R2"; });
                var credit = Add(lines, r => { r.AccountCodeSBO = "_SYS20"; r.CreditAmountSBO = 12.5m; });

                string err;
                // The three dates are passed as reference, due and tax date, matching the order
                // checked below. The final true asks for an exception on failure.
                string key = myDal.JournalEntryCreate(tx, lines, Day, Day.AddDays(30), Day.AddDays(-1), "PO 5", "B-7", "Receipt", true, out err);

                Assert.Null(err);
                var je = (JournalEntries)tx.Company.GetBusinessObject(BoObjectTypes.oJournalEntries);
                Assert.True(je.GetByKey(int.Parse(key)));
                var jl = je.Lines;
                Assert.Equal(new object[] { "PO 5", "B-7", "Receipt", Day, Day.AddDays(30), Day.AddDays(-1), 2 },
                    new object[] { je.Reference, je.Reference2, je.Memo, je.ReferenceDate, je.DueDate, je.TaxDate, jl.Count });
                // Amounts read back as doubles, and the unset side of each line reads as 0.
                Assert.Equal(new object[] { "_SYS10", 12.5, 0.0, "_SYS20", "WIP", "R1", "R2" },
                    new object[] { jl.AccountCode, jl.Debit, jl.Credit, jl.ContraAccount, jl.LineMemo, jl.Reference1, jl.Reference2 });
                jl.SetCurrentLine(1);
                // The credit line had no offset account, so its contra account is empty.
                Assert.Equal(new object[] { "_SYS20", 0.0, 12.5, "" }, new object[] { jl.AccountCode, jl.Debit, jl.Credit, jl.ContraAccount });

                // Changing the returned row makes the entry 12.5 against 10.
                credit.CreditAmountSBO = 10m;
                // With the flag false the DAL returns null and puts the message in err. With it
                // true it throws SBODIBOException carrying the same message.
                Assert.Null(myDal.JournalEntryCreate(tx, lines, Day, Day, Day, null, null, null, false, out err));
                Assert.EndsWith("Unbalanced transaction", err);
                Assert.Equal(err, Assert.Throws<SBODIBOException>(() => myDal.JournalEntryCreate(tx, lines, Day, Day, Day, null, null, null, true, out _)).Message);

                var cents = new JournalEntryLinesDataTable();
                // The decimals 0.10 and 0.20 sum exactly to 0.30, so the entry balances against
                // the 0.30 credit and posts.
                foreach (decimal debit in new[] { 0.10m, 0.20m }) Add(cents, r => { r.AccountCodeSBO = "_SYS10"; r.DebitAmountSBO = debit; });
                Add(cents, r => { r.AccountCodeSBO = "_SYS20"; r.CreditAmountSBO = 0.30m; });
                Assert.NotNull(myDal.JournalEntryCreate(tx, cents, Day, Day, Day, null, null, null, false, out err));
                Assert.Null(err);
            }
        }

        [Fact]
        public void StockTransferIsPostedWithBatchesPmxAndOutsourcingFields()
        {
            // The stock transfer needs both an ADO.NET and a business-object transaction.
            using (var ado = new BxADONETTransaction(myDb.Params))
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                var lines = Me.NewStockTransferLineRequestDataTable();
                Add(lines, r => { r.Code = "1"; r.ItemCodeTrans = "M1"; r.QuantityTrans = 5m; r.ToWarehouseTrans = "02"; r.DistributionRuleTrans = "DR1"; r.PmxStorageLocationCodeTrans = "LOC0"; });
                var pmx = Add(lines, r => { r.Code = "2"; r.ItemCodeTrans = "A1"; r.QuantityTrans = 2m; r.ToWarehouseTrans = "03"; r.IsPmxTransactionTrans = true;
                    r.PmxStorageLocationCodeTrans = "LOC1"; r.PmxQuantityTrans = 2m; r.PmxBestBeforeDateTrans = Day; r.PmxLUIDTrans = 9; });
                var batches = Me.NewIssueReceiptLineSerialBatchRequestDataTable();
                // Both batches link to request line "1" by its Code, and their quantities of 2 and
                // 3 add up to that line's 5.
                foreach (string lot in new[] { "LOT-A", "LOT-B" })
                    Add(batches, r => { r.StockTransferLineReqCodeTrans = "1"; r.SerialBatchNoTrans = lot; r.QuantityTrans = lot == "LOT-A" ? 2m : 3m; });

                string err;
                // "01" is the source warehouse, "V100" the card code and 77 goes to the
                // outsourcing purchase-order user field.
                int docEntry = myDal.StockTransfer(ado, tx, lines, batches, "01", "V100", 77, Day, "R2", "Move", "Memo", true, out err, VVPDCTransactionTypeEnum.None);

                Assert.Null(err);
                var st = (StockTransfer)tx.Company.GetBusinessObject(BoObjectTypes.oStockTransfer);
                Assert.True(st.GetByKey(docEntry));
                var sl = st.Lines;
                Assert.Equal(new object[] { "01", "V100", "Move", 77, 0, 2 }, new object[] { st.FromWarehouse, st.CardCode, st.Comments,
                    U(st.UserFields, "U_BXPOutsourcingPuODocNumber"), U(st.UserFields, "U_BXPPDCTransactionType"), sl.Count });
                Assert.Equal(new object[] { "M1", 5.0, "02", "DR1", 2, null }, new object[] { sl.ItemCode, sl.Quantity, sl.WarehouseCode,
                    sl.DistributionRule, sl.BatchNumbers.Count, U(sl.UserFields, "U_PMX_LOCO") });
                sl.BatchNumbers.SetCurrentLine(1);
                // Each batch gets the document date as its manufacturing date.
                Assert.Equal(new object[] { "LOT-B", 3.0, Day }, new object[] { sl.BatchNumbers.BatchNumber, sl.BatchNumbers.Quantity, sl.BatchNumbers.ManufacturingDate });
                sl.SetCurrentLine(1);
                // The PMX line gets location, quantity, best-before date and LUID in user fields,
                // while U_PMX_QYSC is never set.
                Assert.Equal(new object[] { "A1", "03", "LOC1", 2m, Day, 9, null }, new object[] { sl.ItemCode, sl.WarehouseCode, U(sl.UserFields, "U_PMX_LOCO"),
                    U(sl.UserFields, "U_PMX_QUAN"), U(sl.UserFields, "U_PMX_BBDT"), U(sl.UserFields, "U_PMX_LUID"), U(sl.UserFields, "U_PMX_QYSC") });

                lines.Rows.RemoveAt(0);
                // This overload takes no batch table and no PDC type. NULL_Int for the
                // purchase-order number leaves that user field null, and the next document key is
                // one higher.
                Assert.Equal(docEntry + 1, myDal.StockTransfer(ado, tx, lines, "01", null, BxCoreUtility.NULL_Int, Day, null, null, null, true, out err));
                Assert.True(st.GetByKey(docEntry + 1));
                Assert.Equal(new object[] { "", null, 0, "" }, new object[] { st.CardCode, U(st.UserFields, "U_BXPOutsourcingPuODocNumber"),
                    U(st.UserFields, "U_BXPPDCTransactionType"), st.Lines.BatchNumbers.BatchNumber });

                pmx.QuantityTrans = 0m;
                // A zero quantity is refused with the localized message and no document is
                // created.
                ThrowsForQuantity(tx, () => myDal.StockTransfer(ado, tx, lines, "01", null, 0, Day, null, null, null, true, out _));
                pmx.QuantityTrans = 1m;
                pmx.ItemCodeTrans = null;
                // With the throw flag false, a missing item code returns NULL_Int and the reason
                // comes back in err.
                Assert.Equal(BxCoreUtility.NULL_Int, myDal.StockTransfer(ado, tx, lines, "01", null, 0, Day, null, null, null, false, out err));
                Assert.Contains("Item code is missing", err);
            }
        }

        [Fact]
        public void GoodsIssueResolvesSerialsToSystemSerialsAndAllocatesBins()
        {
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                var lines = Me.NewGoodsIssueLineRequestDataTable();
                Add(lines, r => { r.Code = "1"; r.ItemCodeTrans = "S1"; r.QuantityTrans = 2m; r.WarehouseTrans = "02"; });
                Add(lines, r => { r.Code = "2"; r.ItemCodeTrans = "M1"; r.QuantityTrans = 5m; });
                var plain = Add(lines, r => { r.Code = "3"; r.ItemCodeTrans = "A1"; r.QuantityTrans = 1m; r.UnitPriceTrans = 4.5m; r.AccountCodeTrans = "_SYS30"; r.WarehouseTrans = "03"; });
                var serialsBatches = Me.NewIssueReceiptLineSerialBatchRequestDataTable();
                // Serial rows carry warehouse 01, and the posted line shows 01 instead of the
                // request's 02.
                Add(serialsBatches, r => { r.GoodsIssueLineReqCodeTrans = "1"; r.SerialBatchNoTrans = "SN-1"; r.IsSerialNumberTrans = true; r.ItemCodeTrans = "S1"; r.WarehouseCodeTrans = "01"; r.BinLocationTrans = 11; });
                Add(serialsBatches, r => { r.GoodsIssueLineReqCodeTrans = "1"; r.SerialBatchNoTrans = "SN-2"; r.IsSerialNumberTrans = true; r.ItemCodeTrans = "S1"; r.WarehouseCodeTrans = "01"; r.BinLocationTrans = 12; });
                foreach (int bin in new[] { 11, 12 })
                    Add(serialsBatches, r => { r.GoodsIssueLineReqCodeTrans = "2"; r.SerialBatchNoTrans = "LOT-A"; r.ItemCodeTrans = "M1"; r.WarehouseCodeTrans = "01"; r.BinLocationTrans = bin; r.QuantityTrans = bin - 9; });

                var bins = Me.NewIssueReceiptLineBinLocationRequestDataTable();
                Add(bins, r => { r.GoodsIssueLineReqCodeTrans = "3"; r.WarehouseCodeTrans = "03"; r.BinLocationTrans = 13; r.QuantityTrans = 1m; });

                string err;
                // The trailing arguments are the serial manufacture date (two days earlier) and
                // series 5.
                string key = myDal.GoodsIssue(tx, lines, serialsBatches, bins, Day, "R2", "Scrap", "Memo", true, out err, Day.AddDays(-2), 5);

                Assert.Null(err);
                var doc = Read(tx, BoObjectTypes.oInventoryGenExit, key);
                var l = doc.Lines;
                Assert.Equal(new object[] { 5, Day, "R2", "Scrap", "Memo", 3 }, new object[] { doc.Series, doc.DocDate, doc.Reference2, doc.Comments, doc.JournalMemo, l.Count });
                // SN-1 of S1 resolves to system serial 501, not S2's 601. Each serial gets its own
                // bin allocation of 1, and SerialAndBatchNumbersBaseLine points at that serial's
                // index (0, then 1).
                Assert.Equal(new object[] { "S1", -1, 2.0, 2.0, "01", 2, 501, Day.AddDays(-2), 2, 11, 1.0, 0 }, new object[] { l.ItemCode, l.BaseType, l.Quantity, l.InventoryQuantity,
                    l.WarehouseCode, l.SerialNumbers.Count, l.SerialNumbers.SystemSerialNumber, l.SerialNumbers.ManufactureDate, l.BinAllocations.Count,
                    l.BinAllocations.BinAbsEntry, l.BinAllocations.Quantity, l.BinAllocations.SerialAndBatchNumbersBaseLine });
                l.SerialNumbers.SetCurrentLine(1);
                l.BinAllocations.SetCurrentLine(1);
                Assert.Equal(new object[] { 502, 12, 1 }, new object[] { l.SerialNumbers.SystemSerialNumber, l.BinAllocations.BinAbsEntry, l.BinAllocations.SerialAndBatchNumbersBaseLine });
                l.SetCurrentLine(1);
                l.BinAllocations.SetCurrentLine(1);
                // The two LOT-A rows merge into one batch entry of 5. Both bin allocations (2 and
                // 3) refer to that batch at index 0.
                Assert.Equal(new object[] { 1, "LOT-A", 5.0, "01", 2, 12, 3.0, 0 }, new object[] { l.BatchNumbers.Count, l.BatchNumbers.BatchNumber, l.BatchNumbers.Quantity,
                    l.WarehouseCode, l.BinAllocations.Count, l.BinAllocations.BinAbsEntry, l.BinAllocations.Quantity, l.BinAllocations.SerialAndBatchNumbersBaseLine });
                l.SetCurrentLine(2);
                Assert.Equal(new object[] { "A1", 4.5, "_SYS30", "03", 1, 13, 1.0 }, new object[] { l.ItemCode, l.UnitPrice, l.AccountCode, l.WarehouseCode,
                    l.BinAllocations.Count, l.BinAllocations.BinAbsEntry, l.BinAllocations.Quantity });

                lines.Rows.RemoveAt(0);
                // Null serial and bin tables are accepted, and series 0 leaves the document series
                // at 0.
                key = myDal.GoodsIssue(tx, lines, null, null, Day, null, null, null, true, out err, 0);
                doc = Read(tx, BoObjectTypes.oInventoryGenExit, key);
                Assert.Equal(new object[] { 0, "", 2, "" }, new object[] { doc.Series, doc.Reference2, doc.Lines.Count, doc.Lines.BatchNumbers.BatchNumber });

                // A negative quantity is refused the same way as zero.
                plain.QuantityTrans = -1m;
                ThrowsForQuantity(tx, () => myDal.GoodsIssue(tx, lines, null, null, Day, null, null, null, true, out _, 0));
                plain.QuantityTrans = 1m;
                plain.ItemCodeTrans = null;
                Assert.Null(myDal.GoodsIssue(tx, lines, null, null, Day, null, null, null, false, out err, 0));
                Assert.Contains("Item code is missing", err);
            }
        }

        [Fact]
        public void GoodsReceiptPOIsPostedFoundByBxIDAndGetsATextLine()
        {
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                string err;
                myDal.GoodsReceiptPOCreate(tx, "V100", 40, 1, "P1", 3, "GR-8", Day, "R2", "Received", "Memo", "INV-1", true, out err);

                Assert.Null(err);
                var doc = Read(tx, BoObjectTypes.oPurchaseDeliveryNotes, tx.Company.GetNewObjectKey());
                var l = doc.Lines;
                Assert.Equal(new object[] { "V100", Day, Day, Day, "R2", "Received", "Memo", "INV-1", "GR-8" }, new object[] { doc.CardCode, doc.DocDate, doc.DocDueDate, doc.TaxDate,
                    doc.Reference2, doc.Comments, doc.JournalMemo, doc.NumAtCard, U(doc.UserFields, "U_BXPBxID") });
                Assert.Equal(new object[] { 22, 40, 1, "P1", 3.0 }, new object[] { l.BaseType,
                    l.BaseEntry, l.BaseLine, l.ItemCode, l.Quantity });

                // The seeded GRPO with BxID GR-7 is found as DocEntry 7; an unknown BxID gives -1.
                Assert.Equal(7, myDal.GoodsReceiptPOGetDocEntryForBxID(tx, "GR-7"));
                Assert.Equal(-1, myDal.GoodsReceiptPOGetDocEntryForBxID(tx, "GR-9"));

                // The text line is stored with LineSeq 2 and OrderNum one higher.
                myDal.GoodsReceiptPOTextLineCreate(tx, 7, 2, "Checked");
                using (var rs = tx.GetRecordset("SELECT * FROM PDN10 WHERE DocEntry = 7"))
                    Assert.Equal(new object[] { 2, 3, "T", "Checked", "20" }, new object[] { rs.GetFieldInt("LineSeq"), rs.GetFieldInt("OrderNum"),
                        rs.GetFieldString("LineType"), rs.GetFieldString("LineText"), rs.GetFieldString("ObjType") });
            }
        }

        [Fact]
        public void ReceiptFromProductionOfTheMainProductIsBasedOnTheOrder()
        {
            var lines = Me.NewReceiptFromProductionLineRequestDataTable();
            // The main-product line has no order line, so it is based on order 100 itself and
            // carries its bin and PMX SSCC.
            var main = Add(lines, r => { r.Code = "1"; r.ProductionOrderDocEntryTrans = 100; r.QuantityTrans = 4m;
                r.WarehouseCodeTrans = "01"; r.BinLocationTrans = 11; r.IsPmxTransactionTrans = true; r.PmxSSCCTrans = "SSCC1"; });
            Add(lines, r => { r.Code = "2"; r.ProductionOrderDocEntryTrans = 100; r.QuantityTrans = 1m; r.RejectedTrans = true; r.AccountCodeTrans = "_SYS40"; });
            Add(lines, r => { r.Code = "3"; r.ProductionOrderDocEntryTrans = 100; r.ProductionOrderDocLineTrans = 2; r.QuantityTrans = 0.5m; });
            var batches = Me.NewIssueReceiptLineSerialBatchRequestDataTable();
            Add(batches, r => { r.ReceiveFromProductionLineReqCodeTrans = "3"; r.SerialBatchNoTrans = "LOT-C"; r.QuantityTrans = 0.5m; });
            var bins = Me.NewIssueReceiptLineBinLocationRequestDataTable();
            Add(bins, r => { r.ReceiveFromProductionLineReqCodeTrans = "2"; r.WarehouseCodeTrans = "02"; r.BinLocationTrans = 12; r.QuantityTrans = 1m; });

            string err;
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                // 77 goes to the outsourcing purchase-order field and series 4 to the document.
                // The date before the series becomes the batch manufacturing date.
                myDal.ReceiptFromProductionMainProduct(tx, lines, batches, bins, 77, Day, "R2", "Done", "Memo", true, out err, Day.AddDays(-1), 4, VVPDCTransactionTypeEnum.None);

                Assert.Null(err);
                var doc = Read(tx, BoObjectTypes.oInventoryGenEntry, tx.Company.GetNewObjectKey());
                var l = doc.Lines;
                Assert.Equal(new object[] { 4, Day, "R2", "Done", "Memo", 77, 0, 3 }, new object[] { doc.Series, doc.DocDate, doc.Reference2, doc.Comments, doc.JournalMemo,
                    U(doc.UserFields, "U_BXPOutsourcingPuODocNumber"), U(doc.UserFields, "U_BXPPDCTransactionType"), l.Count });
                // The main line is priced at 12.5 from the BoM price list because ContInvnt is
                // 'N'. Its costing code is copied from the order's OcrCode.
                Assert.Equal(new object[] { 202, 100, SBODIVVBoTransactionTypeEnum.botrntComplete, 12.5, 4.0, 4.0, "01", "DR1", 11, 4.0, "SSCC1" },
                    new object[] { l.BaseType, l.BaseEntry, l.TransactionType, l.UnitPrice, l.Quantity, l.InventoryQuantity, l.WarehouseCode, l.CostingCode,
                    l.BinAllocations.BinAbsEntry, l.BinAllocations.Quantity, U(l.UserFields, "U_PMX_SSCC") });
                l.SetCurrentLine(1);
                // The rejected line keeps the same price, uses its own account and gets bin 12
                // from the bin table. It has no SSCC because it is not a PMX line.
                Assert.Equal(new object[] { SBODIVVBoTransactionTypeEnum.botrntReject, 12.5, "_SYS40", "02", 12, null }, new object[] { l.TransactionType, l.UnitPrice,
                    l.AccountCode, l.WarehouseCode, l.BinAllocations.BinAbsEntry, U(l.UserFields, "U_PMX_SSCC") });
                l.SetCurrentLine(2);
                // The order-line receipt gets no transaction type and no price, but it does get
                // the batch and the order's costing code.
                Assert.Equal(new object[] { 2, (SBODIVVBoTransactionTypeEnum)0, 0.0, "DR1", "LOT-C", 0.5, Day.AddDays(-1), 0 }, new object[] { l.BaseLine, l.TransactionType, l.UnitPrice,
                    l.CostingCode, l.BatchNumbers.BatchNumber, l.BatchNumbers.Quantity, l.BatchNumbers.ManufacturingDate, l.BinAllocations.BinAbsEntry });

                main.QuantityTrans = 0m;
                ThrowsForQuantity(tx, () => myDal.ReceiptFromProductionMainProduct(tx, lines, null, null, 0, Day, null, null, null, true, out _, 0));
            }

            // Once ContInvnt is 'Y', the posted unit price below drops to 0.
            myDb.Execute("UPDATE OADM SET ContInvnt = 'Y'");
            main.QuantityTrans = 4m;
            // Index 2 is removed before index 1 so that the first removal does not shift the row
            // that is removed second.
            lines.Rows.RemoveAt(2);
            lines.Rows.RemoveAt(1);
            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                // NULL_Int for the purchase-order number leaves its user field null.
                myDal.ReceiptFromProductionMainProduct(tx, lines, null, null, BxCoreUtility.NULL_Int, Day, null, null, null, true, out err, 0);

                var doc = Read(tx, BoObjectTypes.oInventoryGenEntry, tx.Company.GetNewObjectKey());
                Assert.Equal(new object[] { 0, null, 0, 0.0, "DR1" }, new object[] { doc.Series, U(doc.UserFields, "U_BXPOutsourcingPuODocNumber"),
                    U(doc.UserFields, "U_BXPPDCTransactionType"), doc.Lines.UnitPrice, doc.Lines.CostingCode });
            }
        }

        [Fact]
        public void ReceiptFromProductionOfAByProductIsBasedOnTheOrderLineAndOtherProductsArePlainReceipts()
        {
            var lines = Me.NewReceiptFromProductionLineRequestDataTable();
            Add(lines, r => { r.Code = "1"; r.IssueMethodTrans = VVIssueMethodEnum.ByProduction; r.ProductionOrderDocEntryTrans = 100; r.ProductionOrderDocLineTrans = 2;
                r.ProductCodeTrans = "B1"; r.QuantityTrans = 0.5m; r.WarehouseCodeTrans = "01"; });
            // A Manual line becomes a plain receipt line with no base document, carrying its own
            // price, account and costing code.
            var other = Add(lines, r => { r.Code = "2"; r.IssueMethodTrans = VVIssueMethodEnum.Manual; r.ProductionOrderDocEntryTrans = 100;
                r.ProductCodeTrans = "S2"; r.QuantityTrans = 1m; r.RejectedTrans = true; r.UnitPriceTrans = 3.25m; r.AccountCodeTrans = "_SYS50"; r.CostingCodeTrans = "CC1"; });
            var serials = Me.NewIssueReceiptLineSerialBatchRequestDataTable();
            Add(serials, r => { r.ReceiveFromProductionLineReqCodeTrans = "2"; r.SerialBatchNoTrans = "SN-9"; r.IsSerialNumberTrans = true; r.ItemCodeTrans = "S2"; });

            using (var tx = new BxSBODITransaction(myDb.Params))
            {
                string err, key;
                // Trace output is captured so the test can check that the costing code was logged.
                // The listener is removed in finally so it does not keep collecting for later
                // tests.
                var trace = new TextWriterTraceListener(new StringWriter());
                Trace.Listeners.Add(trace);
                try { key = myDal.ReceiptFromProductionByOrUfProduct(tx, lines, serials, null, 77, Day, "R2", "By-product", "Memo", true, out err, Day.AddDays(-1), 4, VVPDCTransactionTypeEnum.None); }
                finally { Trace.Listeners.Remove(trace); }
                trace.Flush();
                Assert.Contains("].CostingCode=CC1", trace.Writer.ToString());

                Assert.Null(err);
                var doc = Read(tx, BoObjectTypes.oInventoryGenEntry, key);
                var l = doc.Lines;
                Assert.Equal(new object[] { 4, Day, "R2", "By-product", "Memo", 77, 0, 2 }, new object[] { doc.Series, doc.DocDate, doc.Reference2, doc.Comments, doc.JournalMemo,
                    U(doc.UserFields, "U_BXPOutsourcingPuODocNumber"), U(doc.UserFields, "U_BXPPDCTransactionType"), l.Count });
                Assert.Equal(new object[] { 202, 100, 2, "", 0.5, "01" }, new object[] { l.BaseType, l.BaseEntry, l.BaseLine, l.ItemCode, l.Quantity, l.WarehouseCode });
                l.SetCurrentLine(1);
                // SN-9 is passed as the internal serial with system serial 0. The manufacture date
                // comes from the call.
                Assert.Equal(new object[] { 0, SBODIVVBoTransactionTypeEnum.botrntReject, "S2", 3.25, "_SYS50", "CC1", "", "SN-9", 0, Day.AddDays(-1) }, new object[] { l.BaseEntry,
                    l.TransactionType, l.ItemCode, l.UnitPrice, l.AccountCode, l.CostingCode, l.ProjectCode, l.SerialNumbers.InternalSerialNumber, l.SerialNumbers.SystemSerialNumber, l.SerialNumbers.ManufactureDate });

                lines.Rows.RemoveAt(0);
                // Both GoodsReceipt overloads post a new document, so the keys count up from the
                // first receipt.
                Assert.Equal((int.Parse(key) + 1).ToString(), myDal.GoodsReceipt(tx, lines, null, null, BxCoreUtility.NULL_Int, Day, null, null, null, true, out err, 0));
                Assert.Equal((int.Parse(key) + 2).ToString(), myDal.GoodsReceipt(tx, lines, null, null, 0, Day, null, null, null, true, out err, 0, VVPDCTransactionTypeEnum.None));
                doc = Read(tx, BoObjectTypes.oInventoryGenEntry, int.Parse(key) + 2);
                Assert.Equal(new object[] { 0, null, 0, "S2" }, new object[] { doc.Series, U(doc.UserFields, "U_BXPOutsourcingPuODocNumber"),
                    U(doc.UserFields, "U_BXPPDCTransactionType"), doc.Lines.ItemCode });

                other.QuantityTrans = 0m;
                // A zero quantity on the remaining line is refused without creating a document.
                ThrowsForQuantity(tx, () => myDal.ReceiptFromProductionByOrUfProduct(tx, lines, null, null, 0, Day, null, null, null, true, out _, 0));
                other.QuantityTrans = 1m;
                other.ProductCodeTrans = null;
                // With the throw flag false, a missing product code makes the call return null and
                // report the reason in err.
                Assert.Null(myDal.ReceiptFromProductionByOrUfProduct(tx, lines, null, null, 0, Day, null, null, null, false, out err, 0));
                Assert.Contains("Item code is missing", err);
            }
        }
    }
}
