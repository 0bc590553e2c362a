/*
 * Reads and writes production order lines, operation suppliers and purchase order line materials
 * and products. Queries build SQL filter strings with clause helpers, load typed DataTables
 * through the caller's transaction and copy them into object lists. They then fill the "Trans"
 * fields (names, document numbers, main product codes) with follow-up lookups against production
 * orders, items and business partners. Line queries always add an item-type restriction to the
 * caller's filter, so only lines of item type MissingOperationNumber come back, optionally
 * together with ResourceCapacity lines. Single-row queries return null when nothing matches and
 * throw a localized exception naming the filter when several rows match. Updates write quantity
 * columns with hand-built UPDATE statements inside the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using BxPPSLocalization;


namespace BxPPSDALModules
    {
        public partial class BxPPSDALModule : BxModuleBase
            {
                #region Productionorders

                /// <summary>
                /// Finds, for production order docEntry, the routing-stage line of item type
                /// MissingOperationNumber with the highest visual order, or null if the order has
                /// none. The query sorts by visual order descending and passes 1 as a third
                /// argument, so the first returned row is the latest one. If more than one row
                /// still arrives, a localized exception quoting the filter is thrown.
                /// </summary>
                public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow ProdOrderLineGetLastOperationForDocEntry(BxIADONETTransaction tx, int docEntry)
                    {
                        // Three equality conditions are joined by AND: routing-stage row type,
                        // this document entry and, on the next line, the MissingOperationNumber
                        // item type. Each enum is converted by ToInt to the integer stored in the
                        // column.
                        string filter = ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.RowTypeColumn, BxPPSDataSet.VVBOMRowType.ToInt(BxPPSDataSet.VVBOMRowTypeEnum.RoutingStage)) + @" AND " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocumentAbsoluteEntrySBOColumn, docEntry);
                        filter += @" AND " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn, BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.MissingOperationNumber));
                        string orderBy = BxPPSDataSet.Me.ProductionOrders_Lines.VisualOrderSBOColumn.ColumnName + @" DESC";
                        BxPPSDataSet.ProductionOrders_LinesDataTable poLinesTable = tx.QueryDataTable<BxPPSDataSet.ProductionOrders_LinesDataTable>(filter, orderBy, 1);

                        // The rows are copied into an object list so the DataTable can be cleared
                        // afterwards; the row returned comes from this list, not from the cleared
                        // table.
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList linesObjectList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList();
                        linesObjectList.LoadFromDataTableWithAllProperties(poLinesTable);
                        BxPPSDataSet.ClearDisposeNullDataTable(poLinesTable);

                        if (linesObjectList.Count > 1)
                            throw new Exception(L.MoreThanOneProductionOrderLineFoundByFilterFormat(filter));

                        else if (linesObjectList.Count == 1)
                            return linesObjectList[0];

                        else
                            return null;
                    }

                /// <summary>
                /// Writes back only the completed and rejected outsourced quantities of po, matched
                /// by AbsoluteEntrySBO; no other field of po is persisted. The statement runs
                /// through a BxDALSQLRecordset on the caller's DI API transaction. The recordset is
                /// closed right away because no result is read.
                /// </summary>
                public virtual void ProdOrderUpdateCompletedAndRejectedOutsourcedQuantity(BxISBODITransaction tx, BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrdersObjectRow po)
                    {
                        string sql;
                        sql = @"UPDATE " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrders);
                        sql += @" SET " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders.CompletedOutsourcedQuantityColumn, po.CompletedOutsourcedQuantity);
                        sql += @", "  + ClauseEQ(BxPPSDataSet.Me.ProductionOrders.RejectedOutsourcedQuantityColumn, po.RejectedOutsourcedQuantity);
                        sql += @" WHERE " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, po.AbsoluteEntrySBO);
                        BxDALSQLRecordset recordSet = new BxDALSQLRecordset(tx, sql);
                        recordSet.Close();
                    }

                /// <summary>
                /// Issues one UPDATE per line, keyed by that line's BxID, and sets the four
                /// completed and rejected quantities, both own and outsourced. An empty list sends
                /// no statement. Each recordset is closed before the next statement is built.
                /// </summary>
                public virtual void ProdOrderLineUpdateCompletedAndRejectedQuantities(BxISBODITransaction tx, BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList lines)
                    {
                        string sql;
                        foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow line in lines)
                            {
                                sql = @"UPDATE " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrders_Lines);
                                sql += @" SET " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.CompletedOutsourcedQuantityColumn, line.CompletedOutsourcedQuantity);
                                sql += @", " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.CompletedQuantityColumn, line.CompletedQuantity);
                                sql += @", " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.RejectedOutsourcedQuantityColumn, line.RejectedOutsourcedQuantity);
                                sql += @", " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.RejectedQuantityColumn, line.RejectedQuantity);
                                sql += @" WHERE " + ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.BxIDColumn, line.BxID);

                                BxDALSQLRecordset recordSet = new BxDALSQLRecordset(tx, sql);
                                recordSet.Close();
                            }
                    }

                /// <summary>
                /// Sets the same four quantity columns as the list variant, but from a typed
                /// DataSet row on an ADO.NET transaction. The row is matched by document entry plus
                /// SBO line number rather than BxID, and the values are formatted by
                /// ClauseEQForUpdate. The recordset from GetRecordset is only disposed by the using
                /// block, because the statement's side effect is all that is wanted.
                /// </summary>
                public virtual void ProdOrderLineRowUpdateCompletedAndRejectedQuantities(BxIADONETTransaction tx, BxPPSDataSet.ProductionOrders_LinesRow poLine)
                    {
                        string sql;
                        sql = @"UPDATE " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrders_Lines);
                        sql += @" SET " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.CompletedQuantityColumn, poLine.CompletedQuantity);
                        sql += @", " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.CompletedOutsourcedQuantityColumn, poLine.CompletedOutsourcedQuantity);
                        sql += @", " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.RejectedQuantityColumn, poLine.RejectedQuantity);
                        sql += @", " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.RejectedOutsourcedQuantityColumn, poLine.RejectedOutsourcedQuantity);
                        sql += @" WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocumentAbsoluteEntrySBOColumn, poLine.DocumentAbsoluteEntrySBO);
                        sql += @" AND " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumberSBOColumn, poLine.LineNumberSBO);

                        using (tx.GetRecordset(sql))
                            { }
                    }
                #endregion

                #region Queries

                /// <summary>
                /// Defaults fillTransientFields to true, so the lines come back with order number,
                /// main product code and item name filled.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList ProdOrderLinesQueryByBxIDs(BxIDALTransaction tx, List<string> bxIDs)
                    {
                        return ProdOrderLinesQueryByBxIDs(tx, bxIDs, true);
                    }
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList ProdOrderLinesQueryByBxIDs(BxIDALTransaction tx, List<string> bxIDs, bool fillTransientFields)
                    {
                        // An empty ID list returns an empty list without a database call, which
                        // also keeps ClauseIN from being given no values. Resource capacity lines
                        // are never included here.
                        if (bxIDs.Count > 0)
                        {
                            string filter = BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders_Lines.BxIDColumn, bxIDs);
                            return ProdOrderLinesQuery(tx, filter, null, fillTransientFields, withResources: false);
                        }
                        else
                            return new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList();
                    }
                /// <summary>
                /// Convenience overload that fills transient fields and excludes resource capacity
                /// lines.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList ProdOrderLinesQuery(BxIDALTransaction tx, string filter, string orderBy)
                    {
                        return ProdOrderLinesQuery(tx, filter, orderBy, true, false);
                    }

                /// <summary>
                /// Loads the production order lines that match filter, always narrowed to item type
                /// MissingOperationNumber, plus ResourceCapacity when withResources is true. Lines
                /// are sorted by visual order unless orderBy is given. With fillTransFields the
                /// method then runs one production-order query and one items query for the whole
                /// result and joins the rows through dictionaries. Unlike ProdOrderLineQuery, it
                /// does not set MainProductNameTrans.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList ProdOrderLinesQuery(BxIDALTransaction tx, string filter, string orderBy, bool fillTransFields, bool withResources)
                    {
                        // A blank filter becomes an empty string so the item-type clause can stand
                        // alone; otherwise " AND " is appended first. Example: filter "A = 1" with
                        // withResources false becomes "A = 1 AND <ItemTypeSBO> =
                        // <MissingOperationNumber as int>".
                        if (BxCoreUtility.IsEmpty(filter))
                        {
                            filter = string.Empty;
                        }
                        else
                        {
                            filter += " AND ";
                        }

                        if (withResources)
                        {
                            filter += BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn,
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.MissingOperationNumber),
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.ResourceCapacity));
                        }
                        else
                        {
                            filter += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn,
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.MissingOperationNumber));
                        }

                        // Without an explicit order, lines come back in visual order, the same
                        // default that ProdOrderLineQuery uses.
                        if (BxCoreUtility.IsEmpty(orderBy))
                        {
                            orderBy = BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.ProductionOrders_Lines.VisualOrderSBOColumn);
                        }

                        BxPPSDataSet.ProductionOrders_LinesDataTable poLinesTable = tx.QueryDataTable<BxPPSDataSet.ProductionOrders_LinesDataTable>(filter, orderBy);
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList poLinesObjectList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList();
                        poLinesObjectList.LoadFromDataTableWithAllProperties(poLinesTable);
                        BxPPSDataSet.ClearDisposeNullDataTable(poLinesTable);

                        // Transient fields are filled only when requested and when at least one
                        // line exists, so no IN clause is built from empty lists.
                        if ((fillTransFields) && (poLinesObjectList != null) && (poLinesObjectList.Count > 0))
                        {
                            // Distinct document entries and distinct item codes are gathered so
                            // that each production order and each item is fetched once. The "main
                            // product" codes collected here are the lines' own ItemNoSBO values,
                            // not the items of the production orders.
                            List<Int32> docEntries = new List<Int32>();
                            List<string> mainProductCodes = new List<string>();
                            foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow po in poLinesObjectList)
                            {
                                if (!docEntries.Contains(po.DocumentAbsoluteEntrySBO))
                                    docEntries.Add(po.DocumentAbsoluteEntrySBO);
                                if (!mainProductCodes.Contains(po.ItemNoSBO))
                                    mainProductCodes.Add(po.ItemNoSBO);
                            }

                            // One query fetches every referenced production order, which is then
                            // keyed by AbsoluteEntrySBO; each line finds its order through its
                            // DocumentAbsoluteEntrySBO.
                            var productionOrders = ProdOrderQueryTable(tx, BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, docEntries), null);

                            BxDictionary<Int32, BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrdersObjectRow> productionOrdersDictionary = new BxDictionary<Int32, BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrdersObjectRow>();
                            foreach(var productionOrder in productionOrders)
                            {
                                productionOrdersDictionary.Add(productionOrder.AbsoluteEntrySBO, productionOrder);
                            }

                            BxPPSDataSet.ItemsDataTable mainProducts = ItemsQueryByItemCodes(tx, mainProductCodes);
                            // Item codes are compared with
                            // BxCoreUtility.DictionaryEqualityComparer, the same comparer the
                            // supplier lookup below uses.
                            BxDictionary<string, BxPPSDataSet.ItemsRow> mainProductsDictionary = new BxDictionary<string, BxPPSDataSet.ItemsRow>(BxCoreUtility.DictionaryEqualityComparer);
                            foreach (BxPPSDataSet.ItemsRow mainProduct in mainProducts)
                            {
                                mainProductsDictionary.Add(mainProduct.ItemCodeSBO, mainProduct);
                            }

                            foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow poLine in poLinesObjectList)
                            {
                                // MainProductCodeTrans and DocNumberTrans come from the line's
                                // production order. ItemNameTrans comes from the line's own item
                                // and falls back to "" when the lookup yields null.
                                var productionOrder = productionOrdersDictionary[poLine.DocumentAbsoluteEntrySBO];
                                poLine.MainProductCodeTrans = productionOrder.ItemNoSBO;
                                poLine.DocNumberTrans = productionOrder.DocumentNumberSBO;

                                var mainArtikel = mainProductsDictionary[poLine.ItemNoSBO];
                                poLine.ItemNameTrans = mainArtikel == null ? "" : mainArtikel.ItemNameSBO;
                            }
                        }

                        return poLinesObjectList;
                    }

                /// <summary>
                /// Loads the operation suppliers for filter and orderBy and fills SupplierNameTrans
                /// from business partners. Supplier codes are deduplicated and fetched in a single
                /// IN query. If there are no codes, an empty partner table is used, so the loops
                /// below do nothing.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectList ProdOrderOperationSuppliersQuery(BxIDALTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.ProductionOrderOperationSuppliersDataTable table = tx.QueryDataTable<BxPPSDataSet.ProductionOrderOperationSuppliersDataTable>(filter, orderBy);
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectList suppliersObjectList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectList();
                        suppliersObjectList.LoadFromDataTableWithAllProperties(table);

                        List<string> supplierCodes = new List<string>();
                        foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectRow singleSupplier in suppliersObjectList)
                        {
                            string supplierCode = singleSupplier.SupplierCode;
                            if (!supplierCodes.Contains(supplierCode))
                                supplierCodes.Add(supplierCode);
                        }
                        
                        BxPPSDataSet.BusinessPartnersDataTable supplierTable = new BxPPSDataSet.BusinessPartnersDataTable();
                        if (supplierCodes.Count > 0)
                        {
                            supplierTable = tx.QueryDataTable<BxPPSDataSet.BusinessPartnersDataTable>(BxCoreUtility.ClauseIN(BxPPSDataSet.Me.BusinessPartners.CardCodeColumn, supplierCodes), orderBy: null);
                        }

                        // The ContainsKey check keeps only the first partner row for each card
                        // code.
                        BxDictionary<string, BxPPSDataSet.BusinessPartnersRow> supplierDictionary = new BxDictionary<string, BxPPSDataSet.BusinessPartnersRow>(BxCoreUtility.DictionaryEqualityComparer);
                        foreach (BxPPSDataSet.BusinessPartnersRow supplier in supplierTable)
                        {
                            if ((!supplierDictionary.ContainsKey(supplier.CardCodeSBO)))
                                supplierDictionary.Add(supplier.CardCodeSBO, supplier);
                        }

                        // A supplier whose code has no matching partner keeps whatever
                        // SupplierNameTrans it already had.
                        foreach (BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectRow singleSupplier in suppliersObjectList)
                        {
                            BxPPSDataSet.BusinessPartnersRow supplier;
                            if ((supplierDictionary.TryGetValue(singleSupplier.SupplierCode, out supplier)))
                                singleSupplier.SupplierNameTrans = supplier.CardNameSBO;
                        }

                        return suppliersObjectList;
                    }



                /// <summary>
                /// Fills the purchase order line materials for filter and orderBy through a
                /// BxDataTableAdapter, then sets MaterialNameTrans on each row from its item. The
                /// item lookup is a separate ItemsQuery per row. A row whose MaterialCode matches
                /// no item keeps its name unset.
                /// </summary>
                public BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineMaterialsDataTable PurchaseOrderLineMaterialsQuery(BxIADONETTransaction tx, String filter, String orderBy)
                    {
                        BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineMaterialsDataTable sourceTable = BxPPSDataSets.BxPPSDataSet.Me.NewPurchaseOrderLineMaterialsDataTable();

                        BxDataTableAdapter purchaseOrderLineMaterialsAdapter = new BxDataTableAdapter(tx, sourceTable, filter, orderBy);
                        int count = purchaseOrderLineMaterialsAdapter.Fill();

                        foreach (BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineMaterialsRow row in sourceTable)
                        {
                            // The material code is quoted with ToSQLString and compared with
                            // ItemCodeColumn; the first matching item supplies the name.
                            BxPPSDataSets.BxPPSDataSet.ItemsDataTable itemsTable = ItemsQuery(tx, BxPPSDataSets.BxPPSDataSet.Me.Items.ItemCodeColumn.ColumnName + @" = " + BxCoreUtility.ToSQLString(row.MaterialCode), null);

                            if (itemsTable.Rows.Count > 0)
                            {
                                row.MaterialNameTrans = itemsTable[0].ItemNameSBO;
                            }
                        }

                        return sourceTable;
                    }

                /// <summary>
                /// Follows the same pattern as the materials query, but for products: each row's
                /// ProductCode is looked up in Items with its own query, and ProductNameTrans is
                /// set from the first match.
                /// </summary>
                public BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineProductsDataTable PurchaseOrderLineProductsQuery(BxIADONETTransaction tx, String filter, String orderBy)
                    {
                        BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineProductsDataTable sourceTable = BxPPSDataSets.BxPPSDataSet.Me.NewPurchaseOrderLineProductsDataTable();

                        BxDataTableAdapter purchaseOrderLineProductsAdapter = new BxDataTableAdapter(tx, sourceTable, filter, orderBy);
                        int count = purchaseOrderLineProductsAdapter.Fill();

                        foreach (BxPPSDataSets.BxPPSDataSet.PurchaseOrderLineProductsRow row in sourceTable)
                        {
                            BxPPSDataSets.BxPPSDataSet.ItemsDataTable itemsTable = ItemsQuery(tx, BxPPSDataSets.BxPPSDataSet.Me.Items.ItemCodeColumn.ColumnName + @" = " + BxCoreUtility.ToSQLString(row.ProductCode), null);

                            if (itemsTable.Rows.Count > 0)
                            {
                                row.ProductNameTrans = itemsTable[0].ItemNameSBO;
                            }
                        }

                        return sourceTable;
                    }


                /// <summary>
                /// Returns the one operation supplier that matches filter, or null when none
                /// matches; several matches throw a localized exception naming the filter. Unlike
                /// ProdOrderOperationSuppliersQuery, it leaves SupplierNameTrans unset.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectRow ProdOrderOperationSupplierQuery(BxIADONETTransaction tx, string filter, string orderBy)
                    {
                        var table = tx.QueryDataTable<BxPPSDataSet.ProductionOrderOperationSuppliersDataTable>(filter, orderBy);
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectList supplierList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationSuppliersObjectList();
                        supplierList.LoadFromDataTableWithAllProperties(table);
                        BxPPSDataSet.ClearDisposeNullDataTable(table);

                        if ((supplierList.Count > 1))
                            throw new Exception(L.MoreThanOneSupplierFoundByFilterFormat(filter));

                        else if ((supplierList.Count == 1))
                            return supplierList[0];

                        else
                            return null;
                    }

                /// <summary>
                /// Single-line lookup that excludes resource capacity lines.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow ProdOrderLineQuery(BxIADONETTransaction tx, string filter, string orderBy)
                {
                    return ProdOrderLineQuery(tx, filter, orderBy, false);
                }
                /// <summary>
                /// Builds the same item-type restriction and visual-order default as
                /// ProdOrderLinesQuery, but expects at most one line. More than one throws a
                /// localized exception quoting the full filter, and none returns null. Transient
                /// fields are always filled for the line that is found.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow ProdOrderLineQuery(BxIADONETTransaction tx, string filter, string orderBy, bool withResources)
                    {
                        if (BxCoreUtility.IsEmpty(filter))
                        {
                            filter = string.Empty;
                        }
                        else
                        {
                            filter += " AND ";
                        }

                        if (withResources)
                        {
                            filter += BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn,
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.MissingOperationNumber),
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.ResourceCapacity));
                        }
                        else
                        {
                            filter += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.ItemTypeSBOColumn,
                                BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.MissingOperationNumber));
                        }

                        if (BxCoreUtility.IsEmpty(orderBy))
                        {
                            orderBy = BxCoreUtility.QDBColumnName(BxPPSDataSet.Me.ProductionOrders_Lines.VisualOrderSBOColumn);
                        }

                        BxPPSDataSet.ProductionOrders_LinesDataTable poLinesTable = tx.QueryDataTable<BxPPSDataSet.ProductionOrders_LinesDataTable>(filter, orderBy);
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList poLinesObjectList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectList();
                        poLinesObjectList.LoadFromDataTableWithAllProperties(poLinesTable);
                        BxPPSDataSet.ClearDisposeNullDataTable(poLinesTable);

                        if ((poLinesObjectList.Count > 1))
                            throw new Exception(L.MoreThanOneProductionOrderLineFoundByFilterFormat(filter));

                        else if ((poLinesObjectList.Count == 1))
                        {
                            BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrders_LinesObjectRow poLine = poLinesObjectList[0];
                            // The line's production order is fetched by DocEntry equal to the
                            // line's document entry. Besides its code and number, the order's
                            // ItemNameTrans is copied into MainProductNameTrans, which the list
                            // query leaves unset.
                            BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrdersObjectRow productionOrder = ProdOrderQuery(tx, BxPPSDataSet.Me.ProductionOrders.DocEntryColumn.ColumnName + " = " + BxCoreUtility.ToSQLString(poLine.DocumentAbsoluteEntrySBO), null);
                            poLine.MainProductCodeTrans = productionOrder.ItemNoSBO;
                            poLine.DocNumberTrans = productionOrder.DocumentNumberSBO;
                            poLine.MainProductNameTrans = productionOrder.ItemNameTrans;

                            // ItemNameTrans is taken from the first item whose code equals the
                            // line's ItemNoSBO; with no matching item it stays as loaded.
                            BxPPSDataSet.ItemsDataTable mainArtikelTable = ItemsQuery(tx, BxPPSDataSet.Me.Items.ItemCodeColumn.ColumnName + @" = " + BxCoreUtility.ToSQLString(poLine.ItemNoSBO), null);
                            if (mainArtikelTable.Rows.Count > 0)
                            {
                                poLine.ItemNameTrans = mainArtikelTable[0].ItemNameSBO;
                            }

                            return poLine;
                        }
                        else
                            return null;
                    }

                /// <summary>
                /// Plain load of production order operations for filter and orderBy, with no
                /// item-type restriction and no transient fields; an empty result gives an empty
                /// list.
                /// </summary>
                public BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationObjectList ProdOrderOperationsQuery(BxIDALTransaction tx, string filter, string orderBy)
                    {
                        BxPPSDataSet.ProductionOrderOperationDataTable table = tx.QueryDataTable<BxPPSDataSet.ProductionOrderOperationDataTable>(filter, orderBy);
                        BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationObjectList operationsObjectList = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductionOrderOperationObjectList();
                        operationsObjectList.LoadFromDataTableWithAllProperties(table);
                        BxPPSDataSet.ClearDisposeNullDataTable(table);

                        return operationsObjectList;
                    }

                #endregion
            }
    }
