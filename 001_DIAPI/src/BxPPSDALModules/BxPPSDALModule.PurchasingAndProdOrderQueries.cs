/*
 * Reads purchasing and production-order records through a transaction and returns them as single
 * rows, lists or tables, adding transient "Trans" fields taken from related records: supplier
 * name, due date, cancelled and status flags, work-center names, and operation codes and names.
 * The single-row queries share one rule: more than one match throws, exactly one is returned, and
 * none gives null. The resource-allocation queries first collect the distinct work-center codes
 * and operation IDs, load each set in one batch query, and then fill every allocation row from
 * those results. The purchase line extension queries also repair a stale stored line number. They
 * search the document for the one line with the same item code and write its number back with an
 * UPDATE in the same transaction. A static helper replaces nulls in any DataTable with column
 * defaults or zero-like values chosen by data type.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;

using BxPPSLocalization;
using BxPPSDataSets;
using static BxPPSDataSets.BxPPSDataSet;
using static BxPPSDataSets.DataObjects.BxPPSDataObjectSet;

#endregion

namespace BxPPSDALModules {

    public partial class BxPPSDALModule : BxModuleBase, IDisposable {

        #region TRX_PurchaseQuotation

        /// <summary>
        /// Returns the one quotation line matching the filter, or null when none matches, and
        /// throws when several match. The adapter is given null for ordering.
        /// PurchaseQuotationLineExtensionsQuery relies on the null result to switch to its
        /// item-code search.
        /// </summary>
        public PurchaseQuotations_LinesRow PurchaseQuotationLineQuery(BxIADONETTransaction tx, string filter, string orderBy) {

            PurchaseQuotations_LinesDataTable dt = BxPPSDataSet.Me.NewPurchaseQuotations_LinesDataTable();
            int numrows = new BxDataTableAdapter(tx, dt, filter, null).Fill();

            // The count returned by Fill decides the result: 2 or more throws, 1 returns the only
            // row, 0 returns null.
            if (numrows > 1)
                throw new Exception(L.MoreThanOnePurchaseOrderLineFoundByFilterFormat(filter));
            else if (numrows == 1)
                return dt[0];
            else
                return null;
        }

        #endregion TRX_PurchaseQuotation

        #region Logic For PurchaseOrders

        /// <summary>
        /// -- based on PurchaseOrderLineQuery --           
        /// - fills quantity on order in supplied data table
        /// </summary>
        public BxPPSDataSet.PurchaseOrderLineExtensionDataTable PurchaseOrderLineExtensionsQuery(BxIADONETTransaction tx, string filter, string orderBy) {

            // Loads every extension row matching filter and orderBy, then makes two lookups per
            // row: the order header for display fields, and the order line to check that the
            // stored line reference still matches.
            PurchaseOrderLineExtensionDataTable optiondt = BxPPSDataSet.Me.NewPurchaseOrderLineExtensionDataTable();
            int numrows = new BxDataTableAdapter(tx, optiondt, filter, orderBy).Fill();

            // Load PurchaseOrderStatus 
            foreach (PurchaseOrderLineExtensionRow row in optiondt) {
                // The header is found by BxID. The ID is quoted by ToSQLString, while DocEntry and
                // line number below are numeric and appended unquoted.
                PurchaseOrdersRow purchordrow = PurchaseOrderQuery(
                    tx, 
                    BxPPSDataSet.Me.PurchaseOrders.BxIDColumn.ColumnName + " = " + row.PurchaseOrderID.ToSQLString(),
                    null);
                // Copies four header values into transient columns on the extension row, so
                // callers can show them without a second query.
                row.SupplierNameTrans = purchordrow.CardNameSBO;
                row.PurchaseOrderDueDateTrans = purchordrow.DocDueDateSBO;
                row.PurchaseOrderCancelledTrans = purchordrow.CancelledSBO;
                row.PurchaseOrderStatusTrans = purchordrow.DocStatusSBO;

               // The exact match needs DocEntry, line number and item code (the row's
               // OperationCode) together. When it finds a line, nothing more is written to the
               // extension row.
               PurchaseOrders_LinesRow linerow = PurchaseOrderLineQuery(
                    tx, 
                    BxPPSDataSet.Me.PurchaseOrders_Lines.DocEntryColumn.ColumnName + " = " + row.PurchaseOrderDocEntry +
                    " AND " + BxPPSDataSet.Me.PurchaseOrders_Lines.LineNumSBOColumn.ColumnName + " = " + row.PurchaseOrderLineNum +
                    " AND " + BxPPSDataSet.Me.PurchaseOrders_Lines.ItemCodeSBOColumn.ColumnName + " = " + row.OperationCode.ToSQLString(),
                    null);
               if (null == linerow) {
                   // purchase order line not found!
                   // assuming the quantity on order has been updated, try to find by
                   // searching the purchase order for a line with matching itemcode
                   // and then update the QuantityOnOrder if found (and this is the only line with that itemcode)
                   string linesfilter = BxPPSDataSet.Me.PurchaseOrders_Lines.DocEntryColumn.ColumnName + " = " + row.PurchaseOrderDocEntry +
                    " AND " + BxPPSDataSet.Me.PurchaseOrders_Lines.ItemCodeSBOColumn.ColumnName + " = " + row.OperationCode.ToSQLString();
                   // Queries the transaction directly instead of calling PurchaseOrderLineQuery,
                   // so several matches come back as a table to count instead of raising an
                   // exception.
                   PurchaseOrders_LinesDataTable linesdt = tx.QueryDataTable<PurchaseOrders_LinesDataTable>(linesfilter, null);
                   // Only a count of exactly one is accepted. Zero or several matches fall through
                   // to the throw, because the right line cannot be chosen.
                   if (1 == linesdt.Count) {
                       // found a single line with matching item code
                       row.QuantityOnOrder = linesdt[0].QuantitySBO;
                       // update the line number in PurchaseOrderLineExtension
                       string sql = "UPDATE " + BxPPSDataSet.Me.PurchaseOrderLineExtension.QDBTableName() +
                           " SET " + BxPPSDataSet.Me.PurchaseOrderLineExtension.PurchaseOrderLineNumColumn.ClauseEQForUpdate(linesdt[0].LineNumSBO) +
                           " WHERE " + BxPPSDataSet.Me.PurchaseOrderLineExtension.CodeColumn.ClauseEQ(row.Code);
                       // Runs the UPDATE through GetRecordset and disposes the returned recordset
                       // at once. Only the database row changes; the in-memory row keeps its old
                       // PurchaseOrderLineNum value.
                       using (tx.GetRecordset(sql)) {
                       }
                   } else {
                       // Throwing ends the loop, so later rows are not enriched. UPDATEs already
                       // issued for earlier rows stay in the transaction until the caller commits
                       // or rolls back.
                       throw new Exception(L.NoPurchaseOrderLineFoundForDocEntryLineNumberOperationCodeFormat(row.PurchaseOrderDocEntry, row.PurchaseOrderLineNum, row.OperationCode));
                   }
               }
            }

            // Rows found by the exact match carry only header fields; only rows repaired by the
            // fallback get QuantityOnOrder set here.
            return optiondt;
        }

        /// <summary>
        /// -- based on PurchaseQuotationLineQuery --           
        /// - fills quantityquoted in supplied data table
        /// </summary>
        public BxPPSDataSet.PurchaseQuotationLineExtensionDataTable PurchaseQuotationLineExtensionsQuery(BxIADONETTransaction tx, string filter, string orderBy) {

            // Same steps as the purchase order version, applied to quotation headers and lines;
            // the fallback sets QuantityQuoted instead of QuantityOnOrder.
            PurchaseQuotationLineExtensionDataTable optiondt = BxPPSDataSet.Me.NewPurchaseQuotationLineExtensionDataTable();
            int numrows = new BxDataTableAdapter(tx, optiondt, filter, orderBy).Fill();

            // Load PurchaseQuotationStatus 
            foreach (PurchaseQuotationLineExtensionRow row in optiondt) {
                // The quotation header is found by the row's PurchaseQuotationID, quoted with
                // ToSQLString.
                PurchaseQuotationsRow prodquoteRow = PurchaseQuotationQuery(
                    tx,
                    BxPPSDataSet.Me.PurchaseQuotations.BxIDColumn.ColumnName + " = " + row.PurchaseQuotationID.ToSQLString(),
                    null);
                row.SupplierNameTrans = prodquoteRow.CardNameSBO;
                row.PurchaseQuotationDueDateTrans = prodquoteRow.DocDueDateSBO;
                row.PurchaseQuotationCancelledTrans = prodquoteRow.CancelledSBO;
                row.PurchaseQuotationStatusTrans = prodquoteRow.DocStatusSBO;

                // PurchaseQuotationLineQuery throws when several lines match all three conditions,
                // so such duplicates raise an exception before the fallback is reached.
                PurchaseQuotations_LinesRow linerow = PurchaseQuotationLineQuery(
                    tx, 
                    BxPPSDataSet.Me.PurchaseQuotations_Lines.DocEntryColumn.ColumnName + " = " + row.PurchaseQuotationDocEntry +
                    " AND " + BxPPSDataSet.Me.PurchaseQuotations_Lines.LineNumSBOColumn.ColumnName + " = " + row.PurchaseQuotationLineNum +
                    " AND " + BxPPSDataSet.Me.PurchaseQuotations_Lines.ItemCodeSBOColumn.ColumnName + " = " + row.OperationCode.ToSQLString(),
                    null);
                if (null == linerow) {
                   // prodquote line not found!
                   // assuming the quantity on quote has been updated, try to find by
                   // searching the prodquote for a line with matching itemcode
                   // and then update the QuantityQuoted if found (and this is the only line with that itemcode)
                   string linesfilter = BxPPSDataSet.Me.PurchaseQuotations_Lines.DocEntryColumn.ColumnName + " = " + row.PurchaseQuotationDocEntry + 
                       " AND " + BxPPSDataSet.Me.PurchaseQuotations_Lines.ItemCodeSBOColumn.ColumnName + " = " + row.OperationCode.ToSQLString();
                   // A direct table query, so the number of lines with this item code can be
                   // counted without an exception.
                   PurchaseQuotations_LinesDataTable linesdt = tx.QueryDataTable<PurchaseQuotations_LinesDataTable>(linesfilter, null);
                   // As in the order version, only one matching line lets the quoted quantity and
                   // line number be taken over.
                   if (1 == linesdt.Count) {
                       // found a single line with matching item code
                       row.QuantityQuoted = linesdt[0].QuantitySBO;
                       // update the line number in PurchaseQuotationLineExtension
                       string sql = "UPDATE " + BxPPSDataSet.Me.PurchaseQuotationLineExtension.QDBTableName() +
                           " SET " + BxPPSDataSet.Me.PurchaseQuotationLineExtension.PurchaseQuotationLineNumColumn.ClauseEQForUpdate(linesdt[0].LineNumSBO) +
                           " WHERE " + BxPPSDataSet.Me.PurchaseQuotationLineExtension.CodeColumn.ClauseEQ(row.Code);
                       // The UPDATE writes the new line number to the database only; the loaded
                       // row keeps the old number.
                       using (tx.GetRecordset(sql)) {
                       }
                   } else {
                       throw new Exception(L.NoPurchaseOrderLineFoundForDocEntryLineNumberOperationCodeFormat(row.PurchaseQuotationDocEntry, row.PurchaseQuotationLineNum, row.OperationCode));
                   }
                }
            }

            return optiondt;
        }

        #endregion Logic For PurchaseOrders

        /// <summary>
        /// Loads matching operation rows into an object list and applies the single-result rule to
        /// that list.
        /// </summary>
        public ProductionOrderOperationObjectRow ProdOrderOperationQuery(BxIADONETTransaction tx, string filter, string orderBy) {
            ProductionOrderOperationDataTable dt = tx.QueryDataTable<ProductionOrderOperationDataTable>(filter, orderBy);

            ProductionOrderOperationObjectList prodorderopList = new ProductionOrderOperationObjectList();

            prodorderopList.LoadFromDataTableWithAllProperties(dt);

            // The data table is released once the list is loaded; every later step reads only
            // prodorderopList.
            BxPPSDataSet.ClearDisposeNullDataTable(dt);

            if (prodorderopList.Count > 1)
                throw new Exception(L.MoreThanOneProductionOrderOperationFoundByFilterFormat(filter));
            else if (prodorderopList.Count == 1)
                return prodorderopList[0]; // First and Only row
            else
                return null;

        }

        /// <summary>
        /// Defaults skipItemNameFill to false, so the item name is looked up for the returned
        /// order.
        /// </summary>
        public ProductionOrdersObjectRow ProdOrderQuery(BxIDALTransaction tx, string filter, string orderBy) { 
            return ProdOrderQuery(tx, filter, orderBy, false);
        }

        /// <summary>
        /// Like ProdOrderQuery but with control over the item-name lookup, which costs one extra
        /// query per found order.
        /// </summary>
        public ProductionOrdersObjectRow ProdOrderQuery(BxIDALTransaction tx, string filter, string orderBy, bool skipItemNameFill) { 

            ProductionOrdersDataTable dt = tx.QueryDataTable<ProductionOrdersDataTable>(filter, orderBy);

            ProductionOrdersObjectList prodorderList = new ProductionOrdersObjectList();

            prodorderList.LoadFromDataTableWithAllProperties(dt);

            BxPPSDataSet.ClearDisposeNullDataTable(dt);

            if (prodorderList.Count > 1)
                throw new Exception(L.MoreThanOneProductionOrderFoundByFilterFormat(filter));
            else if (prodorderList.Count == 1) {

                ProductionOrdersObjectRow row = prodorderList[0]; // First and Only row 

                // Skipping sets ItemNameTrans to an empty string so the field still has a value.
                if (skipItemNameFill) {
                    row.ItemNameTrans = "";
                } else {
                    // Looks up the order's item by its item number and copies the item name into
                    // the transient field.
                    ItemsRow imdrow = ItemsGetByKey(tx, row.ItemNoSBO, true);
                    row.ItemNameTrans = imdrow.ItemNameSBO;
                }

                // Every order returned here has IsDueAndBeginDatesInvalidated reset to false.
                row.IsDueAndBeginDatesInvalidated = false;

                return row;
            } else
                return null;

        }

        /// <summary>
        /// Returns every match with no count check, as a possibly empty list and never null; no
        /// transient names are filled.
        /// </summary>
        public ProductionOrdersObjectList ProdOrderQueryTable(BxIDALTransaction tx, string filter, string orderBy) {

            ProductionOrdersDataTable dt = tx.QueryDataTable<ProductionOrdersDataTable>(filter, orderBy);
            ProductionOrdersObjectList prodorderList = new ProductionOrdersObjectList();
            
            prodorderList.LoadFromDataTableWithAllProperties(dt);

            BxPPSDataSet.ClearDisposeNullDataTable(dt);

            return prodorderList;

        }

        /**
         * ADO.NET version
         **/
        public BxPPSDataSet.ResourceAllocationDataTable WorkCenterAllocationsQueryOpenByProdOrderDocNumForMilestonedOperations(BxIADONETTransaction tx, int prodOrderDocNum, int top) {

            // Builds the SQL by hand, joining allocations, order lines and order headers through
            // WHERE conditions. It keeps orders that are Planned or Released, operation lines with
            // milestone type Open, and Forecast or Firm allocations that have both a work center
            // and an operation ID.
            string sql =
                "SELECT ";
            // A top of 0 or less returns every row; top 50 gives "SELECT TOP 50 ...".
            if (0 < top)
                sql += "TOP " + BxCoreUtility.IntToString(top) + " ";
            // Only allocation columns are selected, so the result fits ResourceAllocationDataTable
            // even though three tables are joined.
            sql +=
                "" + BxPPSDataSet.Me.ResourceAllocation.QDBTableName() + ".* FROM " +
                "" + BxPPSDataSet.Me.ResourceAllocation.QDBTableName() + ", " +
                "" + BxPPSDataSet.Me.ProductionOrders_Lines.QDBTableName() + ", " +
                "" + BxPPSDataSet.Me.ProductionOrders.QDBTableName() + 
                " WHERE " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocEntryColumn.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocumentAbsoluteEntrySBOColumn) +
                " AND " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocEntryColumn.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn) +
                " AND (" +
                BxPPSDataSet.Me.ProductionOrders.ProductionOrderStatusSBOColumn.ClauseEQ(VVProductionOrderStatus.ToString(VVProductionOrderStatusEnum.Planned)) +
                " OR " +
                BxPPSDataSet.Me.ProductionOrders.ProductionOrderStatusSBOColumn.ClauseEQ(VVProductionOrderStatus.ToString(VVProductionOrderStatusEnum.Released)) +
                ")" +
                " AND " +
                BxPPSDataSet.Me.ResourceAllocation.WorkCenterCodeColumn.ClauseIsNotNull() +
                " AND " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderOperationIDColumn.ClauseIsNotNull() +
                " AND " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderOperationIDColumn.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.BxIDColumn) +
                " AND " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderOperationIDColumn.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.BxIDColumn) +
                " AND " +
                BxPPSDataSet.Me.ProductionOrders_Lines.MilestoneTypeColumn.ClauseEQ(VVMilestoneType.ToInt(VVMilestoneTypeEnum.Open)) +
                " AND (" +
                BxPPSDataSet.Me.ResourceAllocation.AllocationTypeColumn.ClauseEQ(VVAllocationType.ToInt(VVAllocationTypeEnum.Forecast)) +
                " OR " +
                BxPPSDataSet.Me.ResourceAllocation.AllocationTypeColumn.ClauseEQ(VVAllocationType.ToInt(VVAllocationTypeEnum.Firm)) +
                ")";
            // A doc number of 0 or less adds no order filter, so open allocations of all matching
            // orders are returned.
            if (0 < prodOrderDocNum)
                sql +=
                    " AND " + BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocNumColumn.ClauseEQ(prodOrderDocNum);
            // Sorted by order doc number and then line ID, so TOP keeps the lowest orders and
            // lines first.
            sql +=
                " ORDER BY " +
                BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocNumColumn.DBColumnName() +
                ", " + BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocLineIDColumn.DBColumnName();
            ResourceAllocationDataTable dt = tx.QueryDataTable<ResourceAllocationDataTable>(sql);

            // With no rows, all three lookup queries are skipped and the empty or null table is
            // returned as is.
            if (null != dt && 0 < dt.Count) {

                // Each list holds distinct values, so every work center and operation is requested
                // once in the batch lookups.
                List<string> wcCodes = new List<string>();
                List<string> prodOrderOpBXIDs = new List<string>();

                foreach (ResourceAllocationRow row in dt) {

                    // collect workcenter codes to fill later
                    if (!wcCodes.Contains(row.WorkCenterCode))
                        wcCodes.Add(row.WorkCenterCode);

                    // collect production order operation ids to fill later
                    if (!prodOrderOpBXIDs.Contains(row.ProductionOrderOperationID))
                        prodOrderOpBXIDs.Add(row.ProductionOrderOperationID);

                }

                // fill workcenter names and operaton names

                WorkCenterDataTable wcdt = WorkCentersQueryByWorkCenterCodes(tx, wcCodes);
                // Loads every referenced operation line in one query by BxID, instead of one query
                // per allocation row.
                ProductionOrders_LinesObjectList prodOrderOpDt = ProdOrderLinesQueryByBxIDs(tx, prodOrderOpBXIDs);

                List<string> operationItemCodes = new List<string>();


                // Gathers the distinct item codes of the operations for a third batch query that
                // supplies their names.
                foreach (ProductionOrders_LinesObjectRow prodOrderOpRow in prodOrderOpDt) {
                    if (!operationItemCodes.Contains(prodOrderOpRow.ItemNoSBO))
                        operationItemCodes.Add(prodOrderOpRow.ItemNoSBO);
                }

                ItemsDataTable opItemMasterDataDt = ItemsQueryByItemCodes(tx, operationItemCodes);

                // The second pass fills the transient fields from the three lookup results,
                // without further queries.
                foreach (ResourceAllocationRow wcRow in dt) {

                    // FILL IN NAME
                    WorkCenterRow fillWcRow = wcdt.FindRowByCode(wcRow.WorkCenterCode);
                    // An unknown work-center code leaves WorkCenterNameTrans unset here;
                    // WorkCenterAllocationsQuery sets it to an empty string instead.
                    if (null != fillWcRow)
                        wcRow.WorkCenterNameTrans = fillWcRow.Name;

                    // FILL IN OPERATION CODE AND NAME                    
                    ProductionOrders_LinesObjectRow poRow = prodOrderOpDt.FindRowByBxID(wcRow.ProductionOrderOperationID);
                    // A missing operation line throws with the allocation's identifiers.
                    // WorkCenterAllocationsQuery clears the operation fields in the same case
                    // instead.
                    if (null == poRow) {
                        throw new Exception("Cannot find ProductionOrders_Lines (WOR1) for BXID=" + wcRow.ProductionOrderOperationID +
                            " ProdOrderDocNum=" + wcRow.ProductionOrderDocNum + ", LineID=" + wcRow.ProductionOrderDocLineID + ", ProdOrderDocEntry=" + wcRow.ProductionOrderDocEntry);
                    } else {
                        wcRow.OperationCodeTrans = poRow.ItemNoSBO;
                        // The operation name comes from the item record loaded by item code, not
                        // from the line's own ItemNameTrans.
                        ItemsRow itemrow = opItemMasterDataDt.FindItemRow(poRow.ItemNoSBO);
                        wcRow.OperationNameTrans = itemrow.ItemNameSBO;
                    }

                }
            }

            return dt;

        }

        /**
         * ADO.NET version
         **/
        public BxPPSDataSet.ResourceAllocationDataTable WorkCenterAllocationsGetByProdOrderDocEntry(BxIADONETTransaction tx, int prodOrderDocEntry) {

            // Returns all allocations for one production order, found by DocEntry, with no
            // ordering and no transient fields filled.
            ResourceAllocationDataTable workc = BxPPSDataSet.Me.NewResourceAllocationDataTable();
            int numrows = new BxDataTableAdapter(tx, workc, workc.ProductionOrderDocEntryColumn.ClauseEQ(prodOrderDocEntry), null).Fill();

            return workc;

        }

        /// <summary>
        /// Passes a top of 0 to the overload below.
        /// </summary>
        public BxPPSDataSet.ResourceAllocationDataTable WorkCenterAllocationsQuery(BxIADONETTransaction tx, string filter, string orderBy) {
            return WorkCenterAllocationsQuery(tx, filter, orderBy, 0);
        }

        /// <summary>
        /// Like the open-allocations query, but takes the caller's filter and ordering, passes top
        /// to the adapter, and tolerates missing lookups instead of throwing. It makes two batch
        /// queries; operation names come from the lines themselves.
        /// </summary>
        public BxPPSDataSet.ResourceAllocationDataTable WorkCenterAllocationsQuery(BxIADONETTransaction tx, string filter, string orderBy, int top) {

            ResourceAllocationDataTable dt = BxPPSDataSet.Me.NewResourceAllocationDataTable();
            int numrows = new BxDataTableAdapter(tx, dt, filter, orderBy, top).Fill();

            if (null != dt && 0 < dt.Count) {

                List<string> wcCodes = new List<string>();
                List<string> prodOrderOpBXIDs = new List<string>();

                foreach (ResourceAllocationRow row in dt) {

                    // collect workcenter codes to fill later
                    if (!wcCodes.Contains(row.WorkCenterCode))
                        wcCodes.Add(row.WorkCenterCode);

                    // collect production order operation ids to fill later
                    if (!prodOrderOpBXIDs.Contains(row.ProductionOrderOperationID))
                        prodOrderOpBXIDs.Add(row.ProductionOrderOperationID);

                }

                // fill workcenter names and operaton names

                WorkCenterDataTable wcdt = WorkCentersQueryByWorkCenterCodes(tx, wcCodes);
                ProductionOrders_LinesObjectList prodOrderOpDt = ProdOrderLinesQueryByBxIDs(tx, prodOrderOpBXIDs);

                foreach (ResourceAllocationRow wcRow in dt) {

                    // FILL IN NAME
                    WorkCenterRow fillWcRow = wcdt.FindRowByCode(wcRow.WorkCenterCode);
                    // Always gives WorkCenterNameTrans a value: the work center's name, or an
                    // empty string when the code is not found.
                    wcRow.WorkCenterNameTrans = null == fillWcRow ? string.Empty : fillWcRow.Name;

                    // FILL IN OPERATION CODE AND NAME
                    ProductionOrders_LinesObjectRow poRow = prodOrderOpDt.FindRowByBxID(wcRow.ProductionOrderOperationID);
                    // Both operation fields are set to null together, so callers can tell a
                    // missing line from a found one.
                    if (null == poRow) {
                        // the line could have been removed from the production order
                        wcRow.OperationCodeTrans = wcRow.OperationNameTrans = null;
                    } else {
                        wcRow.OperationCodeTrans = poRow.ItemNoSBO;
                        // Uses the name already on the loaded line, so no item query is made.
                        wcRow.OperationNameTrans = poRow.ItemNameTrans;
                    }

                }
            }

            return dt;

        }

        /// <summary>
        /// Returns one extension row with its order header fields, or null when none matches, and
        /// throws when several match. No line check or line-number repair is done here.
        /// </summary>
        public BxPPSDataSet.PurchaseOrderLineExtensionRow PurchaseOrderLineExtensionQuery(BxIADONETTransaction tx, string filter, string orderBy) {

            PurchaseOrderLineExtensionDataTable dt = BxPPSDataSet.Me.NewPurchaseOrderLineExtensionDataTable();
            int numrows = new BxDataTableAdapter(tx, dt, filter, orderBy).Fill();

            // The adapter's row count decides between null, an exception, and the single row.
            if (numrows == 0)
                return null;
            else {
                if (numrows > 1)
                    throw new Exception(L.MoreThanOnePurchaseOrderLineExtensionFoundByFilterFormat(filter));

                PurchaseOrderLineExtensionRow row = dt[0];

                PurchaseOrdersRow purchordrow = PurchaseOrderQuery(
                    tx,
                    BxPPSDataSet.Me.PurchaseOrders.BxIDColumn.ColumnName + " = " + row.PurchaseOrderID.ToSQLString(),
                    null);
                row.SupplierNameTrans = purchordrow.CardNameSBO;
                row.PurchaseOrderDueDateTrans = purchordrow.DocDueDateSBO;
                row.PurchaseOrderCancelledTrans = purchordrow.CancelledSBO;
                row.PurchaseOrderStatusTrans = purchordrow.DocStatusSBO;

                return row;
            }
        }

        /// <summary>
        /// Quotation version of the single-row query; it also copies the header's required date.
        /// </summary>
        public BxPPSDataSet.PurchaseQuotationLineExtensionRow PurchaseQuotationLineExtensionQuery(BxIADONETTransaction tx, string filter, string orderBy) {

            PurchaseQuotationLineExtensionDataTable dt = BxPPSDataSet.Me.NewPurchaseQuotationLineExtensionDataTable();
            int numrows = new BxDataTableAdapter(tx, dt, filter, orderBy).Fill();

            if (numrows == 0)
                return null;
            else {
                if (numrows > 1)
                    throw new Exception(L.MoreThanOnePurchaseQuotationFoundByFilterFormat(filter));

                PurchaseQuotationLineExtensionRow row = dt[0];

                PurchaseQuotationsRow prodquoteRow = PurchaseQuotationQuery(
                    tx,
                    BxPPSDataSet.Me.PurchaseOrders.BxIDColumn.ColumnName + " = " + row.PurchaseQuotationID.ToSQLString(),
                    null);
                // Copies supplier, due date, required date, cancelled flag and status from the
                // quotation header into the transient fields.
                row.SupplierNameTrans = prodquoteRow.CardNameSBO;
                row.PurchaseQuotationDueDateTrans = prodquoteRow.DocDueDateSBO;
                row.PurchaseQuotationRequiredDateTrans = prodquoteRow.RequiredDateSBO;
                row.PurchaseQuotationCancelledTrans = prodquoteRow.CancelledSBO;
                row.PurchaseQuotationStatusTrans = prodquoteRow.DocStatusSBO;

                return row;
            }
        }

        /// <summary>
        /// Replaces every null cell in the table, row by row and column by column. It uses the
        /// column's DefaultValue when one is set and is not DBNull; otherwise it uses a value
        /// chosen by type. Example: a null string column with no default becomes "", and a null int
        /// becomes 0.
        /// </summary>
        public static void InitNullDataRowsValues(DataTable dt) {
            foreach (DataRow dr in dt.Rows) {
                foreach (DataColumn dc in dt.Columns) {
                    if (dr.IsNull(dc)) {
                        // DBNull counts as no default, so such a column falls through to the
                        // type-based value.
                        if (dc.DefaultValue != null && !(dc.DefaultValue is DBNull)) {
                            dr[dc] = dc.DefaultValue;
                        }
                        // The second null check catches columns that had no usable default.
                        if (dr.IsNull(dc)) {
                            // Only string, decimal, double, int, short and DateTime are handled.
                            // Any other type throws, and cells already replaced in earlier rows
                            // and columns keep their new values.
                            if (dc.DataType == typeof(string)) dr[dc] = "";
                            else if (dc.DataType == typeof(decimal) || dc.DataType == typeof(double)) dr[dc] = 0d;
                            else if (dc.DataType == typeof(int) || dc.DataType == typeof(short)) dr[dc] = 0;
                            else if (dc.DataType == typeof(DateTime)) dr[dc] = BxCoreUtility.NULL_Date;
                            else throw new Exception(L.UnknownDataTypeForColumnInFormat(dc.DataType, dc.ColumnName, dt.TableName));

                        }
                    }
                }
            }
        }
    }
}
