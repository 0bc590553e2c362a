/*
 * Builds the rows of a material requirements report for planned and released production orders,
 * and answers a few related lookups. The main query joins order lines to their operations or
 * treats them as plain components, then merges both sets with one SQL union. The filter text is
 * built once from the query parameters and appended to both halves of the union. Rows are then
 * read one by one, optionally dropped by a work center range, and finally given an operation BxID
 * and a comma-separated work center list. Work center lookups are cached per order and per BxID so
 * that each one runs only once.
 */
namespace BxPPSDALModules
{
    using System;
    using System.Collections.Generic;
    using BxLibCore;
    using BxDALInterfaces;
    using BxPPSDataSets;
    using BxPPSDataSets.DataObjects;
    using static BxPPSDataSets.DataObjects.BxPPSDataObjectSet;
    using meta = BxPPSDataSets.BxPPSDataSet;
    using BxDALforADONET;
    using BxPPSLocalization;

    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {
        #region Queries

        public virtual ProductionOrders_LinesObjectList ProdOrderLinesDataQueryForMaterialRequirementsReport(BxIADONETTransaction tx, meta.QueryParameters parameters)
        {
            // Initialize resultset container
            ProductionOrders_LinesObjectList result = new ProductionOrders_LinesObjectList();

            // Build filter
            string sqlFilter = "";
            // With both flags set the two statuses are OR-ed in brackets so that later AND terms
            // bind correctly; with neither flag set no status term is added, and the fixed
            // "P.Status IN ('P', 'R')" in both queries still applies.
            if (parameters.IncludePlannedProdOrders && parameters.IncludeReleasedProdOrders)
            {
                sqlFilter += " (P.Status = 'P' or P.Status = 'R') ";
            }
            else 
            {
                if (parameters.IncludePlannedProdOrders) sqlFilter += "P.Status = 'P'";
                if (parameters.IncludeReleasedProdOrders) sqlFilter += "P.Status = 'R'";
            }
            // Each range filter is added when either bound is given, and an empty bound is passed
            // on to ClauseRange as it stands; every term after the first is joined with " AND ".
            if (!BxCoreUtility.IsEmpty(parameters.OperationFrom) || !BxCoreUtility.IsEmpty(parameters.OperationTo))
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                sqlFilter += BxCoreUtility.ClauseRange("O.ItemCode", parameters.OperationFrom, parameters.OperationTo);
            }
            if (!BxCoreUtility.IsEmpty(parameters.DateFrom) || !BxCoreUtility.IsEmpty(parameters.DateTo))
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                // The due date column name comes from the dataset metadata, so the filter follows
                // whatever database column that metadata names.
                sqlFilter += BxCoreUtility.ClauseRange(" M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn), parameters.DateFrom, parameters.DateTo);
            }
            if (!BxCoreUtility.IsEmpty(parameters.ProductFrom) || !BxCoreUtility.IsEmpty(parameters.ProductTo))
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                sqlFilter += BxCoreUtility.ClauseRange("P.ItemCode", parameters.ProductFrom, parameters.ProductTo);
            }
            // Document number and entry bounds count as set only when they are above zero, so 0
            // means "no bound".
            if (parameters.ProductionOrderDocNumFrom > 0 || parameters.ProductionOrderDocNumTo > 0)
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                sqlFilter += BxCoreUtility.ClauseRange("DocNum", parameters.ProductionOrderDocNumFrom, parameters.ProductionOrderDocNumTo);
            }
            if (parameters.ProductionOrderDocEntryFrom > 0 || parameters.ProductionOrderDocEntryTo > 0)
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                sqlFilter += BxCoreUtility.ClauseRange("P.DocEntry", parameters.ProductionOrderDocEntryFrom, parameters.ProductionOrderDocEntryTo);
            }
            if (!BxCoreUtility.IsEmpty(parameters.MaterialFrom) || !BxCoreUtility.IsEmpty(parameters.MaterialTo))
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                sqlFilter += BxCoreUtility.ClauseRange("M.ItemCode", parameters.MaterialFrom, parameters.MaterialTo);
            }
            // Any positive MaterialGroup ends the whole query with a localized exception before
            // any SQL runs.
            if (parameters.MaterialGroup > 0)
            {
                if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter += " AND ";
                throw new Exception(L.MaterialGroupFilteringNotImplementedYet);
            }
            // The leading " AND " lets the filter be appended directly after the fixed join
            // conditions that end both q1 and q2.
            if (!BxCoreUtility.IsEmpty(sqlFilter)) sqlFilter = " AND " + sqlFilter;
            
            
            // Load operation components
            string q1 = "select M.DocEntry as DocEntry, M.VisOrder as VisOrder, M.ItemCode as ItemCode, I1.ItemName as ItemName, " +
            " O.ItemCode as OpCode, I2.ItemName as OpName, M.PlannedQty as Qty, M.IssuedQty as IssuedQty, I1.InvntryUom as InvUoM, P.Status, M.wareHouse as WH, W.WhsName as WhsName, M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn) + " as " + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn) + ", M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueTimeColumn) + " as " + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueTimeColumn) + ", P.DocNum as DocNum, P.ItemCode as ProdCode, I3.ItemName as ProdName, O." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + " as " + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + " from WOR1 M, WOR1 O, OITM I1, OITM I2, OWHS W, OWOR P, OITM I3 where (M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.OperationReferenceColumn) + " = O." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + " or (M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.OperationReferenceColumn) + " IS NULL " +
                " and M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + " = O." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + ") ) " +
                " and M.DocEntry = O.DocEntry and I1." + BxCoreUtility.DBColumnName(meta.Me.Items.ItemRoleColumn) + " <> " + BxCoreUtility.ToSQLString(meta.VVItemRole.ToInt(meta.VVItemRoleEnum.Operation)) + " and M.ItemCode = I1.ItemCode and O.ItemCode = I2.ItemCode and M.wareHouse = W.WhsCode and P.Status IN ('P', 'R') and M.DocEntry = P.DocEntry and P.ItemCode = I3.ItemCode and (M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " = " + BxCoreUtility.IntToSQLString(meta.VVBOMRowType.ToInt(meta.VVBOMRowTypeEnum.Operation)) + " or M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " = " + BxCoreUtility.IntToSQLString(meta.VVBOMRowType.ToInt(meta.VVBOMRowTypeEnum.SupplierOperation)) + ")" + 
                sqlFilter;
            
            // Load non operation components
            string q2 = "select M.DocEntry as DocEntry, M.VisOrder as VisOrder, M.ItemCode as ItemCode, I1.ItemName as ItemName, " +
                " '' as OpCode, '' as OpName, M.PlannedQty as Qty, M.IssuedQty as IssuedQty, I1.InvntryUom as InvUoM, P.Status, M.wareHouse as WH, W.WhsName as WhsName, M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn) + " as " + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn) + ", M." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueTimeColumn) + " as " + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueTimeColumn) + ", P.DocNum as DocNum, P.ItemCode as ProdCode, I3.ItemName as ProdName, '' as " +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn) + " from WOR1 M, OITM I1, OWHS W, OWOR P, OITM I3" +
                (BxCoreUtility.DBTYPE_HANA ? " where M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " IS NULL" : " where (M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " IS NULL OR M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " = '' OR M." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.RowTypeColumn) + " = '-')") +
                " and I1." + BxCoreUtility.DBColumnName(meta.Me.Items.ItemRoleColumn) + " <> " + BxCoreUtility.ToSQLString(meta.VVItemRole.ToInt(meta.VVItemRoleEnum.Operation)) + " and M.ItemCode = I1.ItemCode " +
                " and M.wareHouse = W.WhsCode and P.Status IN ('P', 'R') and M.DocEntry = P.DocEntry and P.ItemCode = I3.ItemCode" +
                sqlFilter.Replace("O.ItemCode", "M.ItemCode");

            // Merge
            string q3 = "order by 1,2";
            // UNION drops identical rows from the two halves, and "order by 1,2" sorts by DocEntry
            // and then VisOrder, the first two selected columns.
            string sql = q1 + " union " + q2 + " " + q3;
            using (TxISQLRecordset rs = tx.GetRecordset(sql))
            {
                while (!rs.EoF)
                {
                    ProductionOrders_LinesObjectRow r = new ProductionOrders_LinesObjectRow();
                    r.ItemNoSBO = rs.GetFieldString("ItemCode");
                    r.ItemNameTrans = rs.GetFieldString("ItemName");
                    r.WarehouseSBO = rs.GetFieldString("WH");
                    r.WarehouseNameTrans = rs.GetFieldString("WhsName");
                    // Quantities are read as double and converted to decimal for the row's decimal
                    // properties.
                    r.PlannedQuantitySBO = BxCoreUtility.DoubleToDecimal(rs.GetFieldDouble("Qty"));
                    r.IssuedQuantitySBO = BxCoreUtility.DoubleToDecimal(rs.GetFieldDouble("IssuedQty"));
                    r.InventoryUoMTrans = rs.GetFieldString("InvUoM");
                    // The BxID is kept in a local variable for the work center lookup below; for
                    // q2 rows it is the empty string.
                    string BxID = rs.GetFieldString(BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.BxIDColumn));
                    r.BxID = BxID;
                    r.OperationCodeTrans = rs.GetFieldString("OpCode");
                    r.OperationNameTrans = rs.GetFieldString("OpName");
                    r.DocumentAbsoluteEntrySBO = rs.GetFieldInt("DocEntry");
                    r.DocNumberTrans = rs.GetFieldInt("DocNum");
                    r.LineNumberSBO = rs.GetFieldInt("VisOrder");
                    r.MainProductCodeTrans = rs.GetFieldString("ProdCode");
                    r.MainProductNameTrans = rs.GetFieldString("ProdName");
                    r.DueDate = rs.GetFieldDate(BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueDateColumn));
                    r.DueTime = rs.GetFieldTime(BxCoreUtility.DBColumnName(meta.Me.ProductionOrders_Lines.DueTimeColumn));

                    // Filter out components not on work center
                    if (!BxCoreUtility.IsEmpty(parameters.WorkCenterFrom) || !BxCoreUtility.IsEmpty(parameters.WorkCenterTo))
                    {
                        // The lowest of the operation's work centers from WorkCenterFrom on: the row is in range when any of them is
                        foreach (meta.WorkCenterRow wc in WorkCentersQueryForProdOrderOperation(tx, BxID))
                            if (wc.Code.CompareTo(parameters.WorkCenterFrom ?? "") >= 0 && (r.WorkCenterTrans == null || wc.Code.CompareTo(r.WorkCenterTrans) < 0)) r.WorkCenterTrans = wc.Code;
                        // A null here means none of the operation's work centers is at or above
                        // WorkCenterFrom. For example, with centers "A", "C" and "E" and a range
                        // of "B" to "D", the loop picks "C" and the row is kept; with
                        // WorkCenterFrom "F" the row is skipped.
                        if (r.WorkCenterTrans == null)
                        {
                            // The recordset must be advanced before each continue, or the loop
                            // would read the same record again and never end.
                            rs.MoveNext();
                            continue;
                        }

                        // Filter from
                        if (!BxCoreUtility.IsEmpty(parameters.WorkCenterFrom))
                        {
                            if (r.WorkCenterTrans.CompareTo(parameters.WorkCenterFrom) < 0)
                            {
                                rs.MoveNext();
                                continue;
                            }
                        }

                        // Filter to
                        if (!BxCoreUtility.IsEmpty(parameters.WorkCenterTo))
                        {
                            // The upper bound is checked against the chosen lowest center, so the
                            // row stays only when that center is at or below WorkCenterTo.
                            if (r.WorkCenterTrans.CompareTo(parameters.WorkCenterTo) > 0)
                            {
                                rs.MoveNext();
                                continue;
                            }
                        }
                    }

                    // Fill constant values
                    r.MilestoneType = meta.VVMilestoneTypeEnum.NoMilestone;
                    // Every report row is marked as having no milestone and as issued by
                    // backflush, whatever the order line holds.
                    r.ProductionOrderIssueTypeSBO = meta.VVIssueMethodEnum.Backflush;

                    // The row is added only after all work center checks pass, and the recordset
                    // is then advanced for the next pass.
                    result.Add(r);
                    rs.MoveNext();
                }
            }

            // Load operation code cache
            BxDictionary<int, ProductionOrders_LinesObjectRow> prodOrderLastOperationCodeCache = new BxDictionary<int, ProductionOrders_LinesObjectRow>();
            // The caches are keyed by order DocEntry and by operation BxID. A null last-operation
            // result is stored as well, so ContainsKey stops that order from being queried again.
            BxDictionary<string, meta.WorkCenterDataTable> bxIDToWorkCentersCache = new BxDictionary<string, meta.WorkCenterDataTable>();

            // Find operation components for material rows (no operation row)
            // that correspond to operation itself
            foreach (ProductionOrders_LinesObjectRow r in result)
            {
                // The operation code equals the item code when q1 joined a line with no operation
                // reference to itself. Such rows take the BxID of the order's last operation, or
                // an empty BxID when the order has none. q2 rows have an empty OpCode and are not
                // affected.
                if (r.OperationCodeTrans == r.ItemNoSBO)  // No Operation Reference On Material
                {
                    // Find material for operation itself
                    if (!prodOrderLastOperationCodeCache.ContainsKey(r.DocumentAbsoluteEntrySBO)) prodOrderLastOperationCodeCache.Add(r.DocumentAbsoluteEntrySBO, ProdOrderLineGetLastOperationForDocEntry(tx, r.DocumentAbsoluteEntrySBO));
                    if (prodOrderLastOperationCodeCache[r.DocumentAbsoluteEntrySBO] != null)
                    {
                        r.BxID = prodOrderLastOperationCodeCache[r.DocumentAbsoluteEntrySBO].BxID;
                    }
                    else
                    {
                        r.BxID = "";
                    }
                }

                // WorkCenterList
                if (!BxCoreUtility.IsEmpty(r.BxID))
                {
                    // Load work centers for BxID
                    string workCenterListTrans = "";
                    if (!bxIDToWorkCentersCache.ContainsKey(r.BxID)) bxIDToWorkCentersCache.Add(r.BxID, WorkCentersQueryForProdOrderOperation(tx, r.BxID));
                    foreach (meta.WorkCenterRow wc in bxIDToWorkCentersCache[r.BxID])
                    {
                        // The codes are joined with ", " in the order the cached table returns
                        // them.
                        if (!BxCoreUtility.IsEmpty(workCenterListTrans)) workCenterListTrans += ", ";
                        workCenterListTrans += wc.Code;
                    }

                    // Double check workCenterListTrans length does not exceed column max size
                    int workCenterListTransMaxSize = BxCoreUtility.GetDataColumnMaxLength(meta.Me.ProductionOrders_Lines.WorkCenterListTransColumn); 
                    // The list is cut to the column's maximum length. For example, with a maximum
                    // of 10, "WC01, WC02, WC03" (16 characters) becomes "WC01, WC02".
                    if (workCenterListTrans.Length > workCenterListTransMaxSize) workCenterListTrans = workCenterListTrans.Substring(0, workCenterListTransMaxSize);
                    r.WorkCenterListTrans = workCenterListTrans;
                }
                else
                {
                    // Non operation components could not have work center
                    r.WorkCenterListTrans = "";
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the work centers allocated to the resource requirements of one production order
        /// operation, counting only allocations with resource type 1. It collects the distinct work
        /// center codes, then loads their full rows through WorkCentersQueryByWorkCenterCodes.
        /// </summary>
        public virtual meta.WorkCenterDataTable WorkCentersQueryForProdOrderOperation(BxIADONETTransaction tx, string bxID)
        {
            meta.WorkCenterDataTable result;
            string sql = "select W." + BxCoreUtility.DBColumnName(meta.Me.WorkCenter.CodeColumn) + " as WCCode, W." + BxCoreUtility.DBColumnName(meta.Me.WorkCenter.NameColumn) + " as WCName, R." +
                BxCoreUtility.DBColumnName(meta.Me.ProductionOrderOperationResourceRequirements.ProductionOrderOperationIDColumn) + " from " +
                BxCoreUtility.QDBTableName(meta.Me.ResourceAllocation) + " A, " +
                BxCoreUtility.QDBTableName(meta.Me.ProductionOrderOperationResourceRequirements) + " R, " + BxCoreUtility.QDBTableName(meta.Me.WorkCenter) + " W " +
                " where A." + BxCoreUtility.DBColumnName(meta.Me.ResourceAllocation.RequirementCodeColumn) + " = R.Code and A." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrderOperationResourceRequirements.ResourceTypeColumn) + " = 1" +
                " and A." + BxCoreUtility.DBColumnName(meta.Me.ResourceAllocation.WorkCenterCodeColumn) + " = W.Code and R." + BxCoreUtility.DBColumnName(meta.Me.ProductionOrderOperationResourceRequirements.ProductionOrderOperationIDColumn) + " = " + BxCoreUtility.ToSQLString(bxID);
            List<string> workCenterCodes = new List<string>();
            using (TxISQLRecordset rs = tx.GetRecordset(sql))
            {
                while (!rs.EoF)
                {
                    string wcCode = rs.GetFieldString("WCCode");
                    // Duplicate codes from several allocations are skipped with List.Contains,
                    // which keeps the order in which codes were first seen.
                    if (!workCenterCodes.Contains(wcCode)) workCenterCodes.Add(wcCode);
                    rs.MoveNext();
                }
            }
            // With no codes, an empty new table is returned and the lookup by codes is not called.
            if (workCenterCodes.Count > 0)
                result = WorkCentersQueryByWorkCenterCodes(tx, workCenterCodes);
            else 
                result = meta.Me.NewWorkCenterDataTable();
            return result;
        }

        /// <summary>
        /// Returns the Project of the production order with the given DocEntry. It returns null
        /// when no order matches or when any exception is raised, because the catch swallows every
        /// error.
        /// </summary>
        public virtual string ProdOrderProjectCode(BxIADONETTransaction tx, int docEntry)
        {
            string clause = meta.Me.ProductionOrders.DocEntryColumn.ColumnName + " = " + BxCoreUtility.ToSQLString(docEntry);

            string r = null;
            try
            {
                // The clause uses the metadata column's ColumnName and a SQL literal built from
                // docEntry.
                using (TxADONETRecordset rs = new TxADONETRecordset(tx, "SELECT Project FROM OWOR WHERE " + clause))
                {
                    if (!rs.EoF)
                    {
                        r = rs.GetFieldString("Project");
                    }
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return r;
        }

        /// <summary>
        /// Returns the given scenario codes ordered by the latest top order line due date within
        /// each scenario. For example, a scenario with lines due on days 3 and 10 sorts by day 10,
        /// after a scenario whose only line is due on day 5. Codes with no reference rows are
        /// missing from the result, and GROUP BY returns each code only once.
        /// </summary>
        public virtual List<string> OrderScenariosByDueDate(BxIADONETTransaction tx, List<string> scenarioCodes)
        {
            string sql = "SELECT " + BxCoreUtility.DBColumnName(meta.Me.OrderRecomTopOrderLinesReference.MTOScenarioColumn) + " AS Scenario " +
                " FROM " + BxCoreUtility.QDBTableName(meta.Me.OrderRecomTopOrderLinesReference) +
                " WHERE " + BxCoreUtility.ClauseIN(meta.Me.OrderRecomTopOrderLinesReference.MTOScenarioColumn, scenarioCodes) + " GROUP BY " +
                BxCoreUtility.DBColumnName(meta.Me.OrderRecomTopOrderLinesReference.MTOScenarioColumn) + " ORDER BY MAX(" +
                BxCoreUtility.DBColumnName(meta.Me.OrderRecomTopOrderLinesReference.TopOrderLineDueDateColumn) + ")";
            List<string> result = new List<string>();
            using (TxISQLRecordset rs = tx.GetRecordset(sql))
            {
                while (!rs.EoF)
                {
                    string scenario = rs.GetFieldString("Scenario");
                    result.Add(scenario);
                    rs.MoveNext();
                }
            }
            return result;
        }
        #endregion
    }
}
