/*
 * Declares the dataset's typed tables and row wrappers for work centers, employee resources,
 * tools, constraints, resource features, capacities, capacity segments, allocations, shifts, shift
 * plans and shift plan days, along with a resource interface and a report query parameter object.
 * Each table constructor registers its columns through AddColumn with a name and CLR type, keeps
 * the returned DataColumn objects in properties, and for two tables makes Code the primary key.
 * Each row class casts its Table back to the owning typed table and passes those stored column
 * objects to Get and Set, so a row works only inside the table type that built it. The dataset
 * reaches its own table instances through Table<T>(), and some tables also have New...DataTable
 * methods that construct separate instances.
 */
using System;
using System.Data;
using BxLibCore;

namespace BxPPSDataSets
{
    /// <summary>
    /// Resources: work centers, employees as resources, tools, constraints, features, shifts, capacities and allocations.
    /// </summary>
    public partial class BxPPSDataSet
    {
        /// <summary>A resource whose capacity segments can be created from its shift model.</summary>
        public interface IResourceRow
        {
            /// <summary>
            /// Among the rows declared here, only WorkCenterRow implements this interface; its
            /// Code, ShiftModel, IsUnlimited and Quantity come from stored columns, while its
            /// ResourceType is a constant.
            /// </summary>
            string Code { get; }
            string ShiftModel { get; }
            bool IsUnlimited { get; }
            decimal Quantity { get; }
            /// <summary>
            /// Lets a caller tell which kind of resource an implementing row is without testing its
            /// class; the segment and allocation tables store this same enum as an int column.
            /// </summary>
            VVOperationResourceTypeEnum ResourceType { get; }
        }

        /// <summary>The selection of the resource allocation and material requirement reports; empty or 0 members do not filter.</summary>
        public class QueryParameters
        {
            /// <summary>
            /// Paired From/To members bound a range. A new instance starts with null in every
            /// string member, which is not the same as an empty string.
            /// </summary>
            public string WorkCenterFrom { get; set; }
            public string WorkCenterTo { get; set; }
            public string Feature { get; set; }
            public string ProductFrom { get; set; }
            public string ProductTo { get; set; }
            public string OperationFrom { get; set; }
            public string OperationTo { get; set; }
            public string MaterialFrom { get; set; }
            public string MaterialTo { get; set; }
            /// <summary>
            /// A single int, not a range; it starts at 0 in a new instance.
            /// </summary>
            public int MaterialGroup { get; set; }
            /// <summary>
            /// The empty-or-0 rule does not cover these two, because a DateTime is never empty or
            /// 0. A new instance holds DateTime.MinValue in both.
            /// </summary>
            public DateTime DateFrom { get; set; }
            public DateTime DateTo { get; set; }
            /// <summary>
            /// Both flags start as false in a new instance.
            /// </summary>
            public bool IncludePlannedProdOrders { get; set; }
            public bool IncludeReleasedProdOrders { get; set; }
            /// <summary>
            /// Document numbers and entries are separate int ranges, while ProductionOrderDocLine
            /// is a single value and not a range.
            /// </summary>
            public int ProductionOrderDocNumFrom { get; set; }
            public int ProductionOrderDocNumTo { get; set; }
            public int ProductionOrderDocLine { get; set; }
            public int ProductionOrderDocEntryFrom { get; set; }
            public int ProductionOrderDocEntryTo { get; set; }
        }

        #region WorkCenter
        /// <summary>
        /// Returns the dataset's own instance through Table&lt;T&gt;(). NewWorkCenterDataTable
        /// below creates a different object instead.
        /// </summary>
        public WorkCenterDataTable WorkCenter { get { return Table<WorkCenterDataTable>(); } }
        /// <summary>
        /// Builds a new object with the full column set and key on every call, so it is never the
        /// object the WorkCenter property returns.
        /// </summary>
        public WorkCenterDataTable NewWorkCenterDataTable() { return new WorkCenterDataTable(); }

        public partial class WorkCenterDataTable : BxTypedDataTable<WorkCenterRow>
        {
            public WorkCenterDataTable() : base("WorkCenter", "@BXPWORKCENTER")
            {
                // Code is the only column that is later made the key, so once PrimaryKey is set it
                // must be unique and cannot be null.
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                ShiftModelColumn = AddColumn("U_BXPShiftModel", typeof(string));
                IsUnlimitedColumn = AddColumn("U_BXPIsUnlimited", typeof(bool));
                QuantityColumn = AddColumn("U_BXPQuantity", typeof(decimal));
                // Setting PrimaryKey adds a unique constraint on Code and sets AllowDBNull to
                // false on it. While constraints are enforced, adding a second row with the same
                // Code raises a ConstraintException. FindRowByCode depends on this key.
                PrimaryKey = new[] { CodeColumn };
            }

            /// <summary>
            /// Assigned in the constructor. The row properties use these objects to address the
            /// columns, so replacing one would point every row property at a different column.
            /// </summary>
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn ShiftModelColumn { get; private set; }
            public DataColumn IsUnlimitedColumn { get; private set; }
            public DataColumn QuantityColumn { get; private set; }

            /// <summary>
            /// Passes the code to FindTypedRow as the single key value, which matches the
            /// one-column key set in the constructor.
            /// </summary>
            public WorkCenterRow FindRowByCode(string code) { return FindTypedRow(code); }
        }

        public partial class WorkCenterRow : BxTypedDataRow, IResourceRow
        {
            /// <summary>
            /// Internal and takes a DataRowBuilder, so code outside the assembly cannot create rows
            /// with new; rows come from the table.
            /// </summary>
            internal WorkCenterRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table back to WorkCenterDataTable to reach its column properties.
            /// If the row belonged to any other table type, the cast would throw
            /// InvalidCastException.
            /// </summary>
            private WorkCenterDataTable T { get { return (WorkCenterDataTable)Table; } }

            /// <summary>
            /// Code is the primary key column, so a value written here must stay unique within the
            /// table and must not be null.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            /// <summary>
            /// ShiftModel, IsUnlimited and Quantity satisfy IResourceRow directly from stored
            /// columns, with no conversion.
            /// </summary>
            public string ShiftModel { get { return Get<string>(T.ShiftModelColumn); } set { Set(T.ShiftModelColumn, value); } }
            public bool IsUnlimited { get { return Get<bool>(T.IsUnlimitedColumn); } set { Set(T.IsUnlimitedColumn, value); } }
            public decimal Quantity { get { return Get<decimal>(T.QuantityColumn); } set { Set(T.QuantityColumn, value); } }
            /// <summary>
            /// Has no column behind it and no setter: every row of this table reports WorkCenter.
            /// </summary>
            public VVOperationResourceTypeEnum ResourceType { get { return VVOperationResourceTypeEnum.WorkCenter; } }
        }
        #endregion

        #region EmpResource, Tool, Constraint
        /// <summary>
        /// For these three tables the dataset declares only the instance accessors, with no
        /// New...DataTable factory.
        /// </summary>
        public EmpResourceDataTable EmpResource { get { return Table<EmpResourceDataTable>(); } }
        public ToolDataTable Tool { get { return Table<ToolDataTable>(); } }
        public ConstraintDataTable Constraint { get { return Table<ConstraintDataTable>(); } }

        public partial class EmpResourceDataTable : BxTypedDataTable<EmpResourceRow>
        {
            /// <summary>
            /// Unlike WorkCenterDataTable, this constructor sets no primary key. The table
            /// therefore offers no key lookup, and no key enforces unique Codes.
            /// </summary>
            public EmpResourceDataTable() : base("EmpResource", "@BXPEMPRESOURCE")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
            }

            /// <summary>
            /// Only Code and Name are exposed. The row type has no typed properties, so values are
            /// read through these column objects with the row indexer.
            /// </summary>
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
        }

        public partial class EmpResourceRow : BxTypedDataRow
        {
            /// <summary>
            /// Declares only the builder constructor; read Code and Name with row[table.CodeColumn]
            /// and row[table.NameColumn].
            /// </summary>
            internal EmpResourceRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class ToolDataTable : BxTypedDataTable<ToolRow>
        {
            /// <summary>
            /// Has the same two-column layout as EmpResourceDataTable and also sets no primary key.
            /// </summary>
            public ToolDataTable() : base("Tool", "@BXPTOOL")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
            }

            /// <summary>
            /// Like EmpResource, these are the only way to address the two columns from a ToolRow.
            /// </summary>
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
        }

        public partial class ToolRow : BxTypedDataRow
        {
            /// <summary>
            /// Like EmpResourceRow, declares only the builder constructor.
            /// </summary>
            internal ToolRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class ConstraintDataTable : BxTypedDataTable<ConstraintRow>
        {
            /// <summary>
            /// Same layout again. The segment and allocation tables each carry ConstraintCode,
            /// WorkCenterCode, EmployeeResCode and ToolCode string columns, but no DataRelation
            /// ties them to these tables, so those codes are not checked against them.
            /// </summary>
            public ConstraintDataTable() : base("Constraint", "@BXPCONSTRAINT")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
            }

            /// <summary>
            /// Assigned in the constructor and used with the row indexer, since ConstraintRow has
            /// no typed properties.
            /// </summary>
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
        }

        public partial class ConstraintRow : BxTypedDataRow
        {
            /// <summary>
            /// Declares only the builder constructor.
            /// </summary>
            internal ConstraintRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region ResourceFeature, WorkCenterFeatures
        /// <summary>
        /// ResourceFeature has both the dataset instance and a factory, while WorkCenterFeatures
        /// below has only the factory.
        /// </summary>
        public ResourceFeatureDataTable ResourceFeature { get { return Table<ResourceFeatureDataTable>(); } }
        public ResourceFeatureDataTable NewResourceFeatureDataTable() { return new ResourceFeatureDataTable(); }
        public WorkCenterFeaturesDataTable NewWorkCenterFeaturesDataTable() { return new WorkCenterFeaturesDataTable(); }

        public partial class ResourceFeatureDataTable : BxTypedDataTable<ResourceFeatureRow>
        {
            /// <summary>
            /// Keyed on Code like WorkCenterDataTable, so Code is unique and non-null, and
            /// FindRowByCode works through that key.
            /// </summary>
            public ResourceFeatureDataTable() : base("ResourceFeature", "@BXPRESOURCEFEATURE")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // Same effect as in WorkCenterDataTable: adds a unique constraint and forbids null
                // in Code.
                PrimaryKey = new[] { CodeColumn };
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }

            /// <summary>
            /// Passes the code as the one key value, as WorkCenterDataTable.FindRowByCode does.
            /// </summary>
            public ResourceFeatureRow FindRowByCode(string code) { return FindTypedRow(code); }
        }

        public partial class ResourceFeatureRow : BxTypedDataRow
        {
            internal ResourceFeatureRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts to ResourceFeatureDataTable to reach NameColumn. The row has no Code property,
            /// so read Code through the table's CodeColumn.
            /// </summary>
            private ResourceFeatureDataTable T { get { return (ResourceFeatureDataTable)Table; } }

            /// <summary>
            /// Reads and writes the Name column through the cached column object.
            /// </summary>
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
        }

        /// <summary>Code and Name are those of every user table.</summary>
        public partial class WorkCenterFeaturesDataTable : BxTypedDataTable<WorkCenterFeaturesRow>
        {
            /// <summary>
            /// Does not keep the column objects, so the columns are reached by name, for example
            /// Columns["Code"]. No primary key is set.
            /// </summary>
            public WorkCenterFeaturesDataTable() : base("WorkCenterFeatures", "@BXPWORKCENTERFEATURES")
            {
                // Code and Name are the only columns, and the row type offers no typed properties
                // for them.
                AddColumn("Code", typeof(string));
                AddColumn("Name", typeof(string));
            }
        }

        public partial class WorkCenterFeaturesRow : BxTypedDataRow
        {
            /// <summary>
            /// Declares only the builder constructor.
            /// </summary>
            internal WorkCenterFeaturesRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region ResourceCapacity, ResourceCapacitySegment
        /// <summary>
        /// ResourceCapacity has only a factory, while ResourceCapacitySegment has only the dataset
        /// instance.
        /// </summary>
        public ResourceCapacityDataTable NewResourceCapacityDataTable() { return new ResourceCapacityDataTable(); }
        public ResourceCapacitySegmentDataTable ResourceCapacitySegment { get { return Table<ResourceCapacitySegmentDataTable>(); } }

        /// <summary>Code and Name are those of every user table.</summary>
        public partial class ResourceCapacityDataTable : BxTypedDataTable<ResourceCapacityRow>
        {
            /// <summary>
            /// Same two-column shape as WorkCenterFeaturesDataTable, with no kept column objects
            /// and no primary key.
            /// </summary>
            public ResourceCapacityDataTable() : base("ResourceCapacity", "@BXPRESOURCECAPACITY")
            {
                AddColumn("Code", typeof(string));
                AddColumn("Name", typeof(string));
            }
        }

        public partial class ResourceCapacityRow : BxTypedDataRow
        {
            /// <summary>
            /// Declares only the builder constructor, so values are read by column name.
            /// </summary>
            internal ResourceCapacityRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class ResourceCapacitySegmentDataTable : BxTypedDataTable<ResourceCapacitySegmentRow>
        {
            /// <summary>
            /// Each row carries a resource kind and code, a start and an end each split into a date
            /// and a BxTime, shift fields, flags and amounts. No primary key is set, so no key
            /// rejects duplicate Codes.
            /// </summary>
            public ResourceCapacitySegmentDataTable() : base("ResourceCapacitySegment", "@BXPRESOURCECAPACITYSEGMENT")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // Stored as an int. The row converts it with VVOperationResourceType.ToInt and
                // ToEnum.
                ResourceTypeColumn = AddColumn("U_BXPResourceType", typeof(int));
                // There are four separate code columns, one each for a work center, an employee
                // resource, a tool and a constraint. Nothing in the table ties which of them is
                // filled to ResourceType.
                WorkCenterCodeColumn = AddColumn("U_BXPWorkCenterCode", typeof(string));
                EmployeeResCodeColumn = AddColumn("U_BXPEmployeeResCode", typeof(string));
                ToolCodeColumn = AddColumn("U_BXPToolCode", typeof(string));
                ConstraintCodeColumn = AddColumn("U_BXPConstraintCode", typeof(string));
                // Start and end are each split across a DateTime column and a BxTime column, so
                // moving a segment means writing both columns of that end.
                DateFromColumn = AddColumn("U_BXPDateFrom", typeof(DateTime));
                TimeFromColumn = AddColumn("U_BXPTimeFrom", typeof(BxTime));
                DateToColumn = AddColumn("U_BXPDateTo", typeof(DateTime));
                TimeToColumn = AddColumn("U_BXPTimeTo", typeof(BxTime));
                // Stored on its own and not computed from the From/To columns here, so changing
                // either end leaves Duration unchanged until it is rewritten.
                DurationColumn = AddColumn("U_BXPDuration", typeof(decimal));
                // ShiftCode and Shift are strings like the Code and U_BXPShift columns of
                // ShiftDataTable, but no relation between the tables is declared.
                ShiftCodeColumn = AddColumn("U_BXPShiftCode", typeof(string));
                ShiftColumn = AddColumn("U_BXPShift", typeof(string));
                ShiftDayColumn = AddColumn("U_BXPShiftDay", typeof(string));
                // IsOvertime, IsProductive and ProductiveRatio use the same stored field names as
                // in ShiftDataTable, and IsUnlimited matches the field in WorkCenterDataTable.
                IsFreeColumn = AddColumn("U_BXPIsFree", typeof(bool));
                IsOvertimeColumn = AddColumn("U_BXPIsOvertime", typeof(bool));
                IsProductiveColumn = AddColumn("U_BXPIsProductive", typeof(bool));
                IsUnlimitedColumn = AddColumn("U_BXPIsUnlimited", typeof(bool));
                ProductiveRatioColumn = AddColumn("U_BXPProductiveRatio", typeof(decimal));
                // Both are decimals. The table keeps no rule relating Amount to MaxAmount.
                AmountColumn = AddColumn("U_BXPAmount", typeof(decimal));
                MaxAmountColumn = AddColumn("U_BXPMaxAmount", typeof(decimal));
                // A plain string, with no relation declared to ResourceAllocationDataTable.
                ResourceAllocationCodeColumn = AddColumn("U_BXPResourceAllocationCode", typeof(string));
                // Each neighbour link is a code plus a date. The table declares no relation and no
                // check between these links.
                PrevCodeColumn = AddColumn("U_BXPPrevCode", typeof(string));
                PrevSegmentDateColumn = AddColumn("U_BXPPrevSegmentDate", typeof(DateTime));
                NextCodeColumn = AddColumn("U_BXPNextCode", typeof(string));
                NextSegmentDateColumn = AddColumn("U_BXPNextSegmentDate", typeof(DateTime));
                // The last two columns have no U_BXP prefix, unlike the stored fields above them.
                WorkCenterNameTransColumn = AddColumn("WorkCenterNameTrans", typeof(string));
                ShiftDescriptionTransColumn = AddColumn("ShiftDescriptionTrans", typeof(string));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn ResourceTypeColumn { get; private set; }
            public DataColumn WorkCenterCodeColumn { get; private set; }
            public DataColumn EmployeeResCodeColumn { get; private set; }
            public DataColumn ToolCodeColumn { get; private set; }
            public DataColumn ConstraintCodeColumn { get; private set; }
            public DataColumn DateFromColumn { get; private set; }
            public DataColumn TimeFromColumn { get; private set; }
            public DataColumn DateToColumn { get; private set; }
            public DataColumn TimeToColumn { get; private set; }
            public DataColumn DurationColumn { get; private set; }
            public DataColumn ShiftCodeColumn { get; private set; }
            public DataColumn ShiftColumn { get; private set; }
            public DataColumn ShiftDayColumn { get; private set; }
            public DataColumn IsFreeColumn { get; private set; }
            public DataColumn IsOvertimeColumn { get; private set; }
            public DataColumn IsProductiveColumn { get; private set; }
            public DataColumn IsUnlimitedColumn { get; private set; }
            public DataColumn ProductiveRatioColumn { get; private set; }
            public DataColumn AmountColumn { get; private set; }
            public DataColumn MaxAmountColumn { get; private set; }
            public DataColumn ResourceAllocationCodeColumn { get; private set; }
            public DataColumn PrevCodeColumn { get; private set; }
            public DataColumn PrevSegmentDateColumn { get; private set; }
            public DataColumn NextCodeColumn { get; private set; }
            public DataColumn NextSegmentDateColumn { get; private set; }
            public DataColumn WorkCenterNameTransColumn { get; private set; }
            public DataColumn ShiftDescriptionTransColumn { get; private set; }

            /// <summary>
            /// Returns a row built for this table through NewTypedRow. Unlike
            /// ResourceAllocationDataTable, this table declares no typed add method.
            /// </summary>
            public ResourceCapacitySegmentRow NewResourceCapacitySegmentRow() { return NewTypedRow(); }
        }

        public partial class ResourceCapacitySegmentRow : BxTypedDataRow
        {
            internal ResourceCapacitySegmentRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts to ResourceCapacitySegmentDataTable, so the row's properties work only while
            /// it belongs to that table type.
            /// </summary>
            private ResourceCapacitySegmentDataTable T { get { return (ResourceCapacitySegmentDataTable)Table; } }

            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            public VVOperationResourceTypeEnum ResourceType
            {
                // A null column reads as default(VVOperationResourceTypeEnum), the enum's 0 value,
                // without calling ToEnum. Any stored int, for example 2, goes through ToEnum.
                get { return IsNull(T.ResourceTypeColumn) ? default(VVOperationResourceTypeEnum) : VVOperationResourceType.ToEnum(Get<int>(T.ResourceTypeColumn)); }
                // Always writes ToInt of the value, so this property can never write null back
                // into the column.
                set { Set(T.ResourceTypeColumn, VVOperationResourceType.ToInt(value)); }
            }
            /// <summary>
            /// The four code properties are independent; setting one does not clear the others.
            /// </summary>
            public string WorkCenterCode { get { return Get<string>(T.WorkCenterCodeColumn); } set { Set(T.WorkCenterCodeColumn, value); } }
            public string EmployeeResCode { get { return Get<string>(T.EmployeeResCodeColumn); } set { Set(T.EmployeeResCodeColumn, value); } }
            public string ToolCode { get { return Get<string>(T.ToolCodeColumn); } set { Set(T.ToolCodeColumn, value); } }
            public string ConstraintCode { get { return Get<string>(T.ConstraintCodeColumn); } set { Set(T.ConstraintCodeColumn, value); } }
            /// <summary>
            /// The bool, decimal and DateTime getters from here on call Get&lt;T&gt; without their
            /// own IsNull check, unlike ResourceType.
            /// </summary>
            public DateTime DateFrom { get { return Get<DateTime>(T.DateFromColumn); } set { Set(T.DateFromColumn, value); } }
            public BxTime TimeFrom { get { return Get<BxTime>(T.TimeFromColumn); } set { Set(T.TimeFromColumn, value); } }
            public DateTime DateTo { get { return Get<DateTime>(T.DateToColumn); } set { Set(T.DateToColumn, value); } }
            public BxTime TimeTo { get { return Get<BxTime>(T.TimeToColumn); } set { Set(T.TimeToColumn, value); } }
            /// <summary>
            /// Set independently of the From/To properties and never recalculated here.
            /// </summary>
            public decimal Duration { get { return Get<decimal>(T.DurationColumn); } set { Set(T.DurationColumn, value); } }
            public string ShiftCode { get { return Get<string>(T.ShiftCodeColumn); } set { Set(T.ShiftCodeColumn, value); } }
            public string Shift { get { return Get<string>(T.ShiftColumn); } set { Set(T.ShiftColumn, value); } }
            public string ShiftDay { get { return Get<string>(T.ShiftDayColumn); } set { Set(T.ShiftDayColumn, value); } }
            /// <summary>
            /// Each flag reads its own column, and setting one flag does not change any other.
            /// </summary>
            public bool IsFree { get { return Get<bool>(T.IsFreeColumn); } set { Set(T.IsFreeColumn, value); } }
            public bool IsOvertime { get { return Get<bool>(T.IsOvertimeColumn); } set { Set(T.IsOvertimeColumn, value); } }
            public bool IsProductive { get { return Get<bool>(T.IsProductiveColumn); } set { Set(T.IsProductiveColumn, value); } }
            public bool IsUnlimited { get { return Get<bool>(T.IsUnlimitedColumn); } set { Set(T.IsUnlimitedColumn, value); } }
            public decimal ProductiveRatio { get { return Get<decimal>(T.ProductiveRatioColumn); } set { Set(T.ProductiveRatioColumn, value); } }
            public decimal Amount { get { return Get<decimal>(T.AmountColumn); } set { Set(T.AmountColumn, value); } }
            public decimal MaxAmount { get { return Get<decimal>(T.MaxAmountColumn); } set { Set(T.MaxAmountColumn, value); } }
            public string ResourceAllocationCode { get { return Get<string>(T.ResourceAllocationCodeColumn); } set { Set(T.ResourceAllocationCodeColumn, value); } }
            /// <summary>
            /// The previous and next links are plain values. Setting one side does not update the
            /// neighbouring row.
            /// </summary>
            public string PrevCode { get { return Get<string>(T.PrevCodeColumn); } set { Set(T.PrevCodeColumn, value); } }
            public DateTime PrevSegmentDate { get { return Get<DateTime>(T.PrevSegmentDateColumn); } set { Set(T.PrevSegmentDateColumn, value); } }
            public string NextCode { get { return Get<string>(T.NextCodeColumn); } set { Set(T.NextCodeColumn, value); } }
            public DateTime NextSegmentDate { get { return Get<DateTime>(T.NextSegmentDateColumn); } set { Set(T.NextSegmentDateColumn, value); } }
            /// <summary>
            /// Writable like the stored fields, although the column has no U_BXP prefix.
            /// </summary>
            public string WorkCenterNameTrans { get { return Get<string>(T.WorkCenterNameTransColumn); } set { Set(T.WorkCenterNameTransColumn, value); } }
            public string ShiftDescriptionTrans { get { return Get<string>(T.ShiftDescriptionTransColumn); } set { Set(T.ShiftDescriptionTransColumn, value); } }
        }
        #endregion

        #region ResourceAllocation
        /// <summary>
        /// Has both the dataset instance and a factory, as for WorkCenter.
        /// </summary>
        public ResourceAllocationDataTable ResourceAllocation { get { return Table<ResourceAllocationDataTable>(); } }
        public ResourceAllocationDataTable NewResourceAllocationDataTable() { return new ResourceAllocationDataTable(); }

        public partial class ResourceAllocationDataTable : BxTypedDataTable<ResourceAllocationRow>
        {
            /// <summary>
            /// No primary key is set, so no key rejects duplicate Codes.
            /// </summary>
            public ResourceAllocationDataTable() : base("ResourceAllocation", "@BXPRESOURCEALLOCATION")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // AllocationType and ResourceType are both stored as ints and converted by their
                // own VV helper classes in the row.
                AllocationTypeColumn = AddColumn("U_BXPAllocationType", typeof(int));
                ResourceTypeColumn = AddColumn("U_BXPResourceType", typeof(int));
                WorkCenterCodeColumn = AddColumn("U_BXPWorkCenterCode", typeof(string));
                EmployeeResCodeColumn = AddColumn("U_BXPEmployeeResCode", typeof(string));
                ToolCodeColumn = AddColumn("U_BXPToolCode", typeof(string));
                ConstraintCodeColumn = AddColumn("U_BXPConstraintCode", typeof(string));
                // Uses the same date/BxTime split as the segment table, so each end needs both of
                // its columns written.
                DateFromColumn = AddColumn("U_BXPDateFrom", typeof(DateTime));
                TimeFromColumn = AddColumn("U_BXPTimeFrom", typeof(BxTime));
                DateToColumn = AddColumn("U_BXPDateTo", typeof(DateTime));
                TimeToColumn = AddColumn("U_BXPTimeTo", typeof(BxTime));
                DurationColumn = AddColumn("U_BXPDuration", typeof(decimal));
                // DocEntry, DocNum and DocLineID are int columns, while the OperationID is stored
                // as a string.
                ProductionOrderDocEntryColumn = AddColumn("U_BXPProductionOrderDocEntry", typeof(int));
                ProductionOrderDocNumColumn = AddColumn("U_BXPProductionOrderDocNum", typeof(int));
                ProductionOrderDocLineIDColumn = AddColumn("U_BXPProductionOrderDocLineID", typeof(int));
                ProductionOrderOperationIDColumn = AddColumn("U_BXPProductionOrderOperationID", typeof(string));
                // Has no typed property on the row, so it is read and written through
                // RequirementCodeColumn.
                RequirementCodeColumn = AddColumn("U_BXPRequirementCode", typeof(string));
                PlannedQuantityColumn = AddColumn("U_BXPPlannedQuantity", typeof(decimal));
                // None of the nine columns from here to the end of the constructor has a U_BXP
                // prefix.
                WorkCenterNameTransColumn = AddColumn("WorkCenterNameTrans", typeof(string));
                EmpResourceNameTransColumn = AddColumn("EmpResourceNameTrans", typeof(string));
                ToolNameTransColumn = AddColumn("ToolNameTrans", typeof(string));
                ConstraintNameTransColumn = AddColumn("ConstraintNameTrans", typeof(string));
                FeatureTransColumn = AddColumn("FeatureTrans", typeof(string));
                FeatureNameTransColumn = AddColumn("FeatureNameTrans", typeof(string));
                OperationCodeTransColumn = AddColumn("OperationCodeTrans", typeof(string));
                OperationNameTransColumn = AddColumn("OperationNameTrans", typeof(string));
                MainProductCodeTransColumn = AddColumn("MainProductCodeTrans", typeof(string));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn AllocationTypeColumn { get; private set; }
            public DataColumn ResourceTypeColumn { get; private set; }
            public DataColumn WorkCenterCodeColumn { get; private set; }
            public DataColumn EmployeeResCodeColumn { get; private set; }
            public DataColumn ToolCodeColumn { get; private set; }
            public DataColumn ConstraintCodeColumn { get; private set; }
            public DataColumn DateFromColumn { get; private set; }
            public DataColumn TimeFromColumn { get; private set; }
            public DataColumn DateToColumn { get; private set; }
            public DataColumn TimeToColumn { get; private set; }
            public DataColumn DurationColumn { get; private set; }
            public DataColumn ProductionOrderDocEntryColumn { get; private set; }
            public DataColumn ProductionOrderDocNumColumn { get; private set; }
            public DataColumn ProductionOrderDocLineIDColumn { get; private set; }
            public DataColumn ProductionOrderOperationIDColumn { get; private set; }
            public DataColumn RequirementCodeColumn { get; private set; }
            public DataColumn PlannedQuantityColumn { get; private set; }
            public DataColumn WorkCenterNameTransColumn { get; private set; }
            public DataColumn EmpResourceNameTransColumn { get; private set; }
            public DataColumn ToolNameTransColumn { get; private set; }
            public DataColumn ConstraintNameTransColumn { get; private set; }
            public DataColumn FeatureTransColumn { get; private set; }
            public DataColumn FeatureNameTransColumn { get; private set; }
            public DataColumn OperationCodeTransColumn { get; private set; }
            public DataColumn OperationNameTransColumn { get; private set; }
            public DataColumn MainProductCodeTransColumn { get; private set; }

            /// <summary>
            /// Pair this with AddResourceAllocationRow below: create the row, fill its values, then
            /// pass it in.
            /// </summary>
            public ResourceAllocationRow NewResourceAllocationRow() { return NewTypedRow(); }
            /// <summary>
            /// Adds a row through AddTypedRow. Without this step a row from
            /// NewResourceAllocationRow is not added to the table here.
            /// </summary>
            public void AddResourceAllocationRow(ResourceAllocationRow row) { AddTypedRow(row); }
        }

        public partial class ResourceAllocationRow : BxTypedDataRow
        {
            internal ResourceAllocationRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts to ResourceAllocationDataTable, so the row's properties work only inside that
            /// table type.
            /// </summary>
            private ResourceAllocationDataTable T { get { return (ResourceAllocationDataTable)Table; } }

            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            public VVAllocationTypeEnum AllocationType
            {
                // A null column reads as default(VVAllocationTypeEnum), the 0 value, and any other
                // stored int goes through VVAllocationType.ToEnum.
                get { return IsNull(T.AllocationTypeColumn) ? default(VVAllocationTypeEnum) : VVAllocationType.ToEnum(Get<int>(T.AllocationTypeColumn)); }
                // Always writes ToInt of the value, so null cannot be written back through this
                // property.
                set { Set(T.AllocationTypeColumn, VVAllocationType.ToInt(value)); }
            }
            public VVOperationResourceTypeEnum ResourceType
            {
                // Uses the same null handling and conversion as
                // ResourceCapacitySegmentRow.ResourceType.
                get { return IsNull(T.ResourceTypeColumn) ? default(VVOperationResourceTypeEnum) : VVOperationResourceType.ToEnum(Get<int>(T.ResourceTypeColumn)); }
                set { Set(T.ResourceTypeColumn, VVOperationResourceType.ToInt(value)); }
            }
            public string WorkCenterCode { get { return Get<string>(T.WorkCenterCodeColumn); } set { Set(T.WorkCenterCodeColumn, value); } }
            public string EmployeeResCode { get { return Get<string>(T.EmployeeResCodeColumn); } set { Set(T.EmployeeResCodeColumn, value); } }
            public string ToolCode { get { return Get<string>(T.ToolCodeColumn); } set { Set(T.ToolCodeColumn, value); } }
            public string ConstraintCode { get { return Get<string>(T.ConstraintCodeColumn); } set { Set(T.ConstraintCodeColumn, value); } }
            public DateTime DateFrom { get { return Get<DateTime>(T.DateFromColumn); } set { Set(T.DateFromColumn, value); } }
            public BxTime TimeFrom { get { return Get<BxTime>(T.TimeFromColumn); } set { Set(T.TimeFromColumn, value); } }
            public DateTime DateTo { get { return Get<DateTime>(T.DateToColumn); } set { Set(T.DateToColumn, value); } }
            public BxTime TimeTo { get { return Get<BxTime>(T.TimeToColumn); } set { Set(T.TimeToColumn, value); } }
            public decimal Duration { get { return Get<decimal>(T.DurationColumn); } set { Set(T.DurationColumn, value); } }
            /// <summary>
            /// These int getters call Get&lt;int&gt; without an IsNull check of their own.
            /// </summary>
            public int ProductionOrderDocEntry { get { return Get<int>(T.ProductionOrderDocEntryColumn); } set { Set(T.ProductionOrderDocEntryColumn, value); } }
            public int ProductionOrderDocNum { get { return Get<int>(T.ProductionOrderDocNumColumn); } set { Set(T.ProductionOrderDocNumColumn, value); } }
            public int ProductionOrderDocLineID { get { return Get<int>(T.ProductionOrderDocLineIDColumn); } set { Set(T.ProductionOrderDocLineIDColumn, value); } }
            /// <summary>
            /// Stored as a string, unlike the three int production order fields above it.
            /// </summary>
            public string ProductionOrderOperationID { get { return Get<string>(T.ProductionOrderOperationIDColumn); } set { Set(T.ProductionOrderOperationIDColumn, value); } }
            /// <summary>
            /// A decimal with no rule tying it to Duration.
            /// </summary>
            public decimal PlannedQuantity { get { return Get<decimal>(T.PlannedQuantityColumn); } set { Set(T.PlannedQuantityColumn, value); } }
            /// <summary>
            /// The name columns can be read and written like the stored fields, and no getter fills
            /// them from the code columns.
            /// </summary>
            public string WorkCenterNameTrans { get { return Get<string>(T.WorkCenterNameTransColumn); } set { Set(T.WorkCenterNameTransColumn, value); } }
            public string EmpResourceNameTrans { get { return Get<string>(T.EmpResourceNameTransColumn); } set { Set(T.EmpResourceNameTransColumn, value); } }
            public string ToolNameTrans { get { return Get<string>(T.ToolNameTransColumn); } set { Set(T.ToolNameTransColumn, value); } }
            public string ConstraintNameTrans { get { return Get<string>(T.ConstraintNameTransColumn); } set { Set(T.ConstraintNameTransColumn, value); } }
            public string FeatureTrans { get { return Get<string>(T.FeatureTransColumn); } set { Set(T.FeatureTransColumn, value); } }
            public string FeatureNameTrans { get { return Get<string>(T.FeatureNameTransColumn); } set { Set(T.FeatureNameTransColumn, value); } }
            public string OperationCodeTrans { get { return Get<string>(T.OperationCodeTransColumn); } set { Set(T.OperationCodeTransColumn, value); } }
            public string OperationNameTrans { get { return Get<string>(T.OperationNameTransColumn); } set { Set(T.OperationNameTransColumn, value); } }
            public string MainProductCodeTrans { get { return Get<string>(T.MainProductCodeTransColumn); } set { Set(T.MainProductCodeTransColumn, value); } }

            /// <summary>Set by the allocation view only; neither a column nor stored.</summary>
            public bool IsHeader { get; set; }
            /// <summary>Set by the allocation view only; neither a column nor stored.</summary>
            public VVOperationResourceStateEnum OperationState { get; set; }
        }
        #endregion

        #region Shift, ShiftPlan, ShiftPlanDay
        /// <summary>
        /// Shift and ShiftPlanDay have both an instance and a factory, while ShiftPlan has only the
        /// instance.
        /// </summary>
        public ShiftDataTable Shift { get { return Table<ShiftDataTable>(); } }
        public ShiftDataTable NewShiftDataTable() { return new ShiftDataTable(); }
        public ShiftPlanDataTable ShiftPlan { get { return Table<ShiftPlanDataTable>(); } }
        public ShiftPlanDayDataTable ShiftPlanDay { get { return Table<ShiftPlanDayDataTable>(); } }
        public ShiftPlanDayDataTable NewShiftPlanDayDataTable() { return new ShiftPlanDayDataTable(); }

        public partial class ShiftDataTable : BxTypedDataTable<ShiftRow>
        {
            /// <summary>
            /// Has no Name column, unlike most tables here; Shift and Description hold the text. No
            /// primary key is set.
            /// </summary>
            public ShiftDataTable() : base("Shift", "@BXPSHIFT")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                ShiftColumn = AddColumn("U_BXPShift", typeof(string));
                DescriptionColumn = AddColumn("U_BXPDescription", typeof(string));
                // Uses the same stored field name and string type as ShiftPlanDayDataTable's
                // ShiftDayTypeColumn. No relation between the two tables is declared.
                ShiftDayTypeColumn = AddColumn("U_BXPShiftDayType", typeof(string));
                // FromTime and ToTime are BxTime values with no date part, unlike the segment and
                // allocation tables, which pair a date with a BxTime.
                FromTimeColumn = AddColumn("U_BXPFromTime", typeof(BxTime));
                ToTimeColumn = AddColumn("U_BXPToTime", typeof(BxTime));
                IsOvertimeColumn = AddColumn("U_BXPIsOvertime", typeof(bool));
                IsProductiveColumn = AddColumn("U_BXPIsProductive", typeof(bool));
                // A decimal column with no range check in this table.
                ProductiveRatioColumn = AddColumn("U_BXPProductiveRatio", typeof(decimal));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn ShiftColumn { get; private set; }
            public DataColumn DescriptionColumn { get; private set; }
            public DataColumn ShiftDayTypeColumn { get; private set; }
            public DataColumn FromTimeColumn { get; private set; }
            public DataColumn ToTimeColumn { get; private set; }
            public DataColumn IsOvertimeColumn { get; private set; }
            public DataColumn IsProductiveColumn { get; private set; }
            public DataColumn ProductiveRatioColumn { get; private set; }
        }

        public partial class ShiftRow : BxTypedDataRow
        {
            internal ShiftRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts to ShiftDataTable to reach the cached column objects.
            /// </summary>
            private ShiftDataTable T { get { return (ShiftDataTable)Table; } }

            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Shift { get { return Get<string>(T.ShiftColumn); } set { Set(T.ShiftColumn, value); } }
            public string Description { get { return Get<string>(T.DescriptionColumn); } set { Set(T.DescriptionColumn, value); } }
            public string ShiftDayType { get { return Get<string>(T.ShiftDayTypeColumn); } set { Set(T.ShiftDayTypeColumn, value); } }
            /// <summary>
            /// These return BxTime values with no date part.
            /// </summary>
            public BxTime FromTime { get { return Get<BxTime>(T.FromTimeColumn); } set { Set(T.FromTimeColumn, value); } }
            public BxTime ToTime { get { return Get<BxTime>(T.ToTimeColumn); } set { Set(T.ToTimeColumn, value); } }
            public bool IsOvertime { get { return Get<bool>(T.IsOvertimeColumn); } set { Set(T.IsOvertimeColumn, value); } }
            public bool IsProductive { get { return Get<bool>(T.IsProductiveColumn); } set { Set(T.IsProductiveColumn, value); } }
            /// <summary>
            /// Returned as stored, with no clamping.
            /// </summary>
            public decimal ProductiveRatio { get { return Get<decimal>(T.ProductiveRatioColumn); } set { Set(T.ProductiveRatioColumn, value); } }
        }

        public partial class ShiftPlanDataTable : BxTypedDataTable<ShiftPlanRow>
        {
            /// <summary>
            /// Has only a Code column and no primary key. ShiftPlanRow has no typed properties, so
            /// Code is read through CodeColumn.
            /// </summary>
            public ShiftPlanDataTable() : base("ShiftPlan", "@BXPSHIFTPLAN")
            {
                CodeColumn = AddColumn("Code", typeof(string));
            }

            public DataColumn CodeColumn { get; private set; }
        }

        public partial class ShiftPlanRow : BxTypedDataRow
        {
            /// <summary>
            /// Declares only the builder constructor.
            /// </summary>
            internal ShiftPlanRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class ShiftPlanDayDataTable : BxTypedDataTable<ShiftPlanDayRow>
        {
            public ShiftPlanDayDataTable() : base("ShiftPlanDay", "@BXPSHIFTPLANDAY")
            {
                // Code is added without keeping its column object, so it is reached by name. The
                // other three columns are kept for the row properties.
                AddColumn("Code", typeof(string));
                ShiftPlanColumn = AddColumn("U_BXPShiftPlan", typeof(string));
                // A full DateTime, unlike the BxTime-only times of ShiftDataTable.
                DateColumn = AddColumn("U_BXPDate", typeof(DateTime));
                ShiftDayTypeColumn = AddColumn("U_BXPShiftDayType", typeof(string));
            }

            public DataColumn ShiftPlanColumn { get; private set; }
            public DataColumn DateColumn { get; private set; }
            public DataColumn ShiftDayTypeColumn { get; private set; }
        }

        public partial class ShiftPlanDayRow : BxTypedDataRow
        {
            internal ShiftPlanDayRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts to ShiftPlanDayDataTable, which is the only way to reach the three kept column
            /// objects.
            /// </summary>
            private ShiftPlanDayDataTable T { get { return (ShiftPlanDayDataTable)Table; } }

            /// <summary>
            /// A plain string, with no relation declared to ShiftPlanDataTable.
            /// </summary>
            public string ShiftPlan { get { return Get<string>(T.ShiftPlanColumn); } set { Set(T.ShiftPlanColumn, value); } }
            /// <summary>
            /// Read and written through the kept DateColumn.
            /// </summary>
            public DateTime Date { get { return Get<DateTime>(T.DateColumn); } set { Set(T.DateColumn, value); } }
            public string ShiftDayType { get { return Get<string>(T.ShiftDayTypeColumn); } set { Set(T.ShiftDayTypeColumn, value); } }
        }
        #endregion
    }
}
