/*
 * Builds inventory receipt-from-production documents through the SBODIBOInventoryGenEntry wrapper,
 * and runs reference checks and deletes on the MaCC cost tables with ADO.NET commands. Each of the
 * two receipt builders first runs DoDummyUpdateToAvoidConcurrencyProblemsForDI on the same
 * transaction. It then fills one document line per request row, attaching serial, batch and bin
 * data through helpers of this partial class, and finally sets header fields and calls Add. The
 * main-product builder also caches production-order rows up front so it can copy their
 * distribution rule onto each line. Without perpetual inventory, it looks up a price-list price
 * for main-product lines. The shorter overloads fill in the posting date from
 * tx.DBConnectionParams.GetDateTimeNow(), or default the transaction type, and then delegate to
 * the fullest overload.
 */
using System;
using System.Linq;

#region Using SBO
using static BxPPSDALModules.SBODIBODocuments;
using SAPbobsCOM;
#endregion Using SBO

#region Using others
using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;

using TxDataSets;
using BxDALforSBODIAPI;

using BxPPSDataSets;
using BxPPSLocalization;
#endregion Using others

namespace BxPPSDALModules
{
    //Dal-module-scope
    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {



        #region SBO Transactions


        //BEG 2013-03-11, added because Production objects have parameter postingDate
        public virtual void ReceiptFromProductionMainProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, 
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, 
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            DateTime postingDate, int documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            // Maps a production-order DocEntry to its ProductionOrders row. It is filled before
            // the document is built so that each line can copy the order's distribution rule later
            // without querying again.
            BxDictionary<int, BxPPSDataSet.ProductionOrdersRow> prodByDocEntry = new BxDictionary<int, BxPPSDataSet.ProductionOrdersRow>();
            // Only rows with a null ProductionOrderDocLineTrans are looked up here. A row that
            // points at a specific order line is skipped, but it still receives the rule later if
            // another row cached the same DocEntry.
            foreach (BxPPSDataSet.ReceiptFromProductionLineRequestRow line in lines)
            {
                if (!line.IsProductionOrderDocLineTransNull())
                {
                    continue; //Main product only
                }

                // Several rows may share one order DocEntry. Only the first one triggers a query;
                // later rows with the same DocEntry are skipped.
                if (prodByDocEntry.ContainsKey(line.ProductionOrderDocEntryTrans))
                {
                    continue; //Already processed
                }

                // Filters ProductionOrders by the absolute-entry column. If no order matches,
                // nothing is cached for this DocEntry, and its lines get no distribution rule
                // below.
                BxPPSDataSet.ProductionOrdersDataTable prodTable = tx.QueryDataTable<BxPPSDataSet.ProductionOrdersDataTable>(
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn,
                    line.ProductionOrderDocEntryTrans), null);
                if (prodTable.Count > 0)
                {
                    prodByDocEntry.Add(line.ProductionOrderDocEntryTrans, prodTable[0]);
                }
            }

            // Runs inside tx before the DI document object is created, so the lock-row update
            // described in DoDummyUpdateToAvoidConcurrencyProblemsForDI belongs to the same
            // transaction as the receipt.
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);
            // The document object is disposed when this using block ends, after Add. Every
            // assignment below writes to the current document line, and Document_Lines_Add opens
            // the next one.
            using (var prodRec = new SBODIBOInventoryGenEntry(((BxSBODITransaction)tx).Company))
            {
                
                // Counter starting at 1 that is compared with lines.Count, so the code can tell
                // when the last row is being processed.
                int lineNumber = 1;
                // A row with a quantity of zero or less throws before Add is ever reached. That
                // single row aborts the whole document, including the rows before it.
                foreach (var line in lines)
                {
                    //BEG 2013-11-18: Quantity to be booked IN must be greater zero
                    if (line.QuantityTrans <= 0.0m)
                        throw new System.Exception(L.QuantityMustBeGreaterThanZero);
                    //END 2013-11-18: Quantity to be booked IN must be greater zero


                    prodRec.Document_Lines_BaseType = Document_Lines_BaseTypeEnum.oProductionOrders;
                    // Every line is based on the production order named by the row's DocEntry,
                    // whether it carries an order line number or not.
                    prodRec.Document_Lines_BaseEntry = line.ProductionOrderDocEntryTrans;
                    // With an order line number, the document line is tied to that order line.
                    // Without one, the row is the order's main product and is booked as reject or
                    // complete according to RejectedTrans.
                    if (!line.IsProductionOrderDocLineTransNull())
                        prodRec.Document_Lines_BaseLine = line.ProductionOrderDocLineTrans;
                    else
                    {
                        prodRec.Document_Lines_TransactionType = line.RejectedTrans ? SBODIVVBoTransactionTypeEnum.botrntReject : SBODIVVBoTransactionTypeEnum.botrntComplete;

                        // Read separately for each main-product row. When perpetual inventory is
                        // on, this method sets no unit price for the line.
                        bool usePerpetualInventory = CompanyGetUsePerpetualInventory(tx);
                        if (!usePerpetualInventory)
                        {
                            // Three lookups chain here: the order's item number, then that item's
                            // product-tree price list, then the item's price in that list. Any
                            // step that finds nothing leaves the unit price unset.
                            String productNumber = null;
                            String sql = "SELECT " + BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.ProductionOrders.ItemNoSBOColumn) + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrders);
                            sql += " WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, line.ProductionOrderDocEntryTrans);
                            using (TxISQLRecordset rsProductNumber = tx.GetRecordset(sql))
                            {
                                // productNumber stays null when the order row is not found, and
                                // then both price lookups are skipped.
                                if (!rsProductNumber.EoF) productNumber = rsProductNumber.GetFieldString(BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductionOrders.ItemNoSBOColumn));
                            }
                            if (!BxCoreUtility.IsEmpty(productNumber))
                            {
                                // Starts as BxCoreUtility.NULL_Int and keeps that value when no
                                // product-tree row has this code.
                                int priceListNum = BxCoreUtility.NULL_Int;
                                sql = "SELECT " + BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.ProductTrees.PriceListSBOColumn)
                                    + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductTrees)
                                    + " WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductTrees.CodeColumn, productNumber);
                                using (TxISQLRecordset rsPriceList = tx.GetRecordset(sql))
                                {
                                    if (!rsPriceList.EoF) priceListNum = rsPriceList.GetFieldInt(BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductTrees.PriceListSBOColumn));
                                }
                                if (!BxCoreUtility.IsEmpty(priceListNum))
                                {
                                    double estimatedProductPrice = 0;
                                    // Reads Price from table ITM1 for the item code and price list
                                    // found above. Both values pass through ToSQLString before
                                    // being joined into the statement.
                                    sql = "SELECT Price FROM ITM1 WHERE ItemCode = " + BxCoreUtility.ToSQLString(productNumber) + " AND PriceList = " + BxCoreUtility.ToSQLString(priceListNum);
                                    using (TxISQLRecordset rsPrice = tx.GetRecordset(sql))
                                    {
                                        if (!rsPrice.EoF) estimatedProductPrice = rsPrice.GetFieldDouble("Price");
                                    }
                                    // Only a positive price is written; zero, a negative value or
                                    // no row leaves the line's unit price untouched. Example: a
                                    // stored price of 12.5 sets UnitPrice to 12.5, while 0 sets
                                    // nothing.
                                    if (estimatedProductPrice>0) prodRec.Document_Lines_UnitPrice = estimatedProductPrice;
                                }
                            }
                        }
                    }

                    // Quantity and InventoryQuantity both get the same decimal value converted to
                    // double, so the two always match on this line.
                    prodRec.Document_Lines_Quantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    prodRec.Document_Lines_InventoryQuantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    // Account, warehouse and costing code are written only when the row has a
                    // value. Otherwise this method leaves those line fields unset.
                    if (!BxCoreUtility.IsEmpty(line.AccountCodeTrans))
                        prodRec.Document_Lines_AccountCode = line.AccountCodeTrans;

                    if (!BxCoreUtility.IsEmpty(line.WarehouseCodeTrans))
                        prodRec.Document_Lines_WarehouseCode = line.WarehouseCodeTrans;
                    if (!BxCoreUtility.IsEmpty(line.CostingCodeTrans))
                        prodRec.Document_Lines_CostingCode = line.CostingCodeTrans;

                    //Set serial, batch, bin and pse location info's
                    bool serialOrBatchNumberHasBeenSet = false;
                    // Serial and batch data comes first, and the helper reports whether it set any
                    // numbers. Only when it set none are bin locations added by the separate call
                    // below, so a line does not go through both bin paths.
                    if (serialsBatches != null && serialsBatches.Count > 0)
                        serialOrBatchNumberHasBeenSet = AddSerialOrBatchNumbersWithBinLocationsToDocLine(line, serialsBatches, binLocations, prodRec, tx, true, postingDate);

                    // Bins are added when the row carries its own BinLocationTrans above zero or
                    // the bin table has any rows at all.
                    if (!serialOrBatchNumberHasBeenSet && (line.BinLocationTrans > 0 || (binLocations != null && binLocations.Count > 0)))
                        AddBinLocationsToDocLine(line, binLocations, line.WarehouseCodeTrans, line.BinLocationTrans, line.QuantityTrans, prodRec, tx, false, postingDate);

                    //BEG 2012-06-07: Write distribution rule of prodorder to receipt-from-production-doc to be able to analyze process-monitoring later on
                    BxPPSDataSet.ProductionOrdersRow prodRow;
                    // A line whose DocEntry was not cached gets no distribution rule. An empty
                    // rule on the order is not copied either.
                    if (prodByDocEntry.TryGetValue(line.ProductionOrderDocEntryTrans, out prodRow))
                    {
                        if (!BxCoreUtility.IsEmpty(prodRow.DistributionRuleSBO))
                        {
                            prodRec.Document_Lines_DistibutionRule = prodRow.DistributionRuleSBO;
                        }
                    }
                    //END 2012-06-07: Write distribution rule of prodorder to receipt-from-production-doc to be able to analyze process-monitoring later on

                    if (line.IsPmxTransactionTrans)
                    {
                        // Applies only to rows flagged IsPmxTransactionTrans. Each non-empty Pmx
                        // value goes to the line user field named beside it, and an empty value
                        // leaves that field unset.
                        if (!BxCoreUtility.IsEmpty(line.PmxStorageLocationCodeTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_LOCO", line.PmxStorageLocationCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQualityStatusCodeTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_QYSC", line.PmxQualityStatusCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQuantityTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_QUAN", line.PmxQuantityTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatchTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BATC", line.PmxBatchTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatch2Trans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BAT2", line.PmxBatch2Trans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBestBeforeDateTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BBDT", line.PmxBestBeforeDateTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxLUIDTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_LUID", line.PmxLUIDTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxSSCCTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_SSCC", line.PmxSSCCTrans);
                    }

                    // Document_Lines_Add is called after every row except the last, because the
                    // first line already exists when the object is created. With 3 rows it runs
                    // after rows 1 and 2, giving exactly 3 lines. An extra call would leave an
                    // empty trailing line.
                    if (lineNumber != lines.Count)
                        prodRec.Document_Lines_Add();

                    lineNumber++;
                }

                //Table Header
                if (documentNumberingSeries > 0) prodRec.Series = documentNumberingSeries;
                // Header fields are set after all lines. DocDate is always written, and Series
                // only for a positive number. Reference2, Comments and JournalMemo are written
                // only when non-null, so an empty string is still written.
                prodRec.DocDate = docDate;
                if (ref2 != null) prodRec.Reference2 = ref2;
                if (comments != null) prodRec.Comments = comments;
                if (journalMemo != null) prodRec.JournalMemo = journalMemo;

                //BEG 2014-09-12: 5217 Infos zu Fremdarbeiten automatisch nach Ausgang Fertigwarenlager bei SBO anlegen 
                //Bapi-Call sets udf automatically on the same Doc on which it was called    
                if (!BxCoreUtility.IsEmpty(puODocNum)) prodRec.Document_SetUserFieldValue(
                    BxCoreUtility.DBColumnName(BxPPSDataSet.Me.GoodsReceipt.OutsourcingPuODocNumberColumn), puODocNum);
                //END 2014-09-12: 5217 Infos zu Fremdarbeiten automatisch nach Ausgang Fertigwarenlager bei SBO anlegen

                prodRec.Document_SetUserFieldValue(
                    BxCoreUtility.DBColumnName(BxPPSDataSet.Me.GoodsReceipt.PDCTransactionTypeColumn), BxPPSDataSet.VVPDCTransactionType.ToInt(pdcTransactionType));

                // The outsourcing purchase-order user field is written only for a non-empty
                // puODocNum. The PDC transaction type is written on every document as its int
                // value. The result of Add is handed back only through errorMessage, because this
                // method returns nothing.
                errorMessage = prodRec.Add(throwExceptionOnError);                

            }
        }

        public virtual void ReceiptFromProductionMainProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines,
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, 
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            int documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            // Supplies the current time from the transaction's connection parameters as the
            // posting date. In the method above, that date reaches only the serial, batch and bin
            // helpers, not the document header.
            ReceiptFromProductionMainProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError,
                out errorMessage, tx.DBConnectionParams.GetDateTimeNow(), documentNumberingSeries, pdcTransactionType);
        }

        /// <summary>
        /// Overload without a transaction type; it forwards the same arguments with the current
        /// time as the posting date.
        /// </summary>
        public virtual void ReceiptFromProductionMainProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, 
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, 
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            int documentNumberingSeries)
        {
            //Call of new function with parameter postingDate added
            ReceiptFromProductionMainProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError,
                out errorMessage, tx.DBConnectionParams.GetDateTimeNow(), documentNumberingSeries);
        }

        #region Old functions for downward compatibility.
        /// <summary>
        /// GoodsReceipt only forwards all its arguments to ReceiptFromProductionByOrUfProduct and
        /// returns that method's result unchanged.
        /// </summary>
        public virtual string GoodsReceipt(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, int puODocNum,
            DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, int documentNumberingSeries)
        {
            return ReceiptFromProductionByOrUfProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError, out errorMessage, documentNumberingSeries);
        }

        /// <summary>
        /// Same forwarding as above, but it also passes the caller's transaction type through.
        /// </summary>
        public virtual string GoodsReceipt(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations,
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, int documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            return ReceiptFromProductionByOrUfProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError, out errorMessage, documentNumberingSeries, pdcTransactionType);
        }
        #endregion Old functions for downward compatibility.


        /// <summary>
        /// Defaults the transaction type to VVPDCTransactionTypeEnum.None, which is still written
        /// to the header user field as its int value.
        /// </summary>
        public virtual string ReceiptFromProductionByOrUfProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines,
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations,
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage,
            DateTime postingDate, int documentNumberingSeries)
        {
            return ReceiptFromProductionByOrUfProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError,
                out errorMessage, postingDate, documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum.None);
        }

        //BEG 2013-03-11, added because Production objects have parameter postingDate
        public virtual string ReceiptFromProductionByOrUfProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, 
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations,
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            DateTime postingDate, int documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            // Takes the same lock-row update as the main-product builder, before the document
            // object exists, inside the same tx.
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);

            using (var prodRec = new SBODIBOInventoryGenEntry(((BxSBODITransaction)tx).Company))
            {
                // The same 1-based counter is used to skip Document_Lines_Add after the last row.
                int lineNumber = 1;
                // Each row becomes one line. Unlike the main-product builder, there is no
                // production-order cache, no distribution rule and no price-list lookup here.
                foreach (var line in lines)
                {
                    //BEG 2013-11-18: Quantity to be booked IN must be greater zero
                    if (line.QuantityTrans <= 0.0m)
                        throw new System.Exception(L.QuantityMustBeGreaterThanZero);
                    //END 2013-11-18: Quantity to be booked IN must be greater zero

                    if (line.IssueMethodTrans == BxPPSDataSet.VVIssueMethodEnum.ByProduction)
                    {
                        // Rows with issue method ByProduction are tied to their production order,
                        // and to the order line when one is given. Every other issue method is
                        // booked as reject or complete, identified only by ProductCodeTrans.
                        prodRec.Document_Lines_BaseType = Document_Lines_BaseTypeEnum.oProductionOrders;
                        prodRec.Document_Lines_BaseEntry = line.ProductionOrderDocEntryTrans;
                        if (!line.IsProductionOrderDocLineTransNull())
                            prodRec.Document_Lines_BaseLine = line.ProductionOrderDocLineTrans;
                    }
                    else // Wareneingang
                    {
                        prodRec.Document_Lines_TransactionType = line.RejectedTrans ? SBODIVVBoTransactionTypeEnum.botrntReject : SBODIVVBoTransactionTypeEnum.botrntComplete;

                        prodRec.Document_Lines_ItemCode = line.ProductCodeTrans;
                    }

                    // Only Quantity is set here, not InventoryQuantity. A non-empty UnitPriceTrans
                    // on the row sets the unit price directly, with no price-list lookup.
                    prodRec.Document_Lines_Quantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    if (!BxCoreUtility.IsEmpty(line.UnitPriceTrans))
                        prodRec.Document_Lines_UnitPrice = BxCoreUtility.DecimalToDouble(line.UnitPriceTrans);
                    if (!BxCoreUtility.IsEmpty(line.AccountCodeTrans))
                        prodRec.Document_Lines_AccountCode = line.AccountCodeTrans;

                    if (!BxCoreUtility.IsEmpty(line.WarehouseCodeTrans))
                        prodRec.Document_Lines_WarehouseCode = line.WarehouseCodeTrans;
                    if (!BxCoreUtility.IsEmpty(line.CostingCodeTrans))
                        prodRec.Document_Lines_CostingCode = line.CostingCodeTrans;

                    //Set serial, batch, bin and pse location info's
                    bool serialOrBatchNumberHasBeenSet = false;
                    // The serial and batch helper has precedence. Bins are added separately only
                    // when it set no numbers, and only when the row has a bin or the bin table has
                    // rows.
                    if (serialsBatches != null && serialsBatches.Count > 0)
                        serialOrBatchNumberHasBeenSet = AddSerialOrBatchNumbersWithBinLocationsToDocLine(line, serialsBatches, binLocations, prodRec, tx, true, postingDate);

                    if (!serialOrBatchNumberHasBeenSet && (line.BinLocationTrans > 0 || (binLocations != null && binLocations.Count > 0)))
                        AddBinLocationsToDocLine(line, binLocations, line.WarehouseCodeTrans, line.BinLocationTrans, line.QuantityTrans, prodRec, tx, false, postingDate);

                    if (line.IsPmxTransactionTrans)
                    {
                        // Applies only to Pmx-flagged rows: each non-empty value is written to the
                        // user field named beside it.
                        if (!BxCoreUtility.IsEmpty(line.PmxStorageLocationCodeTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_LOCO", line.PmxStorageLocationCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQualityStatusCodeTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_QYSC", line.PmxQualityStatusCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQuantityTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_QUAN", line.PmxQuantityTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatchTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BATC", line.PmxBatchTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatch2Trans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BAT2", line.PmxBatch2Trans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBestBeforeDateTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_BBDT", line.PmxBestBeforeDateTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxLUIDTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_LUID", line.PmxLUIDTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxSSCCTrans)) prodRec.Document_Lines_SetUserFieldValue("U_PMX_SSCC", line.PmxSSCCTrans);
                    }

                    // Document_Lines_Add is skipped after the last row so that no empty line is
                    // left at the end.
                    if (lineNumber != lines.Count)
                        prodRec.Document_Lines_Add();

                    lineNumber++;
                }

                //Table Header
                if (documentNumberingSeries > 0) prodRec.Series = documentNumberingSeries;
                // Header rules match the main-product builder: DocDate is always set, and the text
                // fields are set only when non-null.
                prodRec.DocDate = docDate;
                if (ref2 != null) prodRec.Reference2 = ref2;
                if (comments != null) prodRec.Comments = comments;
                if (journalMemo != null) prodRec.JournalMemo = journalMemo;

                //BEG 2014-09-12: 5217 Infos zu Fremdarbeiten automatisch nach Ausgang Fertigwarenlager bei SBO anlegen 
                //Bapi-Call sets udf automatically on the same Doc on which it was called                
                if (!BxCoreUtility.IsEmpty(puODocNum)) prodRec.Document_SetUserFieldValue(
                    BxCoreUtility.DBColumnName(BxPPSDataSet.Me.GoodsReceipt.OutsourcingPuODocNumberColumn), puODocNum);
                //END 2014-09-12: 5217 Infos zu Fremdarbeiten automatisch nach Ausgang Fertigwarenlager bei SBO anlegen
                prodRec.Document_SetUserFieldValue(
                    BxCoreUtility.DBColumnName(BxPPSDataSet.Me.GoodsReceipt.PDCTransactionTypeColumn), BxPPSDataSet.VVPDCTransactionType.ToInt(pdcTransactionType));
                
                // A non-null errorMessage makes this method return null. Otherwise the key of the
                // document just added is read from the company through GetNewObjectKey. Any other
                // Add on the same company between these two calls would change that key.
                errorMessage = prodRec.Add(throwExceptionOnError);
                if (errorMessage != null) return null;

                return ((BxSBODITransaction)tx).Company.GetNewObjectKey();
            }
        }


        public virtual string ReceiptFromProductionByOrUfProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines,
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations,
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            int documentNumberingSeries)
        {
            // Forwards with the current time from the transaction's connection parameters as the
            // posting date, and lets the next overload default the transaction type to None.
            return ReceiptFromProductionByOrUfProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError,
                out errorMessage, tx.DBConnectionParams.GetDateTimeNow(), documentNumberingSeries);
        }

        /// <summary>
        /// Forwards with the current time as the posting date and keeps the caller's transaction
        /// type.
        /// </summary>
        public virtual string ReceiptFromProductionByOrUfProduct(BxISBODITransaction tx, BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines,
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations,
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, 
            int documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            //Call of new function with parameter postingDate added
            return ReceiptFromProductionByOrUfProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError,
                out errorMessage, tx.DBConnectionParams.GetDateTimeNow(), documentNumberingSeries, pdcTransactionType);
        }


        /// <summary>
        /// Updates the configuration row with code TXLOCKDI inside tx and writes the current call
        /// chain into Description. With HOLDLOCK and ROWLOCK, the lock is held until tx ends, so a
        /// second transaction running this method on the same row waits until the first one commits
        /// or rolls back.
        /// </summary>
        public void DoDummyUpdateToAvoidConcurrencyProblemsForDI(BxIDALTransaction tx)
        {
            //Here we need a transaction in MSSQL-database, we use table 'Configuration',
            //in UPDATE we set columns 'Value' and 'Description' with values of itself to have
            //no changes but still a update-transaction (by default Update-Command changes 
            //'UpdatedAt'-Column even if no values are set - this is the purpose of that)            
            String sql = "UPDATE " + BxCoreUtility.QDBTableName(TxDataSet.Me.Configuration) + " WITH(HOLDLOCK, ROWLOCK) SET "
                + BxCoreUtility.ClauseEQ(TxDataSet.Me.Configuration.ValueColumn, TxDataSet.Me.Configuration.ValueColumn) + ", "
                + BxCoreUtility.ClauseEQ(TxDataSet.Me.Configuration.DescriptionColumn, BxCoreUtility.GetCallChain()) + " WHERE "
                + BxCoreUtility.ClauseEQ(TxDataSet.Me.Configuration.CodeColumn, "TXLOCKDI");
            // The recordset is opened only to execute the update and is disposed at once; nothing
            // is read from it.
            using (tx.GetRecordset(sql)) { };
        }


        #endregion SBO Transactions

        #region MaCC Main


        /// <summary>
        /// Returns true as soon as the cost type appears in any of the ten CostType0 to CostType9
        /// columns of a cost-schema line. It also returns true if the cost type appears in the
        /// CostType column of any cost-amount row, which is queried only when the first count is
        /// zero.
        /// </summary>
        public virtual bool MaCCCostTypeHasReference(BxIADONETTransaction tx, string costType)
        {
            using (BxSqlCommand cmdCS = new BxSqlCommand("SELECT COUNT(*) FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCCostSchemaLine) + "] WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType0Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType1Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType2Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType3Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType4Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType5Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType6Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType7Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType8Column) + " = " + BxCoreUtility.ToSQLString(costType) + " OR "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostType9Column) + " = " + BxCoreUtility.ToSQLString(costType), tx))
            {
                if (BxCoreUtility.ToInt(cmdCS.ExecuteScalar()) > 0) return true;
            }
            using (BxSqlCommand cmdCA = new BxSqlCommand("SELECT COUNT(*) FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCCostAmount) + "] WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostAmount.CostTypeColumn) + " = " + BxCoreUtility.ToSQLString(costType), tx))
            {
                if (BxCoreUtility.ToInt(cmdCA.ExecuteScalar()) > 0) return true;
            }
            return false;
        }


        public virtual bool MaCCIntermediateCostHasReference(BxIADONETTransaction tx, string intermediateCost)
        {
            return false;
        }


        /// <summary>
        /// Checks table OITM first, then OITB, for the code in their cost-schema column. A count
        /// above zero in either one counts as a reference, and the second query runs only when the
        /// first finds none.
        /// </summary>
        public virtual bool MaCCCostSchemaHasReference(BxIADONETTransaction tx, string costSchemaCode)
        {
            using (BxSqlCommand cmdCS = new BxSqlCommand("SELECT COUNT(*) FROM OITM WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.Items.CostSchemaColumn) + " = " + BxCoreUtility.ToSQLString(costSchemaCode), tx))
            {
                if (BxCoreUtility.ToInt(cmdCS.ExecuteScalar()) > 0) return true;
            }
            using (BxSqlCommand cmdCS = new BxSqlCommand("SELECT COUNT(*) FROM OITB WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ItemGroup.CostSchemaColumn) + " = " + BxCoreUtility.ToSQLString(costSchemaCode), tx))
            {
                if (BxCoreUtility.ToInt(cmdCS.ExecuteScalar()) > 0) return true;
            }
            return false;
        }


        /// <summary>
        /// Deletes the schema's lines before its header row, both inside tx. No reference check is
        /// made here, and a code that does not exist deletes nothing.
        /// </summary>
        public virtual void MaCCCostSchemaDelete(BxIADONETTransaction tx, string costSchemaCode)
        {
            using (BxSqlCommand cmdCD = new BxSqlCommand("DELETE FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCCostSchemaLine) + "] WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchemaLine.CostSchemaColumn) + " = " + BxCoreUtility.ToSQLString(costSchemaCode), tx))
            {
                cmdCD.ExecuteNonQuery();
            }
            using (BxSqlCommand cmdHD = new BxSqlCommand("DELETE FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCCostSchema) + "] WHERE "
                + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCCostSchema.CodeColumn) + " = " + BxCoreUtility.ToSQLString(costSchemaCode), tx))
            {
                cmdHD.ExecuteNonQuery();
            }
        }

        #endregion MaCC Main
    }
}
