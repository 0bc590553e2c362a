/*
 * Reads and writes production order and outsourcing data through an ADO.NET transaction, which
 * every database-touching method receives from its caller. One read path builds SQL filter text to
 * load production order lines for given document and line pairs. Another loads inventory transfers
 * or goods issues with their rows and reshapes them into header and line tables for a delivery
 * note, filling partner address and sales employee names through helper queries. The write path
 * copies a production order object and its lines into scratch data rows, turns their user-defined
 * columns into parallel name and value lists, appends key columns and issues update-or-insert
 * calls, lines first and header second, then optionally writes each line's operation row. A
 * separate method rewrites the image path on matching production order lines with a single UPDATE
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxPPSDataSets;
using BxLibCore;
using BxPPSDataSets.AggreateSets;
using BxDALInterfaces;
using System.Collections;
using SAPbobsCOM;
using BxDALforSBODIAPI;
using BxDALforADONET;
using BxLibCore.BxCodingConvention;
using BxPPSDataSets.DataObjects;
using BxPPSLocalization;
using System.Data;
using TxDataSets;
using static BxPPSDataSets.DataObjects.BxPPSDataObjectSet;

namespace BxPPSDALModules
{
    /// <summary>
    /// BxPPSDALModule class provides methods to access PPS database
    /// </summary>
    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {
        public virtual BxPPSDataSet.ProductionOrders_LinesDataTable ProdOrderLinesQuery(
            BxIADONETTransaction tx, List<KeyValuePair<int, int>> docEntryAndLineNumbers, bool withResources)
        {
            // With no pairs there would be no clauses to OR together, so the method refuses the
            // call instead of sending an empty parenthesised group.
            if (docEntryAndLineNumbers.Count == 0)
                throw new Exception("Parameter list is empty: DocEntry, Line number");

            string query = "";
            foreach (KeyValuePair<int, int> entryAndLine in docEntryAndLineNumbers)
            {
                // The separator goes before every pair except the first, so three pairs join as A
                // OR B OR C.
                if (!query.IsEmpty()) query += " OR ";
                query
                    += "(" + BxPPSDataSet.Me.ProductionOrders_Lines.DocEntryColumn.ClauseEQ(entryAndLine.Key)
                    + " AND " + BxPPSDataSet.Me.ProductionOrders_Lines.LineNumberSBOColumn.ClauseEQ(entryAndLine.Value) + ")";
            }

            // The OR group is wrapped in parentheses before the AND is appended. SQL binds AND
            // tighter than OR, so without them the item-type filter would apply only to the last
            // pair.
            query = "(" + query + ") AND ";

            // withResources widens the type filter to Item and Resource lines; otherwise only Item
            // lines are returned.
            if (withResources)
            {
                query += BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn.ClauseIN(
                    BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Item),
                    BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Resource)
                    );
            }
            else
            {
                query += BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn.ClauseEQ(BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Item));
            }

            // Sort text is a comma-separated list of database column names. DocEntry comes first
            // so each order's lines stay together, and visual order keeps them in display sequence
            // within the order.
            string orderBy = BxPPSDataSet.Me.ProductionOrders_Lines.DocEntryColumn.DBColumnName() + "," + BxPPSDataSet.Me.ProductionOrders_Lines.VisualOrderSBOColumn.DBColumnName();

            if (query.IsEmpty())
                return BxPPSDataSet.Me.NewProductionOrders_LinesDataTable();
            else
                return tx.QueryDataTable<BxPPSDataSet.ProductionOrders_LinesDataTable>(query, orderBy);
        }

        /// <summary>
        /// Copies a business partner's code, name and default ship-to address into a delivery-note
        /// header row. If the partner is not found, all seven fields are set to null. If it has no
        /// default ship-to, only the five address fields are set to null.
        /// </summary>
        protected virtual void OutsourcingMaterialTransactionsAddBusinessPartnerInfoToHeaderRow(
            BxIADONETTransaction tx, string cardCode, BxPPSDataSet.OutsourcingDeliveryNoteHeaderRow headerRow)
        {
            // The partner is looked up by exact CardCode; a null result means no partner matched.
            BxPPSDataSet.BusinessPartnersRow bpRow = BusinessPartnerGet(tx,
                BxPPSDataSet.Me.BusinessPartners.CardCodeSBOColumn.ClauseEQ(cardCode), null
                );

            if (bpRow != null)
            {
                headerRow.CardCodeTrans = bpRow.CardCodeSBO;
                headerRow.CardNameTrans = bpRow.CardNameSBO;

                if (!bpRow.ShipToDefaultSBO.IsEmpty())
                {
                    // Single quotes in the card code and address name are doubled, which is how
                    // SQL writes a quote inside a string literal. The join to OCRY turns the
                    // stored country code into the country name, returned under the alias Country.
                    string shipToQuery = "SELECT County, Street, ZipCode, City, OCRY.Name as Country FROM CRD1, OCRY WHERE CRD1.Country = OCRY.Code AND CardCode = '"
                        + (bpRow.CardCodeSBO ?? "").Replace("'", "''")
                        + "' AND Address = '" + bpRow.ShipToDefaultSBO.Replace("'", "''") + "'";
                    using (TxADONETRecordset shipToRs = new TxADONETRecordset(tx, shipToQuery))
                    {
                        // Only the first matching address row is read. When the partner and
                        // address name match nothing, the five address fields keep whatever values
                        // the header row already had.
                        if (!shipToRs.EoF)
                        {
                            headerRow.ShipToCountyTrans = shipToRs.GetFieldString("County");
                            headerRow.ShipToStreetTrans = shipToRs.GetFieldString("Street");
                            headerRow.ShipToZipCodeTrans = shipToRs.GetFieldString("ZipCode");
                            headerRow.ShipToCityTrans = shipToRs.GetFieldString("City");
                            headerRow.ShipToCountryTrans = shipToRs.GetFieldString("Country");
                        }
                    }
                }
                else
                {
                    // A partner without a default ship-to address gets empty address fields but
                    // keeps the card code and name set above.
                    headerRow.ShipToCityTrans = null;
                    headerRow.ShipToCountryTrans = null;
                    headerRow.ShipToCountyTrans = null;
                    headerRow.ShipToStreetTrans = null;
                    headerRow.ShipToZipCodeTrans = null;
                }
            }
            else
            {
                // An unknown partner leaves the header with no partner or address data at all.
                headerRow.CardCodeTrans = null;
                headerRow.CardNameTrans = null;
                headerRow.ShipToCityTrans = null;
                headerRow.ShipToCountryTrans = null;
                headerRow.ShipToCountyTrans = null;
                headerRow.ShipToStreetTrans = null;
                headerRow.ShipToZipCodeTrans = null;
            }
        }

        /// <summary>
        /// Query the outsourcing material transactions (inventory transfers and goods issues) and format the rows for delivery note
        /// </summary>
        /// <param name="tx">transaction</param>
        /// <param name="docEntriesAndIsTransfer">List of Inventory Transfers and Goods Issues document entries and whether they are transfers or not</param>
        /// <param name="cardCode">BusinessPartner CardCode</param>
        /// <param name="puoDocNumber">If multiple documents were given, this is the associated Purchase Order document number</param>
        /// <param name="headerTable">Out: Header table resultset</param>
        /// <param name="linesTable">Out: Lines table resultset</param>
        public virtual void OutsourcingMaterialTransactionsQueryForDeliveryNote(
            BxIADONETTransaction tx,
            List<KeyValuePair<int, bool>> docEntriesAndIsTransfer,
            string cardCode,
            int puoDocNumber,
            out BxPPSDataSet.OutsourcingDeliveryNoteHeaderDataTable headerTable,
            out BxPPSDataSet.OutsourcingDeliveryNoteLineDataTable linesTable
            )
        {
            // Both output tables start empty. Header and line rows draw their Code from one shared
            // counter, so codes are unique across both tables. For example, one header gets "0"
            // and its three lines get "1", "2" and "3".
            headerTable = BxPPSDataSet.Me.NewOutsourcingDeliveryNoteHeaderDataTable();
            linesTable = BxPPSDataSet.Me.NewOutsourcingDeliveryNoteLineDataTable();

            int key = 0;

            // More than one document gives a single combined header, built from the purchase
            // order, with every document's rows beneath it. A single document gives one header of
            // its own. An empty list produces no rows at all.
            bool hasMultipleDocuments = docEntriesAndIsTransfer.Count > 1;

            if (hasMultipleDocuments)
            {
                // Create entry for all of them
                BxPPSDataSet.PurchaseOrdersRow puoRow = PurchaseOrderQuery(tx, ClauseEQ(BxPPSDataSet.Me.PurchaseOrders.DocNumSBOColumn, puoDocNumber), null);
                // The combined header is created first, so it always takes code "0".
                BxPPSDataSet.OutsourcingDeliveryNoteHeaderRow headerRow = headerTable.NewOutsourcingDeliveryNoteHeaderRow();

                headerRow.Code = (key++).ToString();
                headerRow.Name = headerRow.Code;

                headerRow.HasMultipleDocumentsTrans = true;
                headerRow.DocNumberTrans = puoDocNumber;
                // The combined header is marked as a transfer whatever the mix of documents; each
                // line below carries its own transfer flag from its source document.
                headerRow.IsTransferTrans = true;
                // Date, remarks and sales employee on the combined header come from the purchase
                // order found by its DocNum, not from the individual documents.
                headerRow.PostingDateTrans = puoRow.DocDateSBO;
                headerRow.RemarksTrans = puoRow.CommentsSBO;
                headerRow.SalesEmployeeTrans = GetSalesEmployeeNameByCode(tx, puoRow.SalesEmployeeSBO);
                
                // Partner data is filled in before the row is added to the table, so the added row
                // is already complete.
                OutsourcingMaterialTransactionsAddBusinessPartnerInfoToHeaderRow(tx, cardCode, headerRow);
                headerTable.AddOutsourcingDeliveryNoteHeaderRow(headerRow);

                foreach (KeyValuePair<int, bool> docEntryAndIsTransfer in docEntriesAndIsTransfer)
                {
                    int docEntry = docEntryAndIsTransfer.Key;
                    bool isTransfer = docEntryAndIsTransfer.Value;

                    if (isTransfer)
                    {
                        // Fetches the transfer header by DocEntry. A DocEntry with no matching
                        // transfer aborts the whole method with an exception.
                        BxPPSDataSet.InventoryTransferDataTable invTable = tx.QueryDataTable<BxPPSDataSet.InventoryTransferDataTable>(
                            BxPPSDataSet.Me.InventoryTransfer.DocEntrySBOColumn.ClauseEQ(docEntry), null, 1);
                        
                        if (invTable == null || invTable.Count == 0)
                        {
                            throw new Exception("No Inventory Transfer found for DocEntry = " + docEntry);
                        }

                        BxPPSDataSet.InventoryTransferRow invRow = invTable[0];

                        // Rows are fetched by the transfer's DocEntry and sorted by line number,
                        // so delivery note lines follow the document's own order.
                        BxPPSDataSet.InventoryTransferRowsDataTable invRowTable = tx.QueryDataTable<BxPPSDataSet.InventoryTransferRowsDataTable>(
                            BxPPSDataSet.Me.InventoryTransferRows.DocEntrySBOColumn.ClauseEQ(invRow.DocEntrySBO), BxPPSDataSet.Me.InventoryTransferRows.LineNumberSBOColumn.DBColumnName());

                        foreach (BxPPSDataSet.InventoryTransferRowsRow invRowRow in invRowTable)
                        {
                            BxPPSDataSet.OutsourcingDeliveryNoteLineRow linesRow = linesTable.NewOutsourcingDeliveryNoteLineRow();
                            linesRow.Code = (key++).ToString();
                            linesRow.Name = linesRow.Code;

                            // Every line in combined mode points to the one combined header
                            // through HeaderCodeTrans.
                            linesRow.HeaderCodeTrans = headerRow.Code;
                            linesRow.DocNumberTrans = invRow.DocumentNumberSBO;
                            linesRow.IsTransferTrans = isTransfer;
                            linesRow.ItemCodeTrans = invRowRow.ItemCodeSBO;
                            linesRow.ItemNameTrans = invRowRow.ItemNameSBO;
                            linesRow.LineNumberTrans = invRowRow.LineNumberSBO + 1;
                            linesRow.QuantityTrans = invRowRow.QuantitySBO;

                            // The unit of measure is the item's inventory UoM, looked up once per
                            // row.
                            BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, invRowRow.ItemCodeSBO, true);
                            linesRow.UoMTrans = itemRow.InventoryUOMSBO;
                            linesRow.PostingDateTrans = invRow.DocDateSBO;
                            // In combined mode, each line takes its posting date and sales
                            // employee from its own transfer, because the header carries the
                            // purchase order's values.
                            linesRow.SalesEmployeeTrans = GetSalesEmployeeNameByCode(tx, invRow.SalesEmployeeSBO);
                            
                            linesTable.AddOutsourcingDeliveryNoteLineRow(linesRow);
                        }
                    }
                    else
                    {
                        // Goods issues follow the same steps as transfers, with their own header
                        // and row tables and the transfer flag false.
                        BxPPSDataSet.GoodsIssueDataTable gissTable = tx.QueryDataTable<BxPPSDataSet.GoodsIssueDataTable>(
                            BxPPSDataSet.Me.GoodsIssue.DocEntrySBOColumn.ClauseEQ(docEntry), null, 1);
                        
                        if (gissTable == null || gissTable.Count == 0)
                        {
                            throw new Exception("No Goods Issue found for DocEntry = " + docEntry);
                        }

                        BxPPSDataSet.GoodsIssueRow gissRow = gissTable[0];

                        BxPPSDataSet.GoodsIssueRowsDataTable gissRowTable = tx.QueryDataTable<BxPPSDataSet.GoodsIssueRowsDataTable>(
                            BxPPSDataSet.Me.GoodsIssueRows.DocEntrySBOColumn.ClauseEQ(gissRow.DocEntrySBO), BxPPSDataSet.Me.GoodsIssueRows.LineNumberSBOColumn.DBColumnName());

                        foreach (BxPPSDataSet.GoodsIssueRowsRow gissRowRow in gissRowTable)
                        {
                            BxPPSDataSet.OutsourcingDeliveryNoteLineRow linesRow = linesTable.NewOutsourcingDeliveryNoteLineRow();
                            linesRow.Code = (key++).ToString();
                            linesRow.Name = linesRow.Code;

                            linesRow.HeaderCodeTrans = headerRow.Code;
                            linesRow.DocNumberTrans = gissRow.DocumentNumberSBO;
                            linesRow.IsTransferTrans = isTransfer;
                            linesRow.ItemCodeTrans = gissRowRow.ItemCodeSBO;
                            linesRow.ItemNameTrans = gissRowRow.ItemNameSBO;
                            // One-based display number, as in the transfer branch.
                            linesRow.LineNumberTrans = gissRowRow.LineNumberSBO + 1;
                            linesRow.QuantityTrans = gissRowRow.QuantitySBO;
                            
                            BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, gissRowRow.ItemCodeSBO, true);
                            linesRow.UoMTrans = itemRow.InventoryUOMSBO;
                            // The sales employee name is looked up again for each row of the same
                            // goods issue.
                            linesRow.SalesEmployeeTrans = GetSalesEmployeeNameByCode(tx, gissRow.SalesEmployeeSBO);
                            linesRow.PostingDateTrans = gissRow.DocDateSBO;
                            
                            linesTable.AddOutsourcingDeliveryNoteLineRow(linesRow);
                        }
                    }
                }
            }
            else
            {
                // With a single document, the loop runs once and builds one header from that
                // document itself.
                foreach (KeyValuePair<int, bool> docEntryAndIsTransfer in docEntriesAndIsTransfer)
                {
                    int docEntry = docEntryAndIsTransfer.Key;
                    bool isTransfer = docEntryAndIsTransfer.Value;

                    if (isTransfer)
                    {
                        BxPPSDataSet.InventoryTransferDataTable invTable = tx.QueryDataTable<BxPPSDataSet.InventoryTransferDataTable>(
                            BxPPSDataSet.Me.InventoryTransfer.DocEntrySBOColumn.ClauseEQ(docEntry), null, 1);

                        if (invTable == null || invTable.Count == 0)
                        {
                            throw new Exception("No Inventory Transfer found for DocEntry = " + docEntry);
                        }

                        BxPPSDataSet.InventoryTransferRow invRow = invTable[0];
                        
                        // The header takes the next counter value and its lines follow it. With
                        // one transfer of two rows, the header gets "0" and the lines get "1" and
                        // "2".
                        BxPPSDataSet.OutsourcingDeliveryNoteHeaderRow headerRow = headerTable.NewOutsourcingDeliveryNoteHeaderRow();
                        headerRow.Code = (key++).ToString();
                        headerRow.Name = headerRow.Code;

                        headerRow.HasMultipleDocumentsTrans = false;
                        headerRow.DocNumberTrans = invRow.DocumentNumberSBO;
                        headerRow.IsTransferTrans = true;

                        headerRow.PostingDateTrans = invRow.DocDateSBO;
                        // Single-document headers take their remarks from the document's journal
                        // remarks, whereas the combined header uses the purchase order's comments.
                        headerRow.RemarksTrans = invRow.JournalRemarksSBO;
                        headerRow.SalesEmployeeTrans = GetSalesEmployeeNameByCode(tx, invRow.SalesEmployeeSBO);
                        
                        OutsourcingMaterialTransactionsAddBusinessPartnerInfoToHeaderRow(tx, cardCode, headerRow);
                        headerTable.AddOutsourcingDeliveryNoteHeaderRow(headerRow);

                        BxPPSDataSet.InventoryTransferRowsDataTable invRowTable = tx.QueryDataTable<BxPPSDataSet.InventoryTransferRowsDataTable>(
                            BxPPSDataSet.Me.InventoryTransferRows.DocEntrySBOColumn.ClauseEQ(invRow.DocEntrySBO), BxPPSDataSet.Me.InventoryTransferRows.LineNumberSBOColumn.DBColumnName());

                        foreach (BxPPSDataSet.InventoryTransferRowsRow invRowRow in invRowTable)
                        {
                            BxPPSDataSet.OutsourcingDeliveryNoteLineRow linesRow = linesTable.NewOutsourcingDeliveryNoteLineRow();
                            
                            linesRow.Code = (key++).ToString();
                            linesRow.Name = linesRow.Code;

                            linesRow.HeaderCodeTrans = headerRow.Code;
                            linesRow.DocNumberTrans = invRow.DocumentNumberSBO;
                            // Lines in single mode inherit the transfer flag, posting date and
                            // sales employee from their header instead of repeating the lookups.
                            linesRow.IsTransferTrans = headerRow.IsTransferTrans;
                            linesRow.ItemCodeTrans = invRowRow.ItemCodeSBO;
                            linesRow.ItemNameTrans = invRowRow.ItemNameSBO;
                            linesRow.LineNumberTrans = invRowRow.LineNumberSBO + 1;
                            linesRow.QuantityTrans = invRowRow.QuantitySBO;

                            BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, invRowRow.ItemCodeSBO, true);
                            linesRow.UoMTrans = itemRow.InventoryUOMSBO;
                            linesRow.PostingDateTrans = headerRow.PostingDateTrans;
                            linesRow.SalesEmployeeTrans = headerRow.SalesEmployeeTrans;
                            
                            linesTable.AddOutsourcingDeliveryNoteLineRow(linesRow);
                        }
                    }
                    else
                    {
                        BxPPSDataSet.GoodsIssueDataTable gissTable = tx.QueryDataTable<BxPPSDataSet.GoodsIssueDataTable>(
                            BxPPSDataSet.Me.GoodsIssue.DocEntrySBOColumn.ClauseEQ(docEntry), null, 1);

                        if (gissTable == null || gissTable.Count == 0)
                        {
                            throw new Exception("No Goods Issue found for DocEntry = " + docEntry);
                        }

                        BxPPSDataSet.GoodsIssueRow gissRow = gissTable[0];
                        
                        BxPPSDataSet.OutsourcingDeliveryNoteHeaderRow headerRow = headerTable.NewOutsourcingDeliveryNoteHeaderRow();
                        headerRow.Code = (key++).ToString();
                        headerRow.Name = headerRow.Code;
                        
                        headerRow.HasMultipleDocumentsTrans = false;
                        // The goods issue header uses the document's own number and is flagged as
                        // not a transfer.
                        headerRow.DocNumberTrans = gissRow.DocumentNumberSBO;
                        headerRow.IsTransferTrans = false;
                        headerRow.PostingDateTrans = gissRow.DocDateSBO;
                        headerRow.RemarksTrans = gissRow.JournalRemarksSBO;
                        
                        // When the fetched goods issue reports an empty sales employee code, -1 is
                        // written into that fetched row before the name lookup. The code stored in
                        // the database is not changed here.
                        if (gissRow.SalesEmployeeSBO.IsEmpty())
                            gissRow.SalesEmployeeSBO = -1;

                        headerRow.SalesEmployeeTrans = GetSalesEmployeeNameByCode(tx, gissRow.SalesEmployeeSBO);
                        
                        OutsourcingMaterialTransactionsAddBusinessPartnerInfoToHeaderRow(tx, cardCode, headerRow);
                        headerTable.AddOutsourcingDeliveryNoteHeaderRow(headerRow);

                        BxPPSDataSet.GoodsIssueRowsDataTable gissRowTable = tx.QueryDataTable<BxPPSDataSet.GoodsIssueRowsDataTable>(
                            BxPPSDataSet.Me.GoodsIssueRows.DocEntrySBOColumn.ClauseEQ(gissRow.DocEntrySBO), BxPPSDataSet.Me.GoodsIssueRows.LineNumberSBOColumn.DBColumnName());

                        foreach (BxPPSDataSet.GoodsIssueRowsRow gissRowRow in gissRowTable)
                        {
                            BxPPSDataSet.OutsourcingDeliveryNoteLineRow linesRow = linesTable.NewOutsourcingDeliveryNoteLineRow();
                            linesRow.Code = (key++).ToString();
                            linesRow.Name = linesRow.Code;

                            linesRow.HeaderCodeTrans = headerRow.Code;
                            linesRow.DocNumberTrans = gissRow.DocumentNumberSBO;
                            linesRow.IsTransferTrans = headerRow.IsTransferTrans;
                            linesRow.ItemCodeTrans = gissRowRow.ItemCodeSBO;
                            linesRow.ItemNameTrans = gissRowRow.ItemNameSBO;
                            // Same one-based numbering as the other branches.
                            linesRow.LineNumberTrans = gissRowRow.LineNumberSBO + 1;
                            linesRow.QuantityTrans = gissRowRow.QuantitySBO;
                            
                            BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, gissRowRow.ItemCodeSBO, true);
                            linesRow.UoMTrans = itemRow.InventoryUOMSBO;
                            // Date and sales employee are copied from the header, which already
                            // holds the goods issue's values.
                            linesRow.PostingDateTrans = headerRow.PostingDateTrans;
                            linesRow.SalesEmployeeTrans = headerRow.SalesEmployeeTrans;
                        
                            linesTable.AddOutsourcingDeliveryNoteLineRow(linesRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns SlpName from OSLP for the given code, or null when no row matches. The integer
        /// is formatted for SQL through IntToSQLString before it is concatenated into the query.
        /// </summary>
        public virtual string GetSalesEmployeeNameByCode(BxIADONETTransaction tx, int slpCode)
        {
            string query = "SELECT SlpName FROM OSLP WHERE SlpCode = " + BxCoreUtility.IntToSQLString(slpCode);
            string outVal = null;
            using (TxADONETRecordset rs = new TxADONETRecordset(tx, query))
            {
                if (!rs.EoF)
                {
                    outVal = rs.GetFieldString("SlpName");
                }
            }
            return outVal;
        }

        /// <summary>
        /// Update row images that are different from the given item image path
        /// </summary>
        /// <param name="tx">Transaction</param>
        /// <param name="itemCode">ItemCode for which to update the images</param>
        /// <param name="imageRelativePath">New image relative path</param>
        public virtual void ProductionOrdersUpdateRowImages(BxIADONETTransaction tx, string itemCode, string imageRelativePath)
        {
            // Targets lines of the given item whose image differs from the new path and whose row
            // type is Row. Lines that already hold the path are left untouched.
            string whereClause
                = BxPPSDataSet.Me.ProductionOrders_Lines.ItemNoSBOColumn.ClauseEQ(itemCode)
                + " AND " + BxPPSDataSet.Me.ProductionOrders_Lines.RowImageColumn.ClauseNE(imageRelativePath)
                + " AND " + BxPPSDataSet.Me.ProductionOrders_Lines.RowTypeColumn.ClauseEQ(BxPPSDataSet.VVBOMRowType.ToInt(BxPPSDataSet.VVBOMRowTypeEnum.Row));

            // One set-based UPDATE changes every matching line in the production order lines table
            // at once.
            string query
                = "UPDATE " + BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductionOrders_Lines)
                + " SET " + BxPPSDataSet.Me.ProductionOrders_Lines.RowImageColumn.ClauseEQForUpdate(imageRelativePath)
                + " WHERE " + whereClause;

            // Constructing the recordset with the statement runs it; the empty block only makes
            // sure the recordset is disposed.
            using (TxADONETRecordset rs = new TxADONETRecordset(tx, query))
            {
            }
        }

        /// <summary>
        /// Create a SQL Array insert or update from the given <paramref name="row"/>
        /// </summary>
        /// <param name="row">Row to update</param>
        /// <param name="fieldNames">Out: Field names</param>
        /// <param name="fieldValues">Out: Field values</param>
        protected virtual void CreateSQLArrayInsertOrUpdateFromDataRowToUserFields(
            DataRow row, out List<string> fieldNames, out ArrayList fieldValues, bool onlyUserDefinedFields
            )
        {
            // Names and values are filled in step, so entry i of each list describes the same
            // column.
            fieldNames = new List<string>();
            fieldValues = new ArrayList();

            foreach (DataColumn dc in row.Table.Columns)
            {
                // With onlyUserDefinedFields, columns flagged as SBO columns are skipped.
                // Transient columns are skipped in every case.
                if (onlyUserDefinedFields && dc.IsSBOColumn()) continue;
                if (dc.IsTransientColumn()) continue;

                string columnName = dc.DBColumnName();

                object value = row[dc.ColumnName];
                // A plain date column holding the library's null-date value is written as DBNull
                // instead of that placeholder date.
                if (dc.IsDateColumn() && !dc.IsTimeColumn() && value != null && value != DBNull.Value && ((DateTime)value).IsNullDate())
                {
                    value = DBNull.Value;
                }
                else if (dc.IsTimeColumn() && (value is BxTime || value is Int16))
                {
                    // Time columns holding a BxTime or an Int16 are converted to the integer from
                    // SBOInternalFormatInteger, and null times become DBNull. Time values of any
                    // other type pass through unchanged.
                    if (value is BxTime)
                    {
                        if (value != null && !((BxTime)value).IsNull())
                        {
                            value = ((BxTime)value).SBOInternalFormatInteger;
                        }
                        else
                        {
                            value = DBNull.Value;
                        }
                    }
                    else if (value is Int16)
                    {
                        // An Int16 time is first wrapped in a BxTime, so the null check and the
                        // conversion work the same way as for BxTime values.
                        if (value != null && !new BxTime(Convert.ToInt32(value)).IsNull())
                        {
                            value = new BxTime(Convert.ToInt32(value)).SBOInternalFormatInteger;
                        }
                        else
                        {
                            value = DBNull.Value;
                        }
                    }
                }
                else if (dc.IsNumericColumn() && value is int)
                {
                    // Integer values equal to the library's null-int marker become DBNull. Numeric
                    // values of other CLR types pass through unchanged.
                    if (((int)value).IsNullInt())
                        value = DBNull.Value;
                }

                // Every column that survives the filters is added, including unchanged values and
                // DBNull, so the write covers all included fields.
                fieldNames.Add(columnName);
                fieldValues.Add(value);
            }
        }

        /// <summary>
        /// Update SBO row according to the changes in the data tables level.
        /// </summary>
        /// <param name="tx">Transaction</param>
        /// <param name="line">Lines object that should be updated in DB</param>
        protected virtual void UpdateSBOLine(BxIADONETTransaction tx, ProductionOrders_LinesObjectRow line)
        {
            // These initial lists are replaced by the out parameters of the call below.
            List<string> fieldNames = new List<string>();
            ArrayList fieldValues = new ArrayList();

            // To get all the user fields and not just the defined columns, we create new row type and update it with all the line values
            BxPPSDataSet.ProductionOrders_LinesRow rowAllProperties = BxPPSDataSet.Me.NewProductionOrders_LinesDataTable().NewProductionOrders_LinesRow();
            // Copies every property of the line object, including user fields, into a detached
            // scratch row.
            line.SaveToDataRowWithAllProperties(rowAllProperties);

            // Passing true keeps only user-defined columns, so standard line fields are not
            // written by this update.
            CreateSQLArrayInsertOrUpdateFromDataRowToUserFields(rowAllProperties, out fieldNames, out fieldValues, true);
            // The scratch row was never added to its table; it is deleted and dropped once its
            // values have been extracted.
            rowAllProperties.Delete();
            rowAllProperties = null;
            
            // DocEntry and LineNum form the key that identifies the line. Their values are
            // appended after the user fields, with DocEntry taken from DocumentAbsoluteEntrySBO.
            List<string> primaryKeyNames = new List<string>();
            primaryKeyNames.Add("DocEntry");
            primaryKeyNames.Add("LineNum");

            fieldNames.Add("DocEntry");
            fieldValues.Add(line.DocumentAbsoluteEntrySBO);

            fieldNames.Add("LineNum");
            fieldValues.Add(line.LineNumberSBO);

            // The recordset is created without a query and is used only to run
            // UpdateOrInsertRecord against the lines table.
            using (TxADONETRecordset rs = new TxADONETRecordset(tx, null))
                rs.UpdateOrInsertRecord(BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductionOrders_Lines), fieldNames, fieldValues, false, primaryKeyNames);
        }

        /// <summary>
        /// Writes a production order's user-defined fields in the same way as UpdateSBOLine. The
        /// key is the absolute entry column, and the due date is appended as well.
        /// </summary>
        protected virtual void UpdateSBOProdOrder(BxIADONETTransaction tx, ProductionOrdersObjectRow prodOrder)
        {
            List<string> fieldNames;
            ArrayList fieldValues;

            BxPPSDataSet.ProductionOrdersRow rowAllProperties = BxPPSDataSet.Me.NewProductionOrdersDataTable().NewProductionOrdersRow();
            prodOrder.SaveToDataRowWithAllProperties(rowAllProperties);

            CreateSQLArrayInsertOrUpdateFromDataRowToUserFields(rowAllProperties, out fieldNames, out fieldValues, true);
            rowAllProperties.Delete();
            rowAllProperties = null;
            
            List<string> primaryKeyNames = new List<string>();
            primaryKeyNames.Add(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn.DBColumnName());

            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn.DBColumnName());
            fieldValues.Add(prodOrder.AbsoluteEntrySBO);

            // The due date is added by hand because standard columns were skipped above. It is the
            // only standard field written here besides the key.
            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders.DueDateSBOColumn.DBColumnName());
            fieldValues.Add(prodOrder.DueDateSBO);

            using (TxADONETRecordset rs = new TxADONETRecordset(tx, null))
                rs.UpdateOrInsertRecord(BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductionOrders), fieldNames, fieldValues, false, primaryKeyNames);
        }
        /// <summary>
        /// Store the prod order and its lines to SAP using direct database access.
        /// Values are taken from the given <paramref name="prodOrder"/>.
        /// </summary>
        /// <param name="tx">Transaction to be used</param>
        /// <param name="prodOrder">Prod. order object that holds all information</param>
        /// <param name="newOperations">If false, the operations of the lines are updated as well.</param>
        /// <param name="errors">Optional: collects the error message per prod. order</param>
        public virtual void ProdOrderUpdateProdOrderAndLines(
            BxIADONETTransaction tx, ProductionOrdersObjectRow prodOrder, bool newOperations, BxDictionary<int, KeyValuePair<int, string>> errors
            )
        {
            // Lines are written first, each inside its own try. The first failure records an error
            // and rethrows, so the remaining lines, the header and the operations are not written.
            foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow row in prodOrder.ProductionOrders_Lines)
            {
                try
                {
                    UpdateSBOLine(tx, row);
                }
                catch (Exception err)
                {
                    if (errors != null)
                    {
                        string message = err.Message;

                        // A message containing this marker text is replaced by a localized message
                        // naming the order's item. Any other message is kept as it is.
                        if (err.Message.Contains("BxCC_WOR1_MGMand"))
                        {
                            message = L.ForItemTheMilestoneSettingsAreIncorrectInTheBoMFormat(prodOrder.ItemNoSBO.ToString());
                        }
                        else
                        {
                            message = err.Message;
                        }
                        // Errors are keyed by the order's absolute entry, and each value pairs the
                        // document number with the message.
                        errors.Add(prodOrder.AbsoluteEntrySBO, new KeyValuePair<int, string>(prodOrder.DocumentNumberSBO, message));
                    }

                    // The exception is rethrown whether or not errors was supplied, so the
                    // caller's transaction handling still sees the failure.
                    throw err;
                }
            }

            // The header is written only after every line has been written without error.
            UpdateSBOProdOrder(tx, prodOrder);

            // When newOperations is false, each line's operation row is saved through
            // UpdateDataRow; lines without an operation are skipped.
            if (!newOperations)
            {
                foreach (ProductionOrders_LinesObjectRow line in prodOrder.ProductionOrders_Lines)
                {
                    if (line.ProductionOrdersOperation != null)
                    {
                        BxPPSDataSet.ProductionOrderOperationRow opRow = BxPPSDataSet.Me.NewProductionOrderOperationDataTable().NewProductionOrderOperationRow();
                        
                        // The operation object is copied into a detached scratch row, which then
                        // serves as the source for UpdateDataRow.
                        line.ProductionOrdersOperation.SaveToDataRowWithAllProperties(opRow);
                        tx.UpdateDataRow(opRow);
                        // As with the other scratch rows, the operation row is deleted and dropped
                        // after the write.
                        opRow.Delete();
                        opRow = null;
                    }
                }
            }
        }
    }
}
