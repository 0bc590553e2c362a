/*
 * Implements the production data collection work for one company database: configuration values
 * stored as text, booking queries for the processing loop, filling in a booking's backflushed
 * materials, and posting a booking. Reads and writes go through short ADO.NET transactions opened
 * per call. PostBooking first gathers everything into request tables inside an ADO.NET
 * transaction, closes it, and then sends all documents in one DI transaction. Failures inside a
 * transaction pass through Run, which flags the transaction and rethrows. PDCBookingProcess
 * catches what PostBooking throws, turns it into the booking's Error state, message and retry
 * count, and then saves the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxDALInterfaces;
using BxLibCore;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using BxPPSLocalization;
using TxDataSets;

namespace BxPPSBLLModules
{
    /// <summary>
    /// The business logic of the production data collection (PDC) of one company database: the add-on's configuration
    /// values, the bookings, and the posting of a booking to SAP. It keeps no state but its connection parameters, so
    /// that concurrent requests can share it.
    /// </summary>
    public class BxPPSBLLModule
    {
        #region Constants
        /// <summary>The configuration value that tells the clients when the PDC processor was last seen running.</summary>
        private const string RUNNING_STATUS_CONFIG_KEY = "BXPDCPRS";
        #endregion

        #region Variables
        /// <summary>
        /// Used only by PDCBooking_InsertMissingMaterials; every other method works on the
        /// parameters passed to it.
        /// </summary>
        private readonly BxDBConnectionParams myDBConnectionParams;
        #endregion

        public BxPPSBLLModule(BxDBConnectionParams dbConnectionParams)
        {
            myDBConnectionParams = dbConnectionParams;
        }

        /// <summary>
        /// Looks up the PDC data-access module for these parameters on every call; nothing is
        /// cached here.
        /// </summary>
        private static BxPPSDALModule DAL(BxDBConnectionParams p)
        {
            return BxPPS_DALModulesManager.Get(p).GetPDCDALModule();
        }

        /// <summary>Runs the work in the transaction; when it fails, the transaction is rolled back.</summary>
        private static void Run(BxIDALTransaction tx, Action work)
        {
            try
            {
                work();
            }
            catch
            {
                // Flags the transaction with SetTransactionRollBackOnly before the caller's using
                // block disposes it; the bare throw keeps the original exception and stack trace
                // for the caller.
                tx.SetTransactionRollBackOnly();
                throw;
            }
        }

        #region Configuration values
        public string GetBXConfigValue(BxDBConnectionParams p, string key)
        {
            // A read in its own short transaction that returns the stored text as it is; the typed
            // readers below parse it and treat null as empty.
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                return DAL(p).GetBXConfigValue(tx, key);
        }

        /// <summary>Y, YES, TRUE, 1 and N, NO, FALSE, 0 (any case); anything else gives the default.</summary>
        public bool GetBXConfigValueBool(BxDBConnectionParams p, string key, bool defaultValue)
        {
            // Null becomes empty, and the text is trimmed and upper-cased with the invariant
            // culture, so " yes " reads true, while "2" or an empty value returns defaultValue.
            switch ((GetBXConfigValue(p, key) ?? "").Trim().ToUpperInvariant())
            {
                case "Y": case "YES": case "TRUE": case "1": return true;
                case "N": case "NO": case "FALSE": case "0": return false;
                default: return defaultValue;
            }
        }

        public long GetBXConfigValueInt(BxDBConnectionParams p, string key, long defaultValue)
        {
            long value;
            // NumberStyles.Integer allows surrounding spaces and a leading sign but no separators:
            // " -15 " gives -15, while "1,000", a value beyond long's range, or null gives
            // defaultValue.
            return long.TryParse(GetBXConfigValue(p, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public void SetBXConfigValue(BxDBConnectionParams p, string key, string value)
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                Run(tx, () =>
                {
                    // Passes Code and Value as the columns to write and Code as the key column;
                    // Description and UpdatedAt are not among the columns written.
                    new TxADONETRecordset(tx, null).UpdateOrInsertRecord(BxCoreUtility.DBTableName(TxDataSet.Me.Configuration),
                        new List<string> { BxCoreUtility.DBColumnName(TxDataSet.Me.Configuration.CodeColumn), BxCoreUtility.DBColumnName(TxDataSet.Me.Configuration.ValueColumn) },
                        new ArrayList { key, value }, false, new List<string> { BxCoreUtility.DBColumnName(TxDataSet.Me.Configuration.CodeColumn) });
                });
        }

        /// <summary>Shows the clients that the processor is alive: the time of this call, as yyyy-MM-dd HH:mm:ss.</summary>
        public void PDCProcessorMarkRunningStatus(BxDBConnectionParams p)
        {
            // The time comes from the connection parameters' GetDateTimeNow and is written with
            // the invariant culture, so the text keeps the fixed pattern, seconds included,
            // whatever the regional settings.
            SetBXConfigValue(p, RUNNING_STATUS_CONFIG_KEY, p.GetDateTimeNow().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }
        #endregion

        #region Bookings
        /// <summary>The booking with this code, with its transient names; no row for an unknown code.</summary>
        public BxPPSDataSet.PDCBookingDataTable PDCBookingTableQueryByID(BxDBConnectionParams p, string id)
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                return DAL(p).PDCBookingsQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.PDCBooking.CodeColumn, id), null);
        }

        /// <summary>The bookings in this state that are not undone and were posted until the given time, the earliest first.</summary>
        public BxPPSDataSet.PDCBookingDataTable PDCBookingTableQueryNotUndoneByProcessState(BxDBConnectionParams p, int processState, bool withTransientFields, DateTime until)
        {
            BxPPSDataSet.PDCBookingDataTable t = BxPPSDataSet.Me.PDCBooking;
            // Posting date and time are separate columns, so until is split: earlier days pass
            // whole, and on the day itself the time must be at most until's hour and minute. For
            // until at 14:37:50, a booking of that day at 14:37 passes and one at 14:38 does not,
            // because seconds are dropped.
            string filter = BxCoreUtility.ClauseEQ(t.IsUndoneColumn, false) + " AND " + BxCoreUtility.ClauseEQ(t.InventoryProcessStateColumn, processState)
                + " AND (" + BxCoreUtility.ClauseLT(t.PostingDateColumn, until.Date) + " OR (" + BxCoreUtility.ClauseEQ(t.PostingDateColumn, until.Date)
                + " AND " + BxCoreUtility.ClauseLE(t.PostingTimeColumn, new BxTime(until.Hour, until.Minute)) + "))";
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
            {
                // withTransientFields chooses between the data layer's booking query, which adds
                // the transient fields, and a plain table query; both use the same filter.
                BxPPSDataSet.PDCBookingDataTable bookings = withTransientFields ? DAL(p).PDCBookingsQuery(tx, filter, null)
                    : tx.QueryDataTable<BxPPSDataSet.PDCBookingDataTable>(filter, null);
                // Sorted in memory after the read, not by the query.
                return DAL(p).PDCBookingsSortByPostingDateAndTime(bookings, true);
            }
        }

        /// <summary>The bookings in Error that are not undone and failed until now (or have no failure time); the scheduler decides which to retry.</summary>
        public BxPPSDataSet.PDCBookingDataTable PDCBookingTableQueryProcessStateErrorRetry(BxDBConnectionParams p, DateTime now)
        {
            BxPPSDataSet.PDCBookingDataTable t = BxPPSDataSet.Me.PDCBooking;
            // Error is state 2. PDCBookingProcess stores the failure date without its time, so
            // comparing it with now lets through bookings that failed on earlier days or today,
            // and a null date always passes.
            string filter = BxCoreUtility.ClauseEQ(t.IsUndoneColumn, false) + " AND " + BxCoreUtility.ClauseEQ(t.InventoryProcessStateColumn, (int)BxPPSDataSet.VVPDCProcessStateEnum.Error)
                + " AND (" + BxCoreUtility.ClauseIsNull(t.InventoryProcessDateColumn) + " OR " + BxCoreUtility.ClauseLE(t.InventoryProcessDateColumn, now) + ")";
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                return DAL(p).PDCBookingsSortByPostingDateAndTime(tx.QueryDataTable<BxPPSDataSet.PDCBookingDataTable>(filter, null), true);
        }

        public void PDCBookingUpdate(BxDBConnectionParams p, BxPPSDataSet.PDCBookingRow row)
        {
            // Writes the row back in its own transaction; a failure is rethrown through Run, and
            // PDCBookingProcess, which calls this outside its try block, does not catch it.
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                Run(tx, () => tx.UpdateDataRow(row));
        }

        /// <summary>
        /// Adds the material rows that the booking lacks: for the backflushed materials of the booking's operation (the
        /// material lines after the operation's line, up to the next operation), the base quantity times the booked
        /// quantity of the main product.
        /// </summary>
        public void PDCBooking_InsertMissingMaterials(BxPPSDataSet.PDCBookingRow row)
        {
            BxDBConnectionParams p = myDBConnectionParams;
            BxPPSDALModule dal = DAL(p);
            BxPPSDataSet.ProductionOrders_LinesDataTable lines = BxPPSDataSet.Me.ProductionOrders_Lines;
            using (BxADONETTransaction tx = new BxADONETTransaction(p))
                Run(tx, () =>
                {
                    // IDs of the production order lines that the booking already has material rows
                    // for; those lines are never added a second time.
                    List<string> booked = dal.PDCMaterialQuantitiesQueryWithTransient(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.NewPDCMaterialQuantitiesDataTable().BookingCodeColumn, row.Code), null)
                        .Select(m => m.ProductionOrderMaterialLineID).ToList();
                    // Good plus rejected quantity of every product row whose code is the booking's
                    // main product, e.g. 8 good and 2 rejected give 10; other products do not
                    // count.
                    decimal quantity = ProductQuantities(dal, tx, row).Where(q => q.ProductCode == row.MainProductCodeTrans).Sum(q => q.Quantity + q.RejectedQuantity);
                    List<BxPPSDataObjectSet.ProductionOrders_LinesObjectRow> missing = new List<BxPPSDataObjectSet.ProductionOrders_LinesObjectRow>();
                    // The loop relies on the order in which the query returns the lines: a
                    // material belongs to the booking's operation when it follows that operation's
                    // line and comes before the next operation or supplier-operation line. Lines
                    // before the operation, and all lines if its line never appears, are not
                    // taken.
                    bool inOperation = false;
                    foreach (BxPPSDataObjectSet.ProductionOrders_LinesObjectRow line in dal.ProdOrderLinesQuery(tx, BxCoreUtility.ClauseEQ(lines.DocumentAbsoluteEntrySBOColumn, row.ProductionOrderDocEntry), null, false, false))
                    {
                        // The booking's own operation line is matched by ID before the
                        // operation-line test, so it turns the flag on rather than off; within the
                        // block, only IssueToBackflush lines (code 'B') with no booked row are
                        // collected.
                        if (line.BxID == row.ProductionOrderOperationID) inOperation = true;
                        else if (IsOperationLine(line)) inOperation = false;
                        else if (inOperation && line.ProductionOrderIssueTypeSBO == BxPPSDataSet.VVIssueMethodEnum.IssueToBackflush && !booked.Contains(line.BxID)) missing.Add(line);
                    }

                    BxPPSDataSet.PDCMaterialQuantitiesDataTable materials = BxPPSDataSet.Me.NewPDCMaterialQuantitiesDataTable();
                    foreach (BxPPSDataObjectSet.ProductionOrders_LinesObjectRow line in missing)
                    {
                        BxPPSDataSet.PDCMaterialQuantitiesRow material = materials.NewPDCMaterialQuantitiesRow();
                        // Each new row takes its code from the sequence service of the same
                        // manager that DAL(p) uses, one number per row.
                        material.Code = BxPPS_DALModulesManager.Get(p).GetSequenceService().GetNextNumber();
                        material.BookingCode = row.Code;
                        material.ProductionOrderMaterialLineID = line.BxID;
                        material.MaterialCode = line.ItemNoSBO;
                        // Base quantity per unit times the main product's total, e.g. 0.5 × 10
                        // gives 5.
                        material.Quantity = line.BaseQuantitySBO * quantity;
                        // Every added row uses the booking's bin location.
                        material.BinLocation = row.BinLocation;
                        materials.AddPDCMaterialQuantitiesRow(material);
                    }
                    // All rows are saved at once inside the same transaction; when nothing is
                    // missing, the table is empty.
                    tx.UpdateUserTable(materials);
                });
        }

        private static bool IsOperationLine(BxPPSDataObjectSet.ProductionOrders_LinesObjectRow line)
        {
            // Operation (3) and SupplierOperation (4) both end the previous operation's material
            // block.
            return line.RowType == BxPPSDataSet.VVBOMRowType.ToInt(BxPPSDataSet.VVBOMRowTypeEnum.Operation)
                || line.RowType == BxPPSDataSet.VVBOMRowType.ToInt(BxPPSDataSet.VVBOMRowTypeEnum.SupplierOperation);
        }

        private static BxPPSDataSet.PDCProductQuantitiesDataTable ProductQuantities(BxPPSDALModule dal, BxIADONETTransaction tx, BxPPSDataSet.PDCBookingRow row)
        {
            // The booking's product rows with transient fields, used both for material quantities
            // and for posting.
            return dal.PDCProductQuantitiesQueryWithTransient(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.PDCProductQuantities.BookingCodeColumn, row.Code), null);
        }
        #endregion

        #region Posting a booking
        /// <summary>
        /// Posts the booking to SAP in one DI transaction: the goods issue of its materials, the receipt from production of
        /// the main product (good and rejected), the receipt of its other products, and the completed and rejected
        /// quantities of the operation's production order line. Then the booking is marked processed, or Error with the
        /// message, the time and one more retry; retVal is null on success and the error text otherwise.
        /// </summary>
        public void PDCBookingProcess(BxDBConnectionParams p, BxPPSDataSet.PDCBookingRow row, out string retVal, int userSign, int documentNumberingSeries)
        {
            retVal = null;
            // Undone and already processed bookings return at once with retVal null, without
            // touching the row or its process time.
            if (row.IsUndone || row.InventoryProcessState == BxPPSDataSet.VVPDCProcessStateEnum.Processed) return;

            try
            {
                PostBooking(p, row, userSign, documentNumberingSeries);
                row.InventoryProcessState = BxPPSDataSet.VVPDCProcessStateEnum.Processed;
                row.InventoryProcessError = null;
            }
            catch (Exception e)
            {
                retVal = e.Message;
                // Joins the messages of the whole inner-exception chain with ", ", e.g. an outer
                // "Goods issue failed" with an inner "No stock" gives "Goods issue failed, No
                // stock".
                for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException) retVal += ", " + inner.Message;
                row.InventoryProcessState = BxPPSDataSet.VVPDCProcessStateEnum.Error;
                row.InventoryProcessError = retVal;
                // A null retry count counts as 0, so the first failure stores 1 and each later
                // failure adds one.
                row.InventoryProcessRetryNumber = (BxCoreUtility.IsNullInt(row.InventoryProcessRetryNumber) ? 0 : row.InventoryProcessRetryNumber) + 1;
            }
            // The process time is stamped on success and on failure alike, to the minute;
            // PDCBookingTableQueryProcessStateErrorRetry compares the stored date against its own
            // now.
            DateTime now = p.GetDateTimeNow();
            row.InventoryProcessDate = now.Date;
            row.InventoryProcessTime = new BxTime(now.Hour, now.Minute);
            // Saved in its own transaction, after PostBooking's DI transaction has ended either
            // way.
            PDCBookingUpdate(p, row);
        }

        private void PostBooking(BxDBConnectionParams p, BxPPSDataSet.PDCBookingRow row, int userSign, int documentNumberingSeries)
        {
            BxPPSDALModule dal = DAL(p);
            BxPPSDataSet.ReceiptFromProductionLineRequestDataTable mainProducts = BxPPSDataSet.Me.NewReceiptFromProductionLineRequestDataTable();
            BxPPSDataSet.ReceiptFromProductionLineRequestDataTable otherProducts = BxPPSDataSet.Me.NewReceiptFromProductionLineRequestDataTable();
            BxPPSDataSet.GoodsIssueLineRequestDataTable materials = BxPPSDataSet.Me.NewGoodsIssueLineRequestDataTable();
            BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches = BxPPSDataSet.Me.NewIssueReceiptLineSerialBatchRequestDataTable();
            BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations = BxPPSDataSet.Me.NewIssueReceiptLineBinLocationRequestDataTable();
            // lineByItem maps an item code to the first request line made for it, so serial/batch
            // and bin rows can be linked by that line's code; warehouseByItem holds the warehouse
            // last set for the item.
            Dictionary<string, BxLibCore.BxIDataRow> lineByItem = new Dictionary<string, BxLibCore.BxIDataRow>();
            Dictionary<string, string> warehouseByItem = new Dictionary<string, string>();
            BxPPSDataObjectSet.ProductionOrders_LinesObjectList operationLines;
            // Only the main product's quantities add to these; at the end they are added onto the
            // operation's production order line.
            decimal completed = 0, rejected = 0;

            using (BxADONETTransaction tx = new BxADONETTransaction(p))
            {
                BxPPSDataObjectSet.ProductionOrderOperationObjectRow operation = dal.ProdOrderOperationQuery(tx,
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrderOperation.CodeColumn, row.ProductionOrderOperationID), null);
                operationLines = dal.ProdOrderLinesQueryByBxIDs(tx, new List<string> { row.ProductionOrderOperationID }, false);
                // The booking's operation ID must match an operation record and exactly one
                // production order line, whose quantities are updated last.
                if (operation == null || operationLines.Count != 1) throw new Exception(L.ProdOrderOperationNotFoundFormat(row.ProductionOrderDocEntry, row.OperationCode));
                BxPPSDataObjectSet.ProductionOrdersObjectRow order = dal.ProdOrderQuery(tx,
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, row.ProductionOrderDocEntry), null, true);

                foreach (BxPPSDataSet.PDCProductQuantitiesRow product in ProductQuantities(dal, tx, row))
                {
                    // A product whose code equals the order's item is the main product and needs
                    // no line lookup; any other product looks up the order's lines with its item
                    // code, and the first such line supplies the line number.
                    BxPPSDataObjectSet.ProductionOrders_LinesObjectList byProductLines = product.ProductCode == order.ItemNoSBO ? null
                        : dal.ProdOrderLinesQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocumentAbsoluteEntrySBOColumn, row.ProductionOrderDocEntry)
                            + " AND " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.ItemNoSBOColumn, product.ProductCode), null, false, false);
                    // Each product can give two receipt lines, good first and then rejected; a
                    // zero or negative quantity gives no line.
                    foreach (bool isRejected in new[] { false, true })
                    {
                        decimal quantity = isRejected ? product.RejectedQuantity : product.Quantity;
                        if (quantity <= 0) continue;
                        BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines = byProductLines == null ? mainProducts : otherProducts;
                        BxPPSDataSet.ReceiptFromProductionLineRequestRow line = lines.NewReceiptFromProductionLineRequestRow();
                        // The number counts both tables together, so codes run P1, P2, P3 across
                        // main and other products and stay unique for linking; e.g. a main product
                        // with good and rejected quantities gives P1 and P2, and a by-product then
                        // gives P3.
                        line.Code = "P" + (mainProducts.Count + otherProducts.Count + 1);
                        line.ProductionOrderDocEntryTrans = row.ProductionOrderDocEntry;
                        line.ProductCodeTrans = product.ProductCode;
                        line.QuantityTrans = quantity;
                        line.RejectedTrans = isRejected;
                        line.WarehouseCodeTrans = order.WarehouseSBO;
                        // A product row's own bin location is used when it is positive; otherwise
                        // the booking's bin location is used.
                        line.BinLocationTrans = product.BinLocation > 0 ? product.BinLocation : row.BinLocation;
                        line.IsPmxTransactionTrans = false;
                        // A non-main product with no matching order line still gets a receipt
                        // line, only without an issue method or line number.
                        if (byProductLines != null && byProductLines.Count > 0)
                        {
                            line.IssueMethodTrans = BxPPSDataSet.VVIssueMethodEnum.ByProduction;
                            line.ProductionOrderDocLineTrans = byProductLines[0].LineNumberSBO;
                        }
                        lines.AddReceiptFromProductionLineRequestRow(line);
                        // Only the first line created for a product is kept for linking, which is
                        // the good line when its quantity is positive.
                        if (!lineByItem.ContainsKey(product.ProductCode)) lineByItem.Add(product.ProductCode, line);
                        warehouseByItem[product.ProductCode] = order.WarehouseSBO;
                        if (byProductLines == null && isRejected) rejected += quantity;
                        else if (byProductLines == null) completed += quantity;
                    }
                }

                BxPPSDataSet.PDCMaterialQuantitiesDataTable bookedMaterials = dal.PDCMaterialQuantitiesQueryWithTransient(tx,
                    BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.NewPDCMaterialQuantitiesDataTable().BookingCodeColumn, row.Code), null);
                // Maps each booked material's production order line ID to that line's warehouse,
                // reading each ID once.
                Dictionary<string, string> warehouseByLine = dal.ProdOrderLinesQueryByBxIDs(tx, bookedMaterials.Select(m => m.ProductionOrderMaterialLineID).Distinct().ToList(), false)
                    .ToDictionary(l => l.BxID, l => l.WarehouseSBO);
                // Materials are issued in the booking's visible order; zero or negative quantities
                // are skipped.
                foreach (BxPPSDataSet.PDCMaterialQuantitiesRow booked in bookedMaterials.OrderBy(m => m.VisOrderTrans))
                {
                    if (booked.Quantity <= 0) continue;
                    BxPPSDataSet.GoodsIssueLineRequestRow material = materials.NewGoodsIssueLineRequestRow();
                    // M1, M2 and so on count only issued lines, so a skipped material leaves no
                    // gap.
                    material.Code = "M" + (materials.Count + 1);
                    material.ItemCodeTrans = booked.MaterialCode;
                    material.QuantityTrans = booked.Quantity;
                    string warehouse;
                    // A missing or null line ID leaves the warehouse unset on the issue line.
                    if (warehouseByLine.TryGetValue(booked.ProductionOrderMaterialLineID ?? "", out warehouse)) material.WarehouseTrans = warehouse;
                    materials.AddGoodsIssueLineRequestRow(material);
                    // Products were registered first, so an item booked both as a product and as a
                    // material links to its receipt line.
                    if (!lineByItem.ContainsKey(booked.MaterialCode)) lineByItem.Add(booked.MaterialCode, material);
                    warehouseByItem[booked.MaterialCode] = material.WarehouseTrans;
                }

                foreach (BxPPSDataSet.PDCSerialBatchRow sb in dal.PDCSerialBatchesQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.NewPDCSerialBatchDataTable().BookingCodeColumn, row.Code), null))
                {
                    BxPPSDataSet.IssueReceiptLineSerialBatchRequestRow request = serialsBatches.NewIssueReceiptLineSerialBatchRequestRow();
                    // A row whose item has no request line gets neither link code.
                    LinkToLine(lineByItem, sb.ItemCode, code => request.ReceiveFromProductionLineReqCodeTrans = code, code => request.GoodsIssueLineReqCodeTrans = code);
                    request.SerialBatchNoTrans = sb.SerialBatchNo;
                    request.IsSerialNumberTrans = sb.IsSerialNumber;
                    request.ItemCodeTrans = sb.ItemCode;
                    request.QuantityTrans = sb.Quantity;
                    // The warehouse comes from the item's request line; an item with none gets
                    // null.
                    request.WarehouseCodeTrans = warehouseByItem.ContainsKey(sb.ItemCode) ? warehouseByItem[sb.ItemCode] : null;
                    request.BinLocationTrans = sb.BinLocation;
                    serialsBatches.AddIssueReceiptLineSerialBatchRequestRow(request);
                }

                foreach (BxPPSDataSet.PDCBinLocationRow bin in dal.PDCBinLocationsQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.NewPDCBinLocationDataTable().BookingCodeColumn, row.Code), null))
                {
                    BxPPSDataSet.IssueReceiptLineBinLocationRequestRow request = binLocations.NewIssueReceiptLineBinLocationRequestRow();
                    LinkToLine(lineByItem, bin.ItemCode, code => request.ReceiveFromProductionLineReqCodeTrans = code, code => request.GoodsIssueLineReqCodeTrans = code);
                    request.WarehouseCodeTrans = warehouseByItem.ContainsKey(bin.ItemCode) ? warehouseByItem[bin.ItemCode] : null;
                    request.BinLocationTrans = bin.BinLocation;
                    request.QuantityTrans = bin.Quantity;
                    binLocations.AddIssueReceiptLineBinLocationRequestRow(request);
                }
            }

            // The document date-time joins the booking's posting date and time; the date is also
            // passed on its own.
            DateTime postingDate = BxCoreUtility.JoinDateTimeComposite(row.PostingDate, row.PostingTime);
            string errorMessage;
            using (BxSBODITransaction sboTx = new BxSBODITransaction(p))
                Run(sboTx, () =>
                {
                    // Documents go out in a fixed order inside one DI transaction: goods issue,
                    // main receipt, other receipts, then the line quantities. The same
                    // serial/batch and bin tables go to each call, with each row carrying the code
                    // of the line it belongs to, and any exception makes Run flag the whole
                    // transaction.
                    if (materials.Count > 0)
                        dal.GoodsIssue(sboTx, materials, serialsBatches, binLocations, row.PostingDate, row.Code, null, null, true, out errorMessage, postingDate, documentNumberingSeries);
                    if (mainProducts.Count > 0)
                        dal.ReceiptFromProductionMainProduct(sboTx, mainProducts, serialsBatches, binLocations, BxCoreUtility.NULL_Int, row.PostingDate, row.Code, null, null, true,
                            out errorMessage, postingDate, documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum.None);
                    if (otherProducts.Count > 0)
                        dal.ReceiptFromProductionByOrUfProduct(sboTx, otherProducts, serialsBatches, binLocations, BxCoreUtility.NULL_Int, row.PostingDate, row.Code, null, null, true,
                            out errorMessage, postingDate, documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum.None);
                    // completed and rejected are added to the line's current totals, e.g. 40
                    // already completed plus 8 booked gives 48.
                    operationLines[0].CompletedQuantity += completed;
                    operationLines[0].RejectedQuantity += rejected;
                    dal.ProdOrderLineUpdateCompletedAndRejectedQuantities(sboTx, operationLines);
                });
        }

        /// <summary>Links a serial/batch or bin row to the request line of its item: a product's receipt line or a material's issue line.</summary>
        private static void LinkToLine(Dictionary<string, BxLibCore.BxIDataRow> lineByItem, string itemCode, Action<string> toReceiptLine, Action<string> toIssueLine)
        {
            BxLibCore.BxIDataRow line;
            // A null item code is looked up as empty, so it matches only an empty item code.
            if (!lineByItem.TryGetValue(itemCode ?? "", out line)) return;
            // The line's row type decides which link column gets the code: a receipt line or an
            // issue line.
            if (line is BxPPSDataSet.ReceiptFromProductionLineRequestRow) toReceiptLine(line.Code);
            else toIssueLine(line.Code);
        }
        #endregion
    }
}
