/*
 * Reads production master data and inventory allocations from the company database and duplicates
 * items through the DI API. Most lookups build a filter from typed column helpers (ClauseEQ,
 * ClauseIN) and pass it to the transaction's QueryDataTable or to a BxDataTableAdapter.
 * Allocation, item-name and item-group reads instead run raw SQL through GetRecordset and step
 * through the recordset until EoF. Single-row getters throw when more than one row matches and
 * return null, 0 or NULL_Int when none does. Some results are copied into data-object rows or
 * lists, after which the source table is released with ClearDisposeNullDataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforSBODIAPI;
using SAPbobsCOM;
using BxLibCore;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using BxDALforADONET;
using BxDALInterfaces;
using BxLocalization;
using BxPPSLocalization;
using System.Runtime.Remoting.Messaging;
using TxDataSets;
using System.Xml;
using System.Data.SqlClient;
using BxDataSetsInterfaces;
using System.IO;
using System.Data.Common;

namespace BxPPSDALModules
{
    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {
        #region BatchNumbers

        /// <summary>
        /// Sums the allocated quantity of each batch of one item, keyed by the batch DistNumber.
        /// ITL1 is joined to OBTN on item code plus system number, and rows with zero allocation
        /// are filtered out in SQL. The item code is quoted with StringToSQLString before it is
        /// concatenated into the statement. An item with no allocations yields an empty dictionary.
        /// </summary>
        public virtual BxDictionary<string, decimal> BatchNumberGetAllocatedQuantities(BxIADONETTransaction tx, string itemCode)
        {
            string sql = "SELECT OBTN.DistNumber, SUM(AllocQty) as AllocQty from ITL1 JOIN OBTN ON ITL1.ItemCode = OBTN.ItemCode AND ITL1.SysNumber = OBTN.SysNumber WHERE ITL1.ItemCode = " + BxCoreUtility.StringToSQLString(itemCode) + " AND AllocQty <> 0 GROUP BY OBTN.DistNumber";
            var R = new BxDictionary<string, decimal>();
            using (var rs = tx.GetRecordset(sql))
            {
                while (!rs.EoF)
                {
                    string batchNum = rs.GetFieldString("DistNumber");
                    decimal qtyAlloc = rs.GetFieldDecimal("AllocQty");
                    // The query already groups by DistNumber, so each key normally arrives once;
                    // adding to an existing entry keeps repeated keys summed rather than making
                    // Add throw.
                    if (R.ContainsKey(batchNum)) R[batchNum] += qtyAlloc;
                    else R.Add(batchNum, qtyAlloc);
                    rs.MoveNext();
                }
            }
            return R;
        }

        /// <summary>
        /// Returns, for each line of one document (ApplyType plus ApplyEntry), the batches and
        /// quantities still tied to it. HAVING keeps only groups whose net ITL1.Quantity is zero,
        /// so the reported Quantity equals the absolute allocated sum. Example: entries of +5 and
        /// -5 with AllocQty 3 give 0 + 3 = 3. Groups whose sum is 0 are dropped.
        /// </summary>
        public virtual BxDictionary<int, List<KeyValuePair<string, decimal>>> BatchNumberGetAllocatedQuantitiesForDocument(BxIADONETTransaction tx, int docEntry, int docLine, int docType)
        {
            // calcolo delle quantità impegnate per calcolo impegnato lotti a livello di materiali
            var whereClause = "OITL.ApplyType = " + docType.ToSQLString() + " AND OITL.ApplyEntry = " + docEntry.ToSQLString();
            // A negative docLine leaves the line filter off, so every line of the document is
            // returned, each under its own key.
            if (docLine >= 0) whereClause += " AND OITL.ApplyLine = " + docLine.ToSQLString();
            var sqlConsBatchAlloc = @"SELECT OITL.ApplyLine, OBTN.DistNumber as BatchNum, (ABS(SUM(ITL1.Quantity)) + ABS(SUM(ITL1.AllocQty))) as Quantity 
    FROM dbo.ITL1 INNER JOIN dbo.OITL ON ITL1.LogEntry = OITL.LogEntry 
    INNER JOIN dbo.OBTN ON ITL1.ItemCode = OBTN.ItemCode AND ITL1.SysNumber = OBTN.SysNumber 
    WHERE " + whereClause + @"
    GROUP BY OBTN.DistNumber, OITL.ApplyEntry, OITL.ApplyLine, OITL.ApplyType
    HAVING SUM(ITL1.Quantity) = 0 AND (ABS(SUM(ITL1.Quantity)) + ABS(SUM(ITL1.AllocQty))) > 0
    ORDER BY OITL.ApplyLine, OBTN.DistNumber";

            using (var rs = tx.GetRecordset(sqlConsBatchAlloc))
            {
                var R = new BxDictionary<int, List<KeyValuePair<string, decimal>>>();
                // The list is reused across rows, and a new one is created only when a line first
                // appears. This works because ORDER BY ApplyLine makes all rows of one line arrive
                // together. The ordering and this grouping must change together.
                var batchQtys = new List<KeyValuePair<string, decimal>>();
                while (!rs.EoF)
                {
                    var line = rs.GetFieldInt("ApplyLine");
                    if (!R.ContainsKey(line))
                    {
                        batchQtys = new List<KeyValuePair<string, decimal>>();
                        R.Add(line, batchQtys);
                    }

                    // Each line's entries keep the query's DistNumber order.
                    batchQtys.Add(new KeyValuePair<string, decimal>(rs.GetFieldString("BatchNum"), rs.GetFieldDecimal("Quantity")));
                    rs.MoveNext();
                }
                return R;
            }
        }

        #endregion BatchNumbers

        #region SerialNumbers

        /// <summary>
        /// Same calculation as the batch version, but it joins OSRN and keys each entry by serial
        /// DistNumber. With serials each group is one serial, so quantities are usually 1. Rows
        /// come back ordered by ApplyLine, which the list-reuse below depends on.
        /// </summary>
        public virtual BxDictionary<int, List<KeyValuePair<string, decimal>>> SerialNumberGetAllocatedQuantitiesForDocument(BxIADONETTransaction tx, int docEntry, int docLine, int docType)
        {
            // calcolo delle quantità impegnate per calcolo impegnato numeri di serie a livello di materiali
            var whereClause = "OITL.ApplyType = " + docType.ToSQLString() + " AND OITL.ApplyEntry = " + docEntry.ToSQLString();
            if (docLine >= 0) whereClause += " AND OITL.ApplyLine = " + docLine.ToSQLString();
            var sqlConsBatchAlloc = @"SELECT OITL.ApplyLine, OSRN.DistNumber as SerNum, (ABS(SUM(ITL1.Quantity)) + ABS(SUM(ITL1.AllocQty))) as Quantity 
    FROM dbo.ITL1 INNER JOIN dbo.OITL ON ITL1.LogEntry = OITL.LogEntry 
    INNER JOIN dbo.OSRN ON ITL1.ItemCode = OSRN.ItemCode AND ITL1.SysNumber = OSRN.SysNumber 
    WHERE " + whereClause + @"
    GROUP BY OSRN.DistNumber, OITL.ApplyEntry, OITL.ApplyLine, OITL.ApplyType
    HAVING SUM(ITL1.Quantity) = 0 AND (ABS(SUM(ITL1.Quantity)) + ABS(SUM(ITL1.AllocQty))) > 0
    ORDER BY OITL.ApplyLine, OSRN.DistNumber";

            using (var rs = tx.GetRecordset(sqlConsBatchAlloc))
            {
                var R = new BxDictionary<int, List<KeyValuePair<string, decimal>>>();
                // The list is reused while rows of the same ApplyLine keep arriving; a fresh list
                // is made at the first row of each new line.
                var batchQtys = new List<KeyValuePair<string, decimal>>();
                while (!rs.EoF)
                {
                    var line = rs.GetFieldInt("ApplyLine");
                    if (!R.ContainsKey(line))
                    {
                        batchQtys = new List<KeyValuePair<string, decimal>>();
                        R.Add(line, batchQtys);
                    }

                    batchQtys.Add(new KeyValuePair<string, decimal>(rs.GetFieldString("SerNum"), rs.GetFieldDecimal("Quantity")));
                    rs.MoveNext();
                }
                return R;
            }
        }

        /// <summary>
        /// Resolves the system serial number from an internal serial number plus item code through
        /// the DI API transaction. It returns 0 when nothing matches and throws when more than one
        /// row matches.
        /// </summary>
        public virtual int SerialNumberGetSystemSerialByNumberAndItemCode(BxISBODITransaction tx, string serialNumber, string itemCode)
        {
            // This empty table only supplies the column objects used to build the clause; it is
            // replaced by the query result below.
            var dt = BxPPSDataSet.Me.NewSerialNumbersDataTable();
            var w = dt.InternalSerialNumberSBOColumn.ClauseEQ(serialNumber) + " AND " + dt.ItemCodeSBOColumn.ClauseEQ(itemCode);
            dt = tx.QueryDataTable<BxPPSDataSet.SerialNumbersDataTable>(w, null);
            if (dt == null || dt.Count <= 0) return 0;
            if (dt.Count != 1) throw new Exception(L.MoreThanOneSerialNumbersFoundForSerialAndItemFormat(serialNumber, itemCode));
            return dt[0].SystemSerialNumberSBO;
        }


        #endregion SerialNumbers

        #region Queries

        public virtual BxPPSDataSet.ItemsDataTable ItemsQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            return tx.QueryDataTable<BxPPSDataSet.ItemsDataTable>(filter, orderBy);
        }

        /// <summary>restituzione di un set di articoli data una lista di ItemCode</summary>
        public virtual BxPPSDataSet.ItemsDataTable ItemsQueryByItemCodes(BxIDALTransaction tx, List<string> itemCodes)
        {
            // A null or empty list returns an empty table without querying, so no IN clause with
            // an empty value list is ever built.
            if (itemCodes == null || itemCodes.Count == 0) return BxPPSDataSet.Me.NewItemsDataTable();

            var filter = BxPPSDataSet.Me.Items.ItemCodeSBOColumn.ClauseIN(itemCodes);
            // Results are ordered by item code.
            var orderBy = BxPPSDataSet.Me.Items.ItemCodeSBOColumn.QDBColumnName();
            return ItemsQuery(tx, filter, orderBy);
        }

        /// <summary>
        /// Looks up one item by exact code. With no match it throws or returns null, depending on
        /// throwExceptionIfNotFound. More than one match always throws, whatever the flag.
        /// </summary>
        public virtual BxPPSDataSet.ItemsRow ItemsGetByKey(BxIDALTransaction tx, string itemCode, bool throwExceptionIfNotFound)
        {
            var dt = ItemsQuery(tx, ClauseEQ(BxPPSDataSet.Me.Items.ItemCodeSBOColumn, itemCode), null);
            if (dt.Count == 0)
            {
                if (throwExceptionIfNotFound) throw new Exception(L.ItemNotFoundForCodeFormat(itemCode));
                else return null;
            }
            if (dt.Count > 1) throw new Exception(L.MoreThanOneItemsFoundForFormat(itemCode));
            return dt[0];
        }

        /// <summary>
        /// Reads only the item name with a direct SELECT. Only the first row is used, and no
        /// duplicate check is made. With no row and the flag false, it returns null.
        /// </summary>
        public virtual string ItemGetNameByItemCode(BxIDALTransaction tx, string itemCode, bool throwExceptionIfNotFound)
        {
            string itemName = null;
            string sql = "SELECT " + BxPPSDataSet.Me.Items.ItemNameSBOColumn.DBColumnName() + " FROM " + BxPPSDataSet.Me.Items.QDBTableName() + " WHERE " + BxPPSDataSet.Me.Items.ItemCodeSBOColumn.ClauseEQ(itemCode);
            using (var rs = tx.GetRecordset(sql))
            {
                if (!rs.EoF) { itemName = rs.GetFieldString(BxPPSDataSet.Me.Items.ItemNameSBOColumn.DBColumnName()); }
                else { if (throwExceptionIfNotFound) throw new Exception(L.ItemNotFoundForCodeFormat(itemCode)); }
            }
            return itemName;
        }

        /// <summary>restituzione di un set di Dipendenti data una lista di EmployeeID</summary>
        public virtual BxPPSDataSet.EmployeesDataTable EmployeesQueryByEmployeeIDs(BxIADONETTransaction tx, List<string> employeeIDs)
        {
            // Converts the string IDs with IntParse and drops duplicates, keeping first-seen
            // order. Example: "3","3","7" becomes [3, 7]. The int overload then runs the query.
            var ids = new List<int>();
            foreach (string s in employeeIDs)
            {
                var i = s.IntParse();
                if (!ids.Contains(i)) ids.Add(i);
            }
            return EmployeesQueryByEmployeeIDs(tx, ids);
        }

        public virtual BxPPSDataSet.EmployeesDataTable EmployeesQueryByEmployeeIDs(BxIADONETTransaction tx, List<int> employeeIDs)
        {
            string filter = null;
            // An empty ID list skips the database and returns a new empty Employees table;
            // otherwise rows are ordered by employee ID.
            if (employeeIDs.Count > 0)
            {
                filter = BxPPSDataSet.Me.Employees.EmployeeIDSBOColumn.ClauseIN(employeeIDs);
                string orderBy = BxPPSDataSet.Me.Employees.EmployeeIDSBOColumn.QDBColumnName();
                return tx.QueryDataTable<BxPPSDataSet.EmployeesDataTable>(filter, orderBy);
            }
            else return BxPPSDataSet.Me.NewEmployeesDataTable();
        }

        /// <summary>restituzione di un set di Ubicazioni data una lista di Ubicazioni</summary>
        public virtual BxPPSDataSet.BinLocationsDataTable BinLocationsQueryByIDs(BxIADONETTransaction tx, List<int> binLocationsIDs)
        {
            string filter = null;
            // Same empty-list rule as the employee query: no IDs means an empty table and no
            // query. Otherwise rows are ordered by internal number.
            if (binLocationsIDs.Count > 0)
            {
                filter = BxPPSDataSet.Me.BinLocations.InternalNumberSBOColumn.ClauseIN(binLocationsIDs);
                string orderBy = BxPPSDataSet.Me.BinLocations.InternalNumberSBOColumn.QDBColumnName();
                return tx.QueryDataTable<BxPPSDataSet.BinLocationsDataTable>(filter, orderBy);
            }
            else return BxPPSDataSet.Me.NewBinLocationsDataTable();
        }

        /// <summary>Query sulla tabella OBTN</summary>
        public virtual BxPPSDataSet.BatchNumbersDataTable BatchNumbersQuery(BxIADONETTransaction tx, string filter, string orderBy)
        {
            // Fill runs the filter and order against OBTN directly on the fresh table; the row
            // count it returns is not used here.
            var dt = BxPPSDataSet.Me.NewBatchNumbersDataTable();
            new BxDataTableAdapter(tx, dt, filter, orderBy).Fill();
            return dt;
        }

        /// <summary>Query sulla tabella OSRN</summary>
        public virtual BxPPSDataSet.SerialNumbersDataTable SerialNumbersQuery(BxIADONETTransaction tx, string filter, string orderBy, bool showUnavailable)
        {
            var dt = BxPPSDataSet.Me.NewSerialNumbersDataTable();
            // When unavailable serials are hidden, an empty filter first becomes "1 = 1" so the
            // appended AND has a left operand. Example: "" becomes "1 = 1 AND OSRI.Status = 0 ".
            if (!showUnavailable && BxCoreUtility.IsEmpty(filter)) filter = "1 = 1";
            if (!showUnavailable) filter += " AND OSRI.Status = 0 ";
            new BxDataTableAdapter(tx, dt, filter, orderBy).Fill();
            // IsAllocatedTrans is computed with one SerialNumberGetIsAllocated call per returned
            // row, so cost grows with the row count.
            foreach (BxPPSDataSet.SerialNumbersRow dr in dt) dr.IsAllocatedTrans = SerialNumberGetIsAllocated(tx, dr);
            return dt;
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTrees_LinesObjectRow ProductTreesLineGet(BxIADONETTransaction tx, string filter, string orderBy)
        {
            // carica dal database il set di righe richieste, senza trasformazioni di valori.
            var dt = BxPPSDataSet.Me.NewProductTrees_LinesDataTable();
            // Fill returns the number of rows loaded, which decides the outcome: more than one
            // throws, exactly one is converted, zero returns null.
            int n = new BxDataTableAdapter(tx, dt, filter, orderBy).Fill();
            if (n > 1) throw new Exception(L.MoreThanOneProductTreesLineFoundByFilterFormat(filter));
            if (n == 1)
            {
                // crea una ProductTrees_LinesObjectList e carica i dati da dt, sostituendo e controllando il valore di tutte le colonne.
                var ol = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTrees_LinesObjectList();
                ol.LoadFromDataTableWithAllProperties(dt);
                // The raw table is cleared only on the single-row path, after its data has been
                // copied into the object list.
                BxPPSDataSet.ClearDisposeNullDataTable(dt);
                return ol[0];
            }
            else return null;
        }

        /// <summary>
        /// Single-row getter over an arbitrary filter: more than one match throws with the filter
        /// in the message, and no match returns null.
        /// </summary>
        public virtual BxPPSDataSet.BusinessPartnersRow BusinessPartnerGet(BxIDALTransaction tx, string filter, string orderBy)
        {
            var dt = tx.QueryDataTable<BxPPSDataSet.BusinessPartnersDataTable>(filter, orderBy);
            if (dt.Count > 1) throw new Exception(L.MoreThanOneBusinessPartnerFoundByFilterFormat(filter));
            if (dt.Count == 1) { return dt[0]; }
            else return null;
        }

        public virtual BxPPSDataSet.BusinessPartnersDataTable BusinessPartnersQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            return tx.QueryDataTable<BxPPSDataSet.BusinessPartnersDataTable>(filter, orderBy);
        }

        /// <summary>restituzione di un set di BP data una lista di card code</summary>
        public virtual BxPPSDataSet.BusinessPartnersDataTable BusinessPartnersQueryByCardCodes(BxIDALTransaction tx, List<string> cardCodes)
        {
            string filter = null;
            // An empty code list returns an empty table without querying; otherwise the query goes
            // through BusinessPartnersQuery, ordered by card code.
            if (cardCodes.Count > 0)
            {
                filter = BxPPSDataSet.Me.BusinessPartners.CardCodeSBOColumn.ClauseIN(cardCodes);
                string orderBy = BxPPSDataSet.Me.BusinessPartners.CardCodeSBOColumn.QDBColumnName();
                return BusinessPartnersQuery(tx, filter, orderBy);
            }
            else return BxPPSDataSet.Me.NewBusinessPartnersDataTable();
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTrees_LinesObjectList ProductTreesLinesQuery(BxIDALTransaction tx, string filter, string orderBy)
        {
            // Defaults to item lines only, leaving resource lines out.
            return ProductTreesLinesQuery(tx, filter, orderBy, false);
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTrees_LinesObjectList ProductTreesLinesQuery(BxIDALTransaction tx, string filter, string orderBy, bool withResources)
        {
            var dos = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTrees_LinesObjectList();
            // The caller's filter, if any, is joined with AND to the type condition below.
            // Example: "Father = 'A'" becomes "Father = 'A' AND <type clause>", and an empty
            // filter becomes just the type clause.
            if (BxCoreUtility.IsEmpty(filter))
                filter = string.Empty;
            else
                filter += " AND ";

            if (withResources)
            {
                // withResources admits both Item and Resource line types through an IN clause;
                // otherwise only Item lines match.
                filter += BxPPSDataSet.Me.ProductTrees_Lines.TypeSBOColumn.ClauseIN(BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Item)
                    , BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Resource));
            }
            else
            {
                filter += BxPPSDataSet.Me.ProductTrees_Lines.TypeSBOColumn.ClauseEQ(BxPPSDataSet.VVBOMItemType.ToInt(BxPPSDataSet.VVBOMItemTypeEnum.Item));
            }

            // With no order given, lines are sorted by line number.
            if (BxCoreUtility.IsEmpty(orderBy))
                orderBy = BxPPSDataSet.Me.ProductTrees_Lines.LineNumberSBOColumn.QDBColumnName();
            var dt = tx.QueryDataTable<BxPPSDataSet.ProductTrees_LinesDataTable>(filter, orderBy);
            dos.LoadFromDataTableWithAllProperties(dt);
            BxPPSDataSet.ClearDisposeNullDataTable(dt);
            return dos;
        }

        public virtual BxPPSDataSet.WorkCenterRow WorkCenterGetByCode(BxIADONETTransaction tx, string code)
        {
            // Key lookup is left to BxDataTableAdapter.GetByKey with the shared data set instance.
            return BxDataTableAdapter.GetByKey<BxPPSDataSet.WorkCenterRow>(BxPPSDataSet.Me, tx, code);
        }

        public virtual BxPPSDataSet.ResourceFeatureDataTable ResourceFeaturesQuery(BxIDALTransaction tx, string filter, string orderBy, int top)
        {
            // top is passed straight to QueryDataTable as its row-limit argument.
            return tx.QueryDataTable<BxPPSDataSet.ResourceFeatureDataTable>(filter, orderBy, top);
        }

        public virtual BxPPSDataSet.WarehousesDataTable WarehousesQuery(BxIADONETTransaction tx, string filter, string orderBy)
        {
            return tx.QueryDataTable<BxPPSDataSet.WarehousesDataTable>(filter, orderBy);
        }

        public virtual BxPPSDataSet.WorkCenterDataTable WorkCentersQueryByWorkCenterCodes(BxIADONETTransaction tx, List<string> workCenterCodes)
        {
            string filter = null;
            // An empty code list returns an empty table without querying; a filled list queries by
            // code with no explicit ordering.
            if (workCenterCodes.Count > 0)
            {
                filter = BxPPSDataSet.Me.WorkCenter.CodeColumn.ClauseIN(workCenterCodes);
                return tx.QueryDataTable<BxPPSDataSet.WorkCenterDataTable>(filter, null);
            }
            else return BxPPSDataSet.Me.NewWorkCenterDataTable();
        }

        public virtual BxPPSDataSet.ResourceFeatureRow ResourceFeatureGetByCode(BxIADONETTransaction tx, string code)
        {
            return BxDataTableAdapter.GetByKey<BxPPSDataSet.ResourceFeatureRow>(BxPPSDataSet.Me, tx, code);
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreeOperationObjectRow ProductTreeOperationGetByCode(BxIDALTransaction tx, string code)
        {
            // The code is turned into an SQL literal with ToSQLString and matched against the Code
            // column.
            string filter = "Code = " + code.ToSQLString();
            var dt = tx.QueryDataTable<BxPPSDataSet.ProductTreeOperationDataTable>(filter, null);
            // The error names the filter and the table, using BxCoreUtility.TableName on the query
            // result.
            if (dt.Count > 1) throw new Exception("More than one rows found for " + filter + " in User Table " + BxCoreUtility.TableName(dt));
            if (dt.Count == 0) return null;

            var row = dt[0];
            var obj = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreeOperationObjectRow();
            // All column values are copied into a detached data-object row first, so the source
            // row can be deleted afterwards.
            obj.LoadFromDataRowWithAllProperties(row);
            // The query row is deleted once its data has been copied into the returned object.
            row.Delete(); row = null;
            return obj;
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreesObjectRow ProductTreesGetByKey(BxIDALTransaction tx, string code)
        {
            // Same lookup pattern as ProductTreeOperationGetByCode, on the product tree header
            // table keyed by Code.
            string filter = "Code = " + code.ToSQLString();
            var dt = tx.QueryDataTable<BxPPSDataSet.ProductTreesDataTable>(filter, null);
            if (dt.Count > 1) throw new Exception("More than one rows found for " + filter + " in User Table " + BxCoreUtility.TableName(dt));
            if (dt.Count == 0) return null;

            var row = dt[0];
            var obj = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreesObjectRow();
            obj.LoadFromDataRowWithAllProperties(row);
            row.Delete(); row = null;
            return obj;
        }

        public virtual BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreesObjectList ProductTreesQuery(BxIADONETTransaction tx, string filter, string orderBy)
        {
            var O = new BxPPSDataSets.DataObjects.BxPPSDataObjectSet.ProductTreesObjectList();
            // Every matching header is copied into the object list, and the raw table is then
            // released.
            var t = tx.QueryDataTable<BxPPSDataSet.ProductTreesDataTable>(filter, orderBy);
            O.LoadFromDataTableWithAllProperties(t);
            BxPPSDataSet.ClearDisposeNullDataTable(t);
            return O;
        }

        public virtual BxPPSDataSet.InventoryCyclesRow InventoryCyclesGetByKey(BxIADONETTransaction tx, int code)
        {
            // The cycle is matched by CycleCodeSBO. Unlike other getters, this one returns the
            // first row when several match and null when none does.
            string filter = BxPPSDataSet.Me.InventoryCycles.CycleCodeSBOColumn.ClauseEQ(code);
            var dt = tx.QueryDataTable<BxPPSDataSet.InventoryCyclesDataTable>(filter, null);
            if (dt.Count <= 0) return null;
            return dt[0];
        }

        public virtual int ItemGroupGetCodeByGroupName(BxIDALTransaction tx, string itemGroupName)
        {
            string sqlItemGroup = "SELECT " + BxPPSDataSet.Me.ItemGroup.NumberSBOColumn.DBColumnName() + " FROM " + BxPPSDataSet.Me.ItemGroup.QDBTableName() + " WHERE " + BxPPSDataSet.Me.ItemGroup.GroupNameSBOColumn.ClauseEQ(itemGroupName);
            // BxCoreUtility.NULL_Int is the result when no group has this name. When several do,
            // the first row read wins.
            int itemGroupCode = BxCoreUtility.NULL_Int;
            using (var rs = tx.GetRecordset(sqlItemGroup))
            {
                if (!rs.EoF)
                {
                    itemGroupCode = rs.GetFieldInt(BxPPSDataSet.Me.ItemGroup.NumberSBOColumn.DBColumnName());
                }
            }
            return itemGroupCode;
        }


        public virtual string ItemGroupGetNameByGroupCode(BxIDALTransaction tx, int itemGroupCode)
        {
            string sqlItemGroup = "SELECT " + BxPPSDataSet.Me.ItemGroup.GroupNameSBOColumn.DBColumnName() + " FROM " + BxPPSDataSet.Me.ItemGroup.QDBTableName() + " WHERE " + BxPPSDataSet.Me.ItemGroup.NumberSBOColumn.ClauseEQ(itemGroupCode);
            // Stays null when no group has this number.
            string itemGroupName = null;
            using (var rs = tx.GetRecordset(sqlItemGroup))
            {
                if (!rs.EoF)
                {
                    itemGroupName = rs.GetFieldString(BxPPSDataSet.Me.ItemGroup.GroupNameSBOColumn.DBColumnName());
                }
            }
            return itemGroupName;
        }

        #endregion Queries

        #region Variant

        /// <summary>
        /// Copies the data of one existing item onto another existing item, op.Name, through DI API
        /// objects on the transaction's Company. Both items must already exist, or it throws. The
        /// source is exported to a temporary XML file and loaded into the target object. The
        /// target's code and item group are then reset, and the target is updated.
        /// </summary>
        public virtual void ItemDuplicateAlreadyExisting(BxIADONETTransaction readOnlyTx, BxISBODITransaction tx, BxPPSDataSet.ItemsRow itemRow, BxPPSDataSet.ManufacturingOperationRow op)
        {
            using (var src = new SBODIBOItems(((BxSBODITransaction)tx).Company))
            {
                if (!src.GetByKey(itemRow.ItemCodeSBO)) throw new Exception(L.CouldNotFindItemFormat(itemRow.ItemCodeSBO));
                using (var dst = new SBODIBOItems(((BxSBODITransaction)tx).Company))
                {
                    if (!dst.GetByKey(op.Name)) throw new Exception(L.CouldNotFindItemFormat(op.Name));

                    // duplica utilizzando l'export-import mode
                    string tmpFn = GetTempXMLFileName();
                    try
                    {
                        ((BxSBODITransaction)tx).ExportImportMode = true;
                        src.SaveXML(ref tmpFn);
                        // Index 0 selects the first business object in the exported file.
                        dst.GetBusinessObjectFromXML(tmpFn, 0);

                        // The XML carries the source item's values, so the code and group are set
                        // back to op.Name and the operation's item group before Update.
                        dst.ItemCode = op.Name;
                        dst.ItemsGroupCode = op.ItemGroupCodeTrans;
                        // non abbiamo modo di configurare le unità di magazzino a questo livello

                        BxCoreUtility.DebugWriteLine("Items.Duplicate(" + src.ItemCode + " -> " + op.Name + ")");
                        dst.Update();
                    }
                    finally { File.Delete(tmpFn); }
                }
            }
        }

        /// <summary>
        /// Rewrites ItemCode and ItemName in an exported Items XML file and saves the result under
        /// destFileName. The path it walks is document element, its first child, then each child
        /// named Items, and that node's first row. Only the first row of each Items node is
        /// changed; other fields and rows keep their values.
        /// </summary>
        protected virtual void ModifyParametersInItemsXMLFileAndSaveToDisk(string sourceFileName, string destFileName, string newItemCode, string newDescription)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(sourceFileName);
            XmlNode Docu = xmlDoc.DocumentElement;
            // The first child of the document element is taken as the business-object container,
            // so the file must have that layout or the loop below finds no Items node.
            XmlNode BOM = Docu.ChildNodes[0];
            foreach (XmlNode el in BOM.ChildNodes)
            {
                if (el.Name == "Items")
                {
                    XmlNode row = el.ChildNodes[0];
                    foreach (XmlNode field in row.ChildNodes)
                    {
                        // Fields are matched by exact element name, so any other field, such as
                        // the group code, keeps the source value.
                        if (field.Name == "ItemCode") field.InnerText = newItemCode;
                        else if (field.Name == "ItemName") field.InnerText = newDescription;
                    }
                }
            }
            xmlDoc.Save(destFileName);
        }

        #endregion Variant
    }
}
