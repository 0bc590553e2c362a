/*
 * Runs read queries and a few updates against the business database for production data and its
 * related master data. Most methods either build SQL text from quoted literals and dataset column
 * metadata, or pass a filter to a data-table adapter, and then run it on the given ADO.NET
 * transaction. The PDC query methods first fill a typed table and then set its display-only
 * (…Trans) columns from items, employees, work centers, production orders and bin locations. Some
 * do that with one batched lookup per entity, others with a lookup per row. The sorting helpers
 * repeatedly pick the earliest or latest booking from a copy of the table, so the caller's table
 * is not modified. One method writes through the DI API company object of an SBO transaction
 * instead of SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;

using TxDataSets;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using SAPbobsCOM;
using BxPPSLocalization;

namespace BxPPSDALModules {
    public partial class BxPPSDALModule : BxModuleBase, IDisposable {

    #region Sales Orders
    /// <summary>
    /// Returns the document number of the first matching row, or 0 when the query returns no row.
    /// The loop body returns on its first pass, so the reader is closed on both exit paths before
    /// the method returns.
    /// </summary>
    public virtual int SalesOrdersGetDocNumForDocEntry(BxIADONETTransaction tx, int docEntry) {
      string sql = "SELECT DocNum FROM ORDR WHERE DocEntry = " + docEntry.ToSQLString();
      BxSqlCommand cmd = new BxSqlCommand(sql, tx);
      BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
      while (reader.DataReader.Read()) {
        int DocNum = reader.GetValueInt("DocNum");
        reader.DataReader.Close();
        return DocNum;
      }
      // Reached only when the first Read found no row.
      reader.DataReader.Close();
      return 0;
    }
    #endregion

    #region Warehouse Inventory information
    /// <summary>
    /// Passing null as the warehouse code removes the warehouse filter, so the result is the sum
    /// over all warehouse rows of the item.
    /// </summary>
    public virtual decimal ItemWarehouseInfoGetInStockQuantityByItemCode(BxIADONETTransaction tx, string itemCode) {
      return ItemWarehouseInfoGetInStockQuantityByItemCodeAndWarehouseCode(tx, itemCode, null);
    }
    public virtual decimal ItemWarehouseInfoGetInStockQuantityByItemCodeAndWarehouseCode(BxIADONETTransaction tx, string itemCode, string warehouseCode) {
      string sql = "SELECT OnHand FROM OITW WHERE ItemCode = " + itemCode.ToSQLString();
      // An empty warehouse code leaves the query filtered by item only. The loop below then totals
      // every warehouse row returned.
      if (!BxCoreUtility.IsEmpty(warehouseCode)) {
        sql += " AND WhsCode = " + warehouseCode.ToSQLString();
      }
      BxSqlCommand cmd = new BxSqlCommand(sql, tx);
      BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
      // Accumulates because the query can return one row per warehouse; with no rows the result
      // stays 0. Example: rows of 5 and 7.5 give 12.5.
      decimal OnHand = 0;
      while (reader.DataReader.Read()) {
        OnHand += reader.GetValueDecimal("OnHand");
      }
      reader.DataReader.Close();
      return OnHand;
    }
    /// <summary>
    /// Maps warehouse code to on-hand quantity for one item, summing repeated warehouse codes
    /// instead of failing on them.
    /// </summary>
    public virtual Dictionary<string, decimal> ItemWarehouseInfoGetInStockQuantitiesByItemCode(BxIADONETTransaction tx, string itemCode) {
      Dictionary<string, decimal> rv = new Dictionary<string, decimal>();

      string sql = "SELECT WhsCode, OnHand FROM OITW WHERE ItemCode = " + itemCode.ToSQLString();
      // The using block disposes the recordset even if reading a field throws.
      using (TxISQLRecordset rs = tx.GetRecordset(sql)) {
        while (!rs.EoF) {
          string key = rs.GetFieldString("WhsCode");
          decimal value = rs.GetFieldDecimal("OnHand");
          // Add throws on an existing key, so a repeated code adds to the stored total. Example:
          // rows (W1, 3) and (W1, 2) give W1 = 5.
          if (!rv.ContainsKey(key)) rv.Add(key, value); else rv[key] += value;

          // Without MoveNext the EoF loop would never end.
          rs.MoveNext();
        }
      }

      return rv;
    }
    #endregion

    #region Suppliers

    /// <summary>
    /// Column and table names come from the dataset's metadata rather than literals. The method
    /// returns the linked customer of the first partner whose code equals vendorCode, or null when
    /// none matches.
    /// </summary>
    public virtual string SupplierGetLinkedCustomerForVendor(BxIADONETTransaction tx, string vendorCode) {
      string sql = "SELECT " +
        BxCoreUtility.DBColumnName(BxPPSDataSet.Me.BusinessPartners.LinkedCustomerColumn) +
        " FROM " + BxCoreUtility.DBTableName(BxPPSDataSet.Me.BusinessPartners) +
        " WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.BusinessPartners.CardCodeSBOColumn, vendorCode);
      BxSqlCommand cmd = new BxSqlCommand(sql, tx);
      BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
      while (reader.DataReader.Read()) {
        string LinkedCustomer = reader.GetValueString(
          BxCoreUtility.DBColumnName(BxPPSDataSet.Me.BusinessPartners.LinkedCustomerColumn));
        reader.DataReader.Close();
        return LinkedCustomer;
      }
      reader.DataReader.Close();
      return null;
    }
    #endregion

    #region Price Lists
    /// <summary>
    /// Builds a number-to-name list of price lists in ascending list number, compared numerically.
    /// When withEmpty is set, key 0 with empty text is added first.
    /// </summary>
    public virtual BxValidValues PriceListsQueryAsValidValues(BxIADONETTransaction tx, bool withEmpty) {
      BxValidValues vvs = new BxValidValues(new BxValidValues.NumericComparer());
      if (withEmpty) vvs.Add(0, "");

      string sql = "SELECT ListNum, ListName FROM OPLN ORDER BY ListNum";
      using (TxADONETRecordset rsPLs = new TxADONETRecordset(tx, sql)) {
        while (!rsPLs.EoF) {
          vvs.Add(rsPLs.GetFieldInt("ListNum"), rsPLs.GetFieldString("ListName"));
          rsPLs.MoveNext();
        }
      }
      return vvs;
    }
    /// <summary>
    /// Sets price, currency and overwritten flag on the price row that matches both item code and
    /// price list. The method does not read back how many rows changed.
    /// </summary>
    public virtual void ItemUpdatePriceList(BxIADONETTransaction tx, string itemCode, int priceList, 
      decimal price, string currency, bool overwritten) {

      string sql = "UPDATE ITM1 SET \"Price\" = " + price.ToSQLString() +
        ", \"Currency\" = " + currency.ToSQLString() +
        ", \"Ovrwritten\" = " + overwritten.ToSQLString() +
        " WHERE \"ItemCode\" = " + itemCode.ToSQLString() +
        " AND \"PriceList\" = " + priceList.ToSQLString();
      using (TxADONETRecordset rs = new TxADONETRecordset(tx, sql)) {
        // Just execute, no need to do anything with the recordset
      }
      
    }
    #endregion

    #region Item Groups
    /// <summary>
    /// The cast requires tx to be a BxSBODITransaction; any other implementation throws
    /// InvalidCastException. The item is loaded by key, its group code is set, and it is written
    /// back; the using block disposes the DI wrapper afterward.
    /// </summary>
    public void ItemUpdateOperationGroupName(BxISBODITransaction tx, string operationCode, int operationGroupCode) {
      using (SBODIBOItems Item = new SBODIBOItems(((BxSBODITransaction)tx).Company)) {
        Item.GetByKey(operationCode);
        Item.ItemsGroupCode = operationGroupCode;
        Item.Update();
      }
    }

    #endregion

    #region Product Trees
    /// <summary>
    /// Returns distinct product-tree headers ordered by code. All four filters (code from, code to,
    /// item group, item code list) are optional, and each is skipped when empty.
    /// </summary>
    public BxPPSDataObjectSet.ProductTreesObjectList ProductTreeQueryByProductCodeFromToAndItemGroupAndItems(BxIADONETTransaction tx,
      string productCodeFrom, string productCodeTo, int itemGroupNumber, List<string> itemCodes) {

      string selectPart = "";
      // Selects every non-transient column. Example: columns A and B give "A, B, ", and the
      // trailing separator is then cut off.
      foreach (DataColumn dc in BxPPSDataSet.Me.ProductTrees.Columns)
        if (!BxCoreUtility.IsTransientColumn(dc))
          selectPart += BxCoreUtility.QDBColumnName(dc) + ", ";
      if (selectPart != "") selectPart = selectPart.Remove(selectPart.LastIndexOf(", "));

      string sql = "SELECT DISTINCT " + selectPart +
        " FROM OITT";

      string clausePart = "";
      // The item master is joined only when an item group or item-code filter needs its columns.
      // Its join condition opens the WHERE clause, so later conditions are appended with AND.
      if (!itemGroupNumber.IsEmpty() || (itemCodes != null && itemCodes.Count > 0)) {
        clausePart = ", OITM WHERE [OITT].Code = [OITM].ItemCode ";
        if (!itemGroupNumber.IsEmpty())
          clausePart += " AND [OITM].ItmsGrpCod = " + itemGroupNumber.ToSQLString();
      }

      if (!productCodeFrom.IsEmpty()) {
        // Uses WHERE for the first condition and AND after that. Example: with only
        // productCodeFrom set, the clause becomes " WHERE [OITT].Code >= …".
        clausePart += (clausePart == "") ? " WHERE " : " AND ";
        clausePart += "[OITT].Code >= " + productCodeFrom.ToSQLString();
      }
      if (!productCodeTo.IsEmpty()) {
        clausePart += (clausePart == "") ? " WHERE " : " AND ";
        clausePart += "[OITT].Code <= " + productCodeTo.ToSQLString();
      }
      if (itemCodes != null && itemCodes.Count > 0) {
        clausePart += (clausePart == "") ? " WHERE " : " AND ";
        // Reaching this branch also means the join above was added, so the item master column used
        // in the IN list is available.
        clausePart += BxCoreUtility.ClauseIN<string>(BxPPSDataSet.Me.Items.ItemCodeSBOColumn, itemCodes);
      }
      sql += clausePart + " ORDER BY [OITT].Code";

      BxPPSDataSet.ProductTreesDataTable dt = tx.QueryDataTable<BxPPSDataSet.ProductTreesDataTable>(sql);
      BxPPSDataObjectSet.ProductTreesObjectList returnList = new BxPPSDataObjectSet.ProductTreesObjectList();
      // The intermediate table is released once the object list has been loaded from it.
      returnList.LoadFromDataTableWithAllProperties(dt);

      BxPPSDataSet.ClearDisposeNullDataTable(dt);
      return returnList;
    }
    #endregion

    #region PDC Queries

    /// <summary>
    /// Finds product quantities whose booking code belongs to any booking of the given production
    /// order entry, using a subquery. It then sets each row's product name from the item master.
    /// </summary>
    public virtual BxPPSDataSet.PDCProductQuantitiesDataTable PDCProductQuantitiesQueryForProdOrderDocEntry(BxIADONETTransaction tx, int docEntry) {
      BxPPSDataSet.PDCProductQuantitiesDataTable dt = BxPPSDataSet.Me.NewPDCProductQuantitiesDataTable();
      string filter = BxCoreUtility.DBColumnName(BxPPSDataSet.Me.PDCProductQuantities.BookingCodeColumn) +
        " in (SELECT " + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.PDCBooking.CodeColumn) + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.PDCBooking) +
        " WHERE " + ClauseEQ(BxPPSDataSet.Me.PDCBooking.ProductionOrderDocEntryColumn, docEntry) + ")";
      BxDataTableAdapter da = new BxDataTableAdapter(tx, dt, filter, null);
      int cnt = da.Fill();

      foreach (BxPPSDataSet.PDCProductQuantitiesRow row in dt) {
        // Each row makes its own item lookup.
        BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, row.ProductCode, true);
        row.ProductNameTrans = itemRow.ItemNameSBO;
      }
      return dt;
    }

    public BxPPSDataSet.PDCBookingDataTable PDCBookingsQuery(BxIADONETTransaction tx,
      string filter, string orderBy) {
      // Same as the overload below with top set to 0.
      return PDCBookingsQuery(tx, filter, orderBy, 0);
    }

    public BxPPSDataSet.PDCBookingDataTable PDCBookingsQuery(BxIADONETTransaction tx,
      string filter, string orderBy, int top) {

      // Runs the query, then fills the display columns using batched lookups.
      BxPPSDataSet.PDCBookingDataTable returnValue = tx.QueryDataTable<BxPPSDataSet.PDCBookingDataTable>(filter, orderBy, top);
      PDCBookingsLoadTransientFields(tx, returnValue);
      return returnValue;
    }

    /// <summary>
    /// Fills display-only columns in three phases. First it collects distinct keys, then it queries
    /// each related entity once with the whole key list, then it indexes the results in
    /// dictionaries and writes names back. The number of lookups therefore does not grow with the
    /// row count.
    /// </summary>
    public virtual void PDCBookingsLoadTransientFields(BxIADONETTransaction tx,
      BxPPSDataSet.PDCBookingDataTable pdcBookingsTable) {

      // A null or empty table returns at once, which also keeps the key lists below from being
      // empty.
      if (pdcBookingsTable == null || pdcBookingsTable.Count == 0) return;

      // Load all needed records: Employees, Items and WorkCenters
      List<int> employeeIDsFull = new List<int>();
      List<string> itemCodesFull = new List<string>();
      List<string> workCentersFull = new List<string>();
      List<int> productionOrderDocEntriesFull = new List<int>();
      List<int> binLocationsFull = new List<int>();
      // Keys are added only once, so each IN list below holds every value a single time.
      foreach (BxPPSDataSet.PDCBookingRow row in pdcBookingsTable) {
        if (!employeeIDsFull.Contains(row.EmployeeID)) employeeIDsFull.Add(row.EmployeeID);
        if (!itemCodesFull.Contains(row.OperationCode)) itemCodesFull.Add(row.OperationCode);
        if (!workCentersFull.Contains(row.WorkCenter)) workCentersFull.Add(row.WorkCenter);
        if (!productionOrderDocEntriesFull.Contains(row.ProductionOrderDocEntry)) productionOrderDocEntriesFull.Add(row.ProductionOrderDocEntry);
        if (!binLocationsFull.Contains(row.BinLocation)) binLocationsFull.Add(row.BinLocation);
      }
      BxPPSDataSet.EmployeesDataTable employeesData = EmployeesQueryByEmployeeIDs(tx, employeeIDsFull);
      BxPPSDataSet.ItemsDataTable itemsData = ItemsQueryByItemCodes(tx, itemCodesFull);
      BxPPSDataSet.WorkCenterDataTable workCentersData = WorkCentersQueryByWorkCenterCodes(tx, workCentersFull);
      // Production orders are queried directly with an IN clause on their absolute entry column.
      BxPPSDataSet.ProductionOrdersDataTable productionOrdersData = tx.QueryDataTable<BxPPSDataSet.ProductionOrdersDataTable>(
        BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, productionOrderDocEntriesFull), null);
      BxPPSDataSet.BinLocationsDataTable binLocationsData = BinLocationsQueryByIDs(tx, binLocationsFull);

      // Fill dictionaries for fast and better looking access to records
      BxDictionary<int, BxPPSDataSet.EmployeesRow> employees = new BxDictionary<int, BxPPSDataSet.EmployeesRow>();
      foreach (BxPPSDataSet.EmployeesRow employeeRow in employeesData)
        employees.Add(employeeRow.EmployeeIDSBO, employeeRow);
      // Work center codes use the shared comparer from BxCoreUtility, unlike the other
      // dictionaries, which use the default key comparison.
      BxDictionary<string, BxPPSDataSet.WorkCenterRow> workCenters = new BxDictionary<string, BxPPSDataSet.WorkCenterRow>(BxCoreUtility.DictionaryEqualityComparer);
      foreach (BxPPSDataSet.WorkCenterRow row in workCentersData)
        workCenters.Add(row.Code, row);
      BxDictionary<int, BxPPSDataSet.ProductionOrdersRow> productionOrders = new BxDictionary<int, BxPPSDataSet.ProductionOrdersRow>();
      foreach (BxPPSDataSet.ProductionOrdersRow row in productionOrdersData)
        productionOrders.Add(row.AbsoluteEntrySBO, row);
      BxDictionary<int, BxPPSDataSet.BinLocationsRow> binLocations = new BxDictionary<int, BxPPSDataSet.BinLocationsRow>();
      foreach (BxPPSDataSet.BinLocationsRow row in binLocationsData) {
        // Bin rows with an internal number of 0 or less are not indexed. Bookings with a
        // non-positive bin are skipped below as well.
        if (row.InternalNumberSBO > 0) binLocations.Add(row.InternalNumberSBO, row);
      }

      // Write values back
      foreach (BxPPSDataSet.PDCBookingRow row in pdcBookingsTable) {
        // An unknown employee gets a placeholder that shows the raw ID, for example "??? ID=17".
        if (!employees.ContainsKey(row.EmployeeID))
          row.EmployeeNameTrans = "??? ID=" + row.EmployeeID;
        else {
          BxPPSDataSet.EmployeesRow employeeRow = employees[row.EmployeeID];
          // The name parts are joined according to the language from the connection parameters.
          row.EmployeeNameTrans =
            BxUtility.ConcatenateFullName(employeeRow.FirstNameSBO, employeeRow.MiddleNameSBO,
              employeeRow.LastNameSBO, BxUtility.GetSAPLangForString(tx.DBConnectionParams.Language));
        }

        // Item rows are found by the typed table's key lookup on item code, not through a
        // dictionary.
        BxPPSDataSet.ItemsRow itemRow = itemsData.FindByItemCode(row.OperationCode);
        if (itemRow != null)
          row.OperationNameTrans = itemRow.ItemNameSBO;

        // The work center name is set only when the lookup yields a non-null row.
        BxPPSDataSet.WorkCenterRow workCenterRow = workCenters[row.WorkCenter];
        if (workCenterRow != null)
          row.WorkCenterNameTrans = workCenterRow.Name;

        // The main product code comes from the item number of the linked production order.
        BxPPSDataSet.ProductionOrdersRow productionOrderRow = productionOrders[row.ProductionOrderDocEntry];
        if (productionOrderRow != null)
          row.MainProductCodeTrans = productionOrderRow.ItemNoSBO;

        // Only positive bin IDs are looked up, which matches the dictionary holding only positive
        // internal numbers.
        if (row.BinLocation > 0) {
          BxPPSDataSet.BinLocationsRow binLocationRow = binLocations[row.BinLocation];
          if (binLocationRow != null)
            row.BinLocationNameTrans = binLocationRow.BinLocationCodeSBO;
        }

      }


    }

    public BxPPSDataSet.PDCSerialBatchDataTable PDCSerialBatchesQuery(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCSerialBatchDataTable returnValue = BxPPSDataSet.Me.NewPDCSerialBatchDataTable();
      // The fill count is not used; the filled table is returned as is.
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      return returnValue;
    }
    public BxPPSDataSet.PDCBinLocationDataTable PDCBinLocationsQuery(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCBinLocationDataTable returnValue = BxPPSDataSet.Me.NewPDCBinLocationDataTable();
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      return returnValue;
    }

    public BxPPSDataSet.PDCOperationParametersDataTable PDCOperationParametersQuery(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCOperationParametersDataTable returnValue = BxPPSDataSet.Me.NewPDCOperationParametersDataTable();
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      return returnValue;
    }

    /// <summary>
    /// Each row triggers its own order-line query, item lookup and bin lookup, unlike the batched
    /// approach in PDCBookingsLoadTransientFields.
    /// </summary>
    public BxPPSDataSet.PDCMaterialQuantitiesDataTable PDCMaterialQuantitiesQueryWithTransient(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCMaterialQuantitiesDataTable returnValue = BxPPSDataSet.Me.NewPDCMaterialQuantitiesDataTable();
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      foreach (BxPPSDataSet.PDCMaterialQuantitiesRow row in returnValue) {
        BxPPSDataObjectSet.ProductionOrders_LinesObjectList prodOrderLines =
          this.ProdOrderLinesQueryByBxIDs(tx, new List<string>(new string[] { row.ProductionOrderMaterialLineID }));
        // Int32.MaxValue is used unless exactly one order line matches. That places such rows
        // after every real visual order when sorted ascending by this column.
        if (prodOrderLines.Count == 1) row.VisOrderTrans = prodOrderLines[0].VisualOrderSBO;
        else row.VisOrderTrans = Int32.MaxValue;
        BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, row.MaterialCode, false);
        if (itemRow != null) row.MaterialNameTrans = itemRow.ItemNameSBO;
        if (row.BinLocation > 0) {
          BxPPSDataSet.BinLocationsRow binLocationRow = BinLocationGetByID(tx, row.BinLocation, false);
          if (binLocationRow != null)
            row.BinLocationNameTrans = binLocationRow.BinLocationCodeSBO;
        }
      }
      return returnValue;
    }
    /// <summary>
    /// Mixes both approaches: bins are looked up per row, while items are collected and queried
    /// once for the whole table.
    /// </summary>
    public BxPPSDataSet.PDCSerialBatchDataTable PDCSerialBatchesQueryWithTransient(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCSerialBatchDataTable returnValue = tx.QueryDataTable<BxPPSDataSet.PDCSerialBatchDataTable>(filter, orderBy);
      List<string> itemCodes = new List<string>();
      foreach (BxPPSDataSet.PDCSerialBatchRow row in returnValue) {
        if (!itemCodes.Contains(row.ItemCode)) itemCodes.Add(row.ItemCode);
        if (row.BinLocation > 0) {
          BxPPSDataSet.BinLocationsRow binLocationRow = BinLocationGetByID(tx, row.BinLocation, false);
          if (binLocationRow != null)
            row.BinLocationNameTrans = binLocationRow.BinLocationCodeSBO;
        }
      }
      // Skips the item query when the table is empty.
      if (itemCodes.Count > 0) {
        BxPPSDataSet.ItemsDataTable itemRows = ItemsQueryByItemCodes(tx, itemCodes);
        foreach (BxPPSDataSet.PDCSerialBatchRow row in returnValue) {
          BxPPSDataSet.ItemsRow itemRow = itemRows.FindByItemCode(row.ItemCode);
          // Rows whose item is not found keep their unit and name columns unset.
          if (itemRow != null) {
            row.UoMTrans = itemRow.InventoryUOMSBO;
            row.ItemNameTrans = itemRow.ItemNameSBO;
          }
        }
      }
      return returnValue;
    }
    /// <summary>
    /// Same pattern as the serial/batch variant: bins per row, items in one batch.
    /// </summary>
    public BxPPSDataSet.PDCBinLocationDataTable PDCBinLocationsQueryWithTransient(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCBinLocationDataTable returnValue = tx.QueryDataTable<BxPPSDataSet.PDCBinLocationDataTable>(filter, orderBy);
      List<string> itemCodes = new List<string>();
      foreach (BxPPSDataSet.PDCBinLocationRow row in returnValue) {
        if (!itemCodes.Contains(row.ItemCode)) itemCodes.Add(row.ItemCode);
        if (row.BinLocation > 0) {
          BxPPSDataSet.BinLocationsRow binLocationRow = BinLocationGetByID(tx, row.BinLocation, false);
          if (binLocationRow != null)
            row.BinLocationNameTrans = binLocationRow.BinLocationCodeSBO;
        }
      }
      if (itemCodes.Count > 0) {
        BxPPSDataSet.ItemsDataTable itemRows = ItemsQueryByItemCodes(tx, itemCodes);
        foreach (BxPPSDataSet.PDCBinLocationRow row in returnValue) {
          BxPPSDataSet.ItemsRow itemRow = itemRows.FindByItemCode(row.ItemCode);
          if (itemRow != null) {
            row.UoMTrans = itemRow.InventoryUOMSBO;
            row.ItemNameTrans = itemRow.ItemNameSBO;
          }
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Looks up the item name and the bin code for each row individually.
    /// </summary>
    public BxPPSDataSet.PDCProductQuantitiesDataTable PDCProductQuantitiesQueryWithTransient(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.PDCProductQuantitiesDataTable returnValue = BxPPSDataSet.Me.NewPDCProductQuantitiesDataTable();
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      foreach (BxPPSDataSet.PDCProductQuantitiesRow row in returnValue) {
        BxPPSDataSet.ItemsRow itemRow = ItemsGetByKey(tx, row.ProductCode, false);
        if (itemRow != null) row.ProductNameTrans = itemRow.ItemNameSBO;
        if (row.BinLocation > 0) {
          BxPPSDataSet.BinLocationsRow binLocationRow = BinLocationGetByID(tx, row.BinLocation, false);
          if (binLocationRow != null)
            row.BinLocationNameTrans = binLocationRow.BinLocationCodeSBO;
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Problem codes are read from the reason codes table using the given filter and order.
    /// </summary>
    public BxPPSDataSet.ReasonCodesDataTable PDCProblemCodesQuery(BxIADONETTransaction tx,
      string filter, string orderBy) {

      BxPPSDataSet.ReasonCodesDataTable returnValue = BxPPSDataSet.Me.NewReasonCodesDataTable();
      int ret = new BxDataTableAdapter(tx, returnValue, filter, orderBy).Fill();
      return returnValue;
    }

    #endregion

    #region Common Code for Queries
    /// <summary>
    /// Builds a select list that aliases each non-transient column as alias_column. Example: alias
    /// "b" with columns Code and Name gives "b.Code b_Code, b.Name b_Name". The separator is added
    /// before every entry but the first.
    /// </summary>
    protected string CreateAliases(DataTable dt, string tableAlias) {
      string returnValue = "";
      foreach (DataColumn datacolumn in dt.Columns) {
        if (!BxCoreUtility.IsTransientColumn(datacolumn)) {
          if (returnValue.Length > 0) returnValue += ", ";
          returnValue += tableAlias + "." + datacolumn.ColumnName +
            " " + tableAlias + "_" + datacolumn.ColumnName;
        }
      }
      return returnValue;
    }

    #endregion

    #region PDC Misc Queries
    /// <summary>
    /// True when at least one booking is joined through its operation ID to an operation of the
    /// given production order document number. Undone bookings count only when includeUndone is
    /// set.
    /// </summary>
    public bool PDCBookingExistsByProductionOrder(BxIADONETTransaction tx, int productionOrderCode, bool includeUndone) {
      BxPPSDataSet.PDCBookingDataTable dtBookings = BxPPSDataSet.Me.PDCBooking;
      BxPPSDataSet.ProductionOrderOperationDataTable dtPOO = BxPPSDataSet.Me.ProductionOrderOperation;
      string sql = "SELECT " + QDBColumnName(dtBookings.CodeColumn);
      string table = " FROM " + QDBTableName(dtBookings) + ", " + QDBTableName(dtPOO);
      string clause = " WHERE " + ClauseEQ(dtBookings.ProductionOrderOperationIDColumn, dtPOO.CodeColumn);
      clause += " AND " + ClauseEQ(dtPOO.ProductionOrderDocNumColumn, productionOrderCode);
      if (!includeUndone) clause += " AND " + ClauseEQ(dtBookings.IsUndoneColumn, false);
      string cmdText = sql + table + clause;
      BxSqlCommand cmd = new BxSqlCommand(cmdText, tx);
      BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
      // One successful Read proves existence, so no row data is read.
      bool returnValue = reader.DataReader.Read();
      reader.DataReader.Close();
      return returnValue;

    }
    #endregion

    #region PDC Logic
    // Returns the booking which is the latest by date, ties broken by first its ID (Code)
    protected virtual BxPPSDataSet.PDCBookingRow GetLatestRowByPostingDateAndTime(BxPPSDataSet.PDCBookingDataTable pdcBookingsTable) {
      BxPPSDataSet.PDCBookingRow latest = null;
      // Starting at DateTime.MinValue lets any later date and time replace the current pick.
      DateTime oldDate = DateTime.MinValue;
      foreach (BxPPSDataSet.PDCBookingRow row in pdcBookingsTable) {
        DateTime newDate = BxCoreUtility.JoinDateTimeComposite(row.PostingDate, row.PostingTime);
        // On equal date and time, the larger numeric Code wins. Example: two bookings both at
        // 10:00 with Codes 7 and 12 keep 12.
        if (newDate.CompareTo(oldDate) > 0 ||
            (newDate == oldDate && BxCoreUtility.IntParse(row.Code) > BxCoreUtility.IntParse(latest.Code))) {
          oldDate = newDate;
          latest = row;
        }
      }
      return latest;
    }
    // Returns the booking which is the earliest by date, ties broken by first its ID (Code)
    protected virtual BxPPSDataSet.PDCBookingRow GetEarliestRowByPostingDateAndTime(BxPPSDataSet.PDCBookingDataTable pdcBookingsTable) {
      BxPPSDataSet.PDCBookingRow earliest = null;
      // Starting at DateTime.MaxValue lets any earlier date and time replace the current pick.
      DateTime oldDate = DateTime.MaxValue;
      foreach (BxPPSDataSet.PDCBookingRow row in pdcBookingsTable) {
        DateTime newDate = BxCoreUtility.JoinDateTimeComposite(row.PostingDate, row.PostingTime);
        // On equal date and time, the smaller numeric Code wins. Example: Codes 7 and 12 at the
        // same time keep 7.
        if (newDate.CompareTo(oldDate) < 0 ||
            (newDate == oldDate && BxCoreUtility.IntParse(row.Code) < BxCoreUtility.IntParse(earliest.Code))) {
          oldDate = newDate;
          earliest = row;
        }
      }
      return earliest;
    }
    // Returns a copy of the bookings sorted by posting date and time
    public virtual BxPPSDataSet.PDCBookingDataTable PDCBookingsSortByPostingDateAndTime(BxPPSDataSet.PDCBookingDataTable pdcBookingsTable, bool ascending) {
      // Works as a selection sort. Each pass finds the earliest or latest remaining row in the
      // copy and appends a clone of it to the result, so n rows take n scans.
      BxPPSDataSet.PDCBookingDataTable returnValue = BxPPSDataSet.Me.NewPDCBookingDataTable();
      // Working on a copy keeps the caller's table unchanged while rows are removed.
      BxPPSDataSet.PDCBookingDataTable cloneOfInput = (BxPPSDataSet.PDCBookingDataTable)pdcBookingsTable.Copy();
      while (cloneOfInput.Count > 0) {
        if (ascending) {
          BxPPSDataSet.PDCBookingRow row = GetEarliestRowByPostingDateAndTime(cloneOfInput);
          returnValue.AddPDCBookingRow((BxPPSDataSet.PDCBookingRow)
            BxCoreUtility.CloneRowUnsafe(row,
            returnValue.NewPDCBookingRow()));
          // Removing the chosen row makes sure each row is emitted once and that the loop ends.
          cloneOfInput.Rows.Remove(row);
        } else {
          BxPPSDataSet.PDCBookingRow row = GetLatestRowByPostingDateAndTime(cloneOfInput);
          returnValue.AddPDCBookingRow((BxPPSDataSet.PDCBookingRow)
            BxCoreUtility.CloneRowUnsafe(row,
            returnValue.NewPDCBookingRow()));
          // Same removal as in the ascending branch, so the loop also ends in descending mode.
          cloneOfInput.Rows.Remove(row);
        }
      }
      return returnValue;
    }
    #endregion

    #region Production Order Lines - Overriden
    public virtual BxPPSDataSet.ProductionOrders_LinesDataTable ProdOrderLinesQuery(BxIADONETTransaction tx,
      List<KeyValuePair<int, int>> docEntryAndLineNumbers) {
      // Delegates to the three-argument overload with false.
      return ProdOrderLinesQuery(tx, docEntryAndLineNumbers, false);
    }
    #endregion
  }
}
