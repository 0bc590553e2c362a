/*
 * Builds resource capacity segments from shift plans, links them into a chain with their
 * neighbours, and runs allocation and GL account lookups, all through the caller's transaction.
 * ResourceCapacitySegmentCreate calls ResourceCapacitySegmentCreateCoreToDataTable to turn each
 * shift plan day and its shifts into segment rows, then stores them and patches the Prev/Next
 * references of the neighbouring segments with direct SQL updates.
 * ResourceCapacitySegmentGetSibling finds the nearest stored segment before or after a date, the
 * kind of neighbour that creation links to. ResourceAllocationsQueryForParams turns query
 * parameters into one filter, and uses a hand-built join query when product or operation ranges
 * need other tables. ItemGetAccount picks the WIP account source from the item's GL method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using BxDALInterfaces;
using BxPPSDataSets;
using BxPPSDataSets.BxPPSDataSetTableAdapters;
using BxPPSDALModules;
using BxPPSDALModules.LayoutOptTypes;

using BxLibCore;
using BxDALforADONET;
using BxDALforSBODIAPI;

namespace BxPPSDALModules
{
    public partial class BxPPSDALModule
    {
        /// <summary>
        /// Fills a new work center features table with the filter and ordering passed through as
        /// given, and returns it whether or not any rows matched.
        /// </summary>
        public BxPPSDataSet.WorkCenterFeaturesDataTable WorkCenterFeaturesQuery(BxIADONETTransaction tx, string filter, string orderBy)
        {
            BxPPSDataSet.WorkCenterFeaturesDataTable qResult = BxPPSDataSet.Me.NewWorkCenterFeaturesDataTable();
            new BxDataTableAdapter(tx, qResult, filter, orderBy).Fill();
            return qResult;
        }

        /// <summary>
        /// Returns the closest segment of the work center strictly after (next) or strictly before
        /// (not next) the given day, or null if there is none.
        /// </summary>
        public BxPPSDataSet.ResourceCapacitySegmentRow ResourceCapacitySegmentGetSibling(BxIADONETTransaction tx, string workCenterCode, DateTime date, bool next)
        {
            BxPPSDataSet.ResourceCapacitySegmentDataTable dt = new BxPPSDataSet.ResourceCapacitySegmentDataTable();
            // Only DateFrom is compared, not time, so segments that start on the same day as date
            // are never returned, even when they start later in that day.
            string filter = ClauseEQ(dt.WorkCenterCodeColumn, workCenterCode) + " AND ";
            string orderBy;
            if (next)
            {
                // Ascending date then time, so the first row is the earliest shift of the nearest
                // later day.
                filter += ClauseGT(dt.DateFromColumn, date);
                orderBy = QDBColumnName(dt.DateFromColumn) + ", " + QDBColumnName(dt.TimeFromColumn);
            }
            else
            {
                filter += ClauseLT(dt.DateFromColumn, date);
                // Descending order makes the first row the last shift of the nearest earlier day.
                orderBy = QDBColumnName(dt.DateFromColumn) + " DESC, " + QDBColumnName(dt.TimeFromColumn) + " DESC";
            }

            int rowCount = new BxDataTableAdapter(tx, dt, filter, orderBy, 1).Fill();
            // Any fill count other than exactly one row is treated as no sibling and gives null.
            if (rowCount == 1)
                return dt[0];

            return null;
        }

        /// <summary>
        /// On return fromDate and toDate hold the first and last shift plan day that produced a
        /// segment, or NULL_Date when none did. prevRow and nextRow are the existing segments
        /// around the new range; either may be null.
        /// </summary>
        public void ResourceCapacitySegmentCreate(BxIADONETTransaction tx, BxPPSDataSet.WorkCenterRow workCenterRow, ref DateTime fromDate, ref DateTime toDate, BxPPSDataSet.ResourceCapacitySegmentRow prevRow, BxPPSDataSet.ResourceCapacitySegmentRow nextRow, BxISequenceService sequenceService)
        {
            BxPPSDataSet.ResourceCapacitySegmentDataTable datatable;
            BxPPSDataSet.ResourceCapacitySegmentRow prevSegment;
            string lastCode;
            // Passing null as the shift data set makes the core method load shifts and shift plan
            // days from the database for the given range.
            ResourceCapacitySegmentCreateCoreToDataTable(tx, workCenterRow, ref fromDate, ref toDate, prevRow, sequenceService, out datatable, out prevSegment, out lastCode, null);

            // lastCode is set to -1 by the core method and changes only when it fetches a sequence
            // block, which happens before the first row is built, so -1 here means no rows were
            // created.
            if (sequenceService.SequenceToLong(lastCode) == -1)
                return;       // nothing was updated, so there is nothing else to do
            else
            {
                if (nextRow != null)
                {
                    // prevSegment is the last new row here, so this closes the chain onto the
                    // existing next segment. nextRow is not in datatable, so its new
                    // PrevSegmentDate only reaches the database through the update further down.
                    prevSegment.NextCode = nextRow.Code;
                    prevSegment.NextSegmentDate = nextRow.DateFrom.Date;
                    nextRow.PrevSegmentDate = prevSegment.DateFrom.Date;
                }

                // One command object is reused for the two neighbour updates below by swapping its
                // text.
                using (BxSqlCommand sql = new BxSqlCommand("", tx))
                {
                    // writing next code for resource capacities with sql updates (using sql update statements)

                    List<string> savedNextCodes = new List<string>();
                    // First pass: each new row is saved with NextCode cleared, and the codes are
                    // kept in row order so they can be put back exactly.
                    foreach (BxPPSDataSet.ResourceCapacitySegmentRow row in datatable.Rows)
                    {
                        savedNextCodes.Add(row.NextCode);
                        row.NextCode = null;
                    }

                  tx.UpdateUserTable(datatable);
                  // AcceptChanges marks the inserted rows Unchanged, so putting the NextCode
                  // values back makes them Modified and the second UpdateUserTable writes them as
                  // updates instead of inserting the rows again.
                  datatable.AcceptChanges();

                    { int i = 0;
                    foreach (BxPPSDataSet.ResourceCapacitySegmentRow row in datatable.Rows)
                        row.NextCode = savedNextCodes[i++];
                    }

                   // Second pass stores the restored NextCode values, including the link from the
                   // last new row to nextRow set above.
                   tx.UpdateUserTable(datatable);

                    //  write the prev code of the next capacity
                    if (nextRow != null)
                    {
                        // Points the existing next segment back at the last new segment; it is
                        // updated by code because it is not a row of datatable.
                        string sqlCommand = "UPDATE " + QDBTableName(datatable) + " SET " + ClauseEQ(datatable.PrevCodeColumn, prevSegment.Code) + ", " + ClauseEQ(datatable.PrevSegmentDateColumn, nextRow.PrevSegmentDate) + " WHERE " + ClauseEQ(datatable.CodeColumn, nextRow.Code);

                        sql.CommandText = sqlCommand;
                        sql.ExecuteNonQuery();
                    }

                    //  write the next code of the prev capacity
                    if (prevRow != null)
                    {
                        // prevRow's NextCode and NextSegmentDate were set in memory by the core
                        // method when it chained the first new row to it; this writes them to the
                        // stored row.
                        string sqlCommand = "UPDATE " + QDBTableName(datatable) + " SET " + ClauseEQ(datatable.NextCodeColumn, prevRow.NextCode) + ", " + ClauseEQ(datatable.NextSegmentDateColumn, prevRow.NextSegmentDate) + " WHERE " + ClauseEQ(datatable.CodeColumn, prevRow.Code);

                        sql.CommandText = sqlCommand;
                        sql.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the capacity segments for the given resource. It checks the Shift (time) and Shift days (days) settings in order to get the dates and times.
        /// </summary>
        /// <param name="tx">The transaction.</param>
        /// <param name="resourceRow">The resource row.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <param name="prevRow">The prev row.</param>
        /// <param name="sequenceService">The sequence service.</param>
        /// <exception cref="System.Exception">Unhandled resource type.</exception>
        public virtual void ResourceCapacitySegmentCreateCoreToDataTable(BxIADONETTransaction tx, BxPPSDataSet.IResourceRow resourceRow, ref DateTime fromDate, ref DateTime toDate,
            BxPPSDataSet.ResourceCapacitySegmentRow prevRow, BxISequenceService sequenceService, out BxPPSDataSet.ResourceCapacitySegmentDataTable resourceCapacitySegmentTable,
            out BxPPSDataSet.ResourceCapacitySegmentRow prevSegment, out string lastCode, BxPPSDataSet shiftDataSet)
        {
            // The shift and shift plan day tables come either from the supplied data set, topped
            // up from the database, or entirely from the database.
            BxPPSDataSet.ShiftDataTable shiftTable;
            BxPPSDataSet.ShiftPlanDayDataTable shiftPlanDayTable;

            // Groups shifts by their ShiftDayType. Each list keeps shift table order, which is
            // FromTime order when the shifts are loaded here.
            BxDictionary<string /*shiftDayType*/, List<BxPPSDataSet.ShiftRow>> ShiftPlanDayTypeDictionary = new BxDictionary<string /*shiftDayType*/, List<BxPPSDataSet.ShiftRow>>();
            // With a supplied data set its Shift table is used directly, so the merge below also
            // adds rows to the caller's data set.
            if (shiftDataSet != null)
            {
                shiftTable = shiftDataSet.Shift;
                shiftPlanDayTable = BxPPSDataSet.Me.NewShiftPlanDayDataTable();
                BxPPSDataSet.ShiftPlanDayDataTable dt = BxPPSDataSet.Me.NewShiftPlanDayDataTable();
                foreach (var row in shiftDataSet.ShiftPlanDay)
                {
                    // Keeps only days of this resource's shift model whose day lies within
                    // fromDate..toDate; time of day is ignored.
                    if (row.ShiftPlan == resourceRow.ShiftModel && row.Date.Date >= fromDate.Date && row.Date.Date <= toDate.Date)
                        dt.ImportRow(row);
                }
                // Rows are copied through a temporary table and Select by Date so that
                // shiftPlanDayTable is in date order, which the segment chaining below depends on.
                foreach (var row in dt.Select(null, DBColumnName(shiftPlanDayTable.DateColumn)))
                    shiftPlanDayTable.ImportRow(row);

                // load the shift days after the last given one from the database
                if (shiftPlanDayTable.Count > 0)
                {
                    BxPPSDataSet.ShiftPlanDayRow lastDay = (BxPPSDataSet.ShiftPlanDayRow)shiftPlanDayTable.Select(null, DBColumnName(shiftPlanDayTable.DateColumn) + " DESC")[0];
                    // Example: supplied days reach day 10 and toDate is day 15, so days 11 to 15
                    // of this shift model are read from the database and merged after the supplied
                    // ones.
                    if (lastDay.Date < toDate)
                    {
                        BxPPSDataSet.ShiftDataTable missingShifts = BxPPSDataSet.Me.NewShiftDataTable();
                        BxPPSDataSet.ShiftPlanDayDataTable missingDays = BxPPSDataSet.Me.NewShiftPlanDayDataTable();
                        // All shifts are loaded without a filter, ordered by start time, and
                        // merged into the supplied shift table.
                        new BxDataTableAdapter(tx, missingShifts, null, QDBColumnName(missingShifts.FromTimeColumn)).Fill();
                        new BxDataTableAdapter(tx, missingDays, ClauseGE(missingDays.DateColumn, lastDay.Date.AddDays(1)) + " AND " + ClauseLE(missingDays.DateColumn, toDate) + " AND " + ClauseEQ(missingDays.ShiftPlanColumn, resourceRow.ShiftModel), QDBColumnName(missingDays.DateColumn)).Fill();
                        shiftTable.Merge(missingShifts);
                        shiftPlanDayTable.Merge(missingDays);
                    }
                }
            }
            else
            {
                // Without a supplied set, all shifts are loaded by start time and the plan days of
                // this shift model in the inclusive date range are loaded by date.
                shiftTable = BxPPSDataSet.Me.NewShiftDataTable();
                shiftPlanDayTable = BxPPSDataSet.Me.NewShiftPlanDayDataTable();

                new BxDataTableAdapter(tx, shiftTable, null, QDBColumnName(shiftTable.FromTimeColumn)).Fill();
                new BxDataTableAdapter(tx, shiftPlanDayTable, ClauseGE(shiftPlanDayTable.DateColumn, fromDate) + " AND " + ClauseLE(shiftPlanDayTable.DateColumn, toDate) + " AND " + ClauseEQ(shiftPlanDayTable.ShiftPlanColumn, resourceRow.ShiftModel), QDBColumnName(shiftPlanDayTable.DateColumn)).Fill();
            }

            // Builds the day-type lookup used to find the shifts of each plan day.
            foreach (BxPPSDataSet.ShiftRow shift in shiftTable)
            {
                if (!ShiftPlanDayTypeDictionary.ContainsKey(shift.ShiftDayType))
                    ShiftPlanDayTypeDictionary.Add(shift.ShiftDayType, new List<BxPPSDataSet.ShiftRow>());
                ShiftPlanDayTypeDictionary[shift.ShiftDayType].Add(shift);
            }

            resourceCapacitySegmentTable = new BxPPSDataSet.ResourceCapacitySegmentDataTable();
            prevSegment = prevRow;

            bool firstRow = true;
            // Both ref dates are reset here and then track the first and last plan day that
            // produced a row, so they stay NULL_Date when none did.
            fromDate = BxCoreUtility.NULL_Date;
            toDate = BxCoreUtility.NULL_Date;

            // Starting with code 0 and lastCode -1 makes the first comparison in the loop fetch a
            // block. Example: a block returning codes 100 to 149 serves 50 rows, and incrementing
            // past 149 fetches the next block.
            string code = sequenceService.LongToSequence(0L);
            lastCode = sequenceService.LongToSequence(-1L);

            // Create ResourceCapacitySegment Rows

            bool shiftDayFound = false;

            // for each shift day...
            foreach (BxPPSDataSet.ShiftPlanDayRow shiftPlanDay in shiftPlanDayTable)
            {
                // find shift planday with this day type
                if (!BxCoreUtility.IsEmpty(shiftPlanDay.ShiftDayType) && ShiftPlanDayTypeDictionary.ContainsKey(shiftPlanDay.ShiftDayType))
                {
                    // Set only for plan days whose day type has shifts; days with an empty or
                    // unknown type are skipped silently.
                    shiftDayFound = true;
                    List<BxPPSDataSet.ShiftRow> shifts;
                    shifts = ShiftPlanDayTypeDictionary[shiftPlanDay.ShiftDayType];

                    // for each shift, create work center capacity segment
                    foreach (BxPPSDataSet.ShiftRow shift in ShiftPlanDayTypeDictionary[shiftPlanDay.ShiftDayType])
                    {
                        if (sequenceService.SequenceToLong(code) > sequenceService.SequenceToLong(lastCode))
                            sequenceService.GetBlock(50, out code, out lastCode);

                        BxPPSDataSet.ResourceCapacitySegmentRow row = resourceCapacitySegmentTable.NewResourceCapacitySegmentRow();

                        // The first created row fixes fromDate; its PrevSegmentDate is set here
                        // for the no-predecessor case and overwritten below when a predecessor
                        // exists.
                        if (firstRow)
                        {
                            firstRow = false;
                            fromDate = shiftPlanDay.Date;
                            if (prevSegment != null)
                                row.PrevSegmentDate = prevSegment.DateFrom.Date;
                            else
                                row.PrevSegmentDate = BxCoreUtility.NULL_Date;
                        }

                        row.Code = code.ToString();
                        row.Name = row.Code;
                        row.ShiftCode = shift.Code;
                        row.Shift = shift.Shift;
                        row.ShiftDay = shift.ShiftDayType;
                        row.ShiftDescriptionTrans = shift.Description;
                        row.TimeFrom = shift.FromTime;
                        row.TimeTo = shift.ToTime;
                        row.DateFrom = shiftPlanDay.Date;
                        // A shift ending at BxTime.LastOrFirstMinuteInDay is given the next day as
                        // DateTo, so the span below covers the whole shift.
                        row.DateTo = shiftPlanDay.Date.AddDays(shift.ToTime == BxTime.LastOrFirstMinuteInDay ? 1 : 0);
                        // Duration is the span in seconds between the joined start and end
                        // date-times. Example: 06:00 to 14:00 on one day gives 28800.
                        row.Duration = (decimal)(BxCoreUtility.JoinDateTimeComposite(row.DateTo, row.TimeTo) - BxCoreUtility.JoinDateTimeComposite(row.DateFrom, row.TimeFrom)).TotalSeconds;
                        row.IsFree = true;
                        row.IsOvertime = shift.IsOvertime;
                        row.IsProductive = shift.IsProductive;
                        row.IsUnlimited = resourceRow.IsUnlimited;
                        row.MaxAmount = row.Amount = resourceRow.Quantity;

                        // Links each row to the one before it. For the first row that is prevRow,
                        // whose NextCode and NextSegmentDate change in memory here and are written
                        // by the caller.
                        if (prevSegment != null)
                        {
                            row.PrevCode = prevSegment.Code;
                            row.PrevSegmentDate = prevSegment.DateFrom.Date;

                            prevSegment.NextCode = row.Code;
                            prevSegment.NextSegmentDate = row.DateFrom.Date;
                        }
                        // NextSegmentDate stays NULL_Date until a following row is created; the
                        // last row's next link is set by the caller only when a next segment
                        // exists.
                        row.NextSegmentDate = BxCoreUtility.NULL_Date;

                        // set productive ratio, at least 1
                        row.ProductiveRatio = shift.ProductiveRatio;
                        // A ratio of zero or below is replaced by 1.
                        if (row.ProductiveRatio <= 0)
                            row.ProductiveRatio = 1;

                        row.ResourceType = resourceRow.ResourceType;
                        // The resource code goes into the column that matches the resource type;
                        // any other type throws and ends the method with no rows saved.
                        switch (resourceRow.ResourceType)
                        {
                            case BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter:
                                row.WorkCenterCode = resourceRow.Code;
                                break;
                            case BxPPSDataSet.VVOperationResourceTypeEnum.Employee:
                                row.EmployeeResCode = resourceRow.Code;
                                break;
                            case BxPPSDataSet.VVOperationResourceTypeEnum.Tool:
                                row.ToolCode = resourceRow.Code;
                                break;
                            case BxPPSDataSet.VVOperationResourceTypeEnum.Constraint:
                                row.ConstraintCode = resourceRow.Code;
                                break;
                            default:
                                throw new Exception(BxPPSLocalization.C.ExceptionUnhandledResourceType(resourceRow.ResourceType.ToString()));
                        }

                        row.MaxAmount = row.Amount = resourceRow.Quantity;
                        row.ResourceAllocationCode = "";

                        // This row becomes the predecessor of the next one, and toDate moves to
                        // the current plan day.
                        prevSegment = row;
                        toDate = shiftPlanDay.Date;

                        sequenceService.IncrementSequence(ref code);

                        resourceCapacitySegmentTable.Rows.Add(row);
                    }
                }
            }

            // Only warns when the days came from the database and none had shifts; the method
            // returns an empty table and lastCode of -1, which the caller treats as nothing to do.
            if (shiftDataSet == null && !shiftDayFound)
            {
                BxCoreUtility.DebugWriteLine("It seems there are no Shifts set for the allocatable interval. Please check your Shift settings.");
                // Do not throw exception since users are only getting confused.
                // A: "Error creating Resource Capacity Segments for Work Center XX: 'shiftPlanDay.shiftDayType' cannot be null."
                // B: "There is no shift on this day due to your shift model settings."
            }
        }

        /// <summary>
        /// Collects conditions in df and extra FROM tables in ds, adding " AND " only when df
        /// already has text, so any mix of parameters forms one valid condition.
        /// </summary>
        public virtual BxPPSDataSet.ResourceAllocationDataTable ResourceAllocationsQueryForParams(BxIADONETTransaction tx, BxPPSDataSet.QueryParameters qparams)
        {
            string df = "";

            // The work center range is applied when either bound is set; ClauseRange gets both
            // bounds as given.
            if (!(BxCoreUtility.IsEmpty(qparams.WorkCenterFrom) && BxCoreUtility.IsEmpty(qparams.WorkCenterTo)))
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                df += BxCoreUtility.ClauseRange(BxPPSDataSet.Me.ResourceAllocation.WorkCenterCodeColumn, qparams.WorkCenterFrom, qparams.WorkCenterTo);
            }

            if (!BxCoreUtility.IsEmpty(qparams.DateFrom))
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                // Keeps allocations ending after DateFrom, or ending on DateFrom with TimeTo after
                // BxTime.LastOrFirstMinuteInDay.
                df += "(" + BxCoreUtility.ClauseGT(BxPPSDataSet.Me.ResourceAllocation.DateToColumn, qparams.DateFrom)
                    + " OR (" + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.DateToColumn, qparams.DateFrom)
                    + " AND " + BxCoreUtility.ClauseGT(BxPPSDataSet.Me.ResourceAllocation.TimeToColumn, BxTime.LastOrFirstMinuteInDay)
                    + "))";
            }

            if (!BxCoreUtility.IsEmpty(qparams.DateTo))
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                // Combined with the DateFrom test, this keeps allocations that overlap the
                // requested period.
                df += BxCoreUtility.ClauseLE(BxPPSDataSet.Me.ResourceAllocation.DateFromColumn, qparams.DateTo);
            }

            // Check if production order has a feature
            if (!BxCoreUtility.IsEmpty(qparams.Feature))
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                // Correlated EXISTS on the requirement code, so an allocation is kept only if its
                // requirement has the requested feature; no join table is added for this.
                df += "EXISTS (SELECT p." + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements.CodeColumn)
                    + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements) + " p"
                    + " WHERE " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceAllocation) + "." + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ResourceAllocation.RequirementCodeColumn)
                    + " = p." + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements.CodeColumn)
                    + " AND p." + BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements.FeatureColumn) + " = " + BxCoreUtility.ToSQLString(qparams.Feature) + ")";
            }

            string ds = "";
            if (!BxCoreUtility.IsEmpty(qparams.ProductFrom) || !BxCoreUtility.IsEmpty(qparams.ProductTo))
            {
                // add join to production orders and restrictions on production order
                ds += ", " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrders);
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                // The join to production orders is written as a column-to-column equality in the
                // WHERE text, with the table added to ds.
                df += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocEntryColumn);
                df += " AND " + BxCoreUtility.ClauseRange(BxPPSDataSet.Me.ProductionOrders.ItemNoSBOColumn, qparams.ProductFrom, qparams.ProductTo);
            }

            // When only one order kind is included, allocations are limited to that allocation
            // type; when both or neither are included, no type filter is added.
            if (!qparams.IncludePlannedProdOrders || !qparams.IncludeReleasedProdOrders)
            {
                if (qparams.IncludeReleasedProdOrders)
                {
                    if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                    df += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.AllocationTypeColumn, BxPPSDataSet.VVAllocationType.ToInt(BxPPSDataSet.VVAllocationType.Released));
                }
                else if (qparams.IncludePlannedProdOrders)
                    df += (BxCoreUtility.IsEmpty(df) ? "" : " AND ") + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.AllocationTypeColumn, BxPPSDataSet.VVAllocationType.ToInt(BxPPSDataSet.VVAllocationTypeEnum.Forecast));
            }

            if (!BxCoreUtility.IsEmpty(qparams.OperationFrom) || !BxCoreUtility.IsEmpty(qparams.OperationTo))
            {
                // add join to production order operations and restrictions on production order operations

                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                // If product and operation ranges are both set, both tables are joined.
                ds += ", " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements);

                df += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.RequirementCodeColumn, BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements.CodeColumn);
                df += " AND " + BxCoreUtility.ClauseRange(BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements.OperationCodeColumn, qparams.OperationFrom, qparams.OperationTo);
            }

            // The range applies when either bound is above zero; zero means not set.
            if (qparams.ProductionOrderDocNumFrom > 0 || qparams.ProductionOrderDocNumTo > 0)
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                df += BxCoreUtility.ClauseRange(BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocNumColumn, qparams.ProductionOrderDocNumFrom, qparams.ProductionOrderDocNumTo);
            }

            if (qparams.ProductionOrderDocLine > 0)
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                df += BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocLineIDColumn, qparams.ProductionOrderDocLine);
            }

            if (qparams.ProductionOrderDocEntryFrom > 0 || qparams.ProductionOrderDocEntryTo > 0)
            {
                if (!BxCoreUtility.IsEmpty(df)) df += " AND ";
                df += BxCoreUtility.ClauseRange(BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocEntryColumn, qparams.ProductionOrderDocEntryFrom, qparams.ProductionOrderDocEntryTo);
            }

            // needed to join additional tables
            if (ds.Length > 0)
            {
                // Selects only ResourceAllocation columns so each result row can be loaded into a
                // ResourceAllocation row.
                string s = "SELECT " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceAllocation) + ".* FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceAllocation);
                s += ds;

                if (!BxCoreUtility.IsEmpty(df)) s += " WHERE " + df;

                TxADONETRecordset rs = new TxADONETRecordset(tx, s);
                BxPPSDataSet.ResourceAllocationDataTable retValue = BxPPSDataSet.Me.NewResourceAllocationDataTable();
                // Reads the recordset row by row until the end, copying each into a new allocation
                // row.
                while (!rs.EoF)
                {
                    BxPPSDataSet.ResourceAllocationRow row = retValue.NewResourceAllocationRow();
                    rs.LoadDataToDataRow(row);
                    retValue.AddResourceAllocationRow(row);
                    rs.MoveNext();
                }
                return retValue;
            }
            else
            {
                // An empty filter is passed on as null.
                if (BxCoreUtility.IsEmpty(df))
                    df = null;

                return ResourceAllocationQuery(tx, df, null);
            }
        }

        public virtual string ItemGetWIPInventoryAccount(BxIDALTransaction tx, string itemCode, string warehouse)
        {
            // Passes the WIP account column name to the shared lookup.
            return ItemGetAccount(tx, itemCode, warehouse, "WipAcct");
        }

        public virtual string ItemGetWIPInventoryVarianceAccount(BxIDALTransaction tx, string itemCode, string warehouse)
        {
            // Same lookup with the WIP variance account column name.
            return ItemGetAccount(tx, itemCode, warehouse, "WipVarAcct");
        }

        /// <summary>
        /// Reads the item through whichever of the two transaction kinds is given, then reads
        /// accountColumnName from the source chosen by the item's GL method.
        /// </summary>
        protected virtual string ItemGetAccount(BxIDALTransaction tx, string itemCode, string warehouse, string accountColumnName)
        {
            BxPPSDataSet.ItemsRow itemRow;
            if (tx is BxIADONETTransaction)
                itemRow = ItemsGetByKey((BxIADONETTransaction)tx, itemCode, true);
            else if (tx is BxISBODITransaction)
                itemRow = ItemsGetByKey((BxISBODITransaction)tx, itemCode, true);
            else
                throw new Exception("Unhandled transaction type: " + tx.GetType());

            string commandText = null;
            // Each GL method selects its own table: warehouses by warehouse code, OITB by the
            // item's group code, or item-warehouse info by item and warehouse.
            switch (itemRow.SetGLAccountBySBO)
            {
                case BxPPSDataSet.VVGLMethodEnum.AccountByWarehouse:
                    commandText = "SELECT " + accountColumnName + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.Warehouses) + " WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.Warehouses.WarehouseCodeSBOColumn, warehouse);
                    break;
                case BxPPSDataSet.VVGLMethodEnum.AccountByItemGroup:
                    commandText = "SELECT " + accountColumnName + " FROM OITB WHERE ItmsGrpCod = " + BxCoreUtility.ToSQLString(itemRow.ItemsGroupCodeSBO);
                    break;
                case BxPPSDataSet.VVGLMethodEnum.AccountByItemWhse:
                    commandText = "SELECT " + accountColumnName + " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ItemWarehouseInfo) + " WHERE " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ItemWarehouseInfo.ItemCodeSBOColumn, itemCode) + " AND " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ItemWarehouseInfo.WarehouseCodeSBOColumn, warehouse);
                    break;
            }

            // Any other GL method value leaves commandText null and ends in this exception.
            if (BxCoreUtility.IsEmpty(commandText))
                throw new Exception("Set GL Account By property not defined for item " + itemCode);

            // The recordset is disposed on leaving the block, after the account field has been
            // read.
            using (TxISQLRecordset rs = tx.GetRecordset(commandText))
            {
                return rs.GetFieldString(accountColumnName);
            }
        }

    }
}
