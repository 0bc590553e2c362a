/*
 * Declares the production part of the typed BxPPSDataSet as pairs of classes, one BxTypedDataTable
 * subclass and one BxTypedDataRow subclass for each source table. Each table constructor passes a
 * logical name and a source table name to its base class. It then calls AddColumn once per column
 * and keeps the returned DataColumn in a property. Each row class reaches those column objects
 * through a private property T that casts its Table, then reads and writes values with the base
 * Get<T> and Set helpers; a few accessors convert codes to or from enums through VV helper
 * classes. The dataset exposes every table through a property that calls Table<T>(), and some
 * tables also offer a New...DataTable factory and a New...Row helper.
 */
using System;
using System.Data;
using BxLibCore;

namespace BxPPSDataSets
{
    /// <summary>
    /// Production: bills of materials, production orders and their operations, manufacturing operations, quality assurance.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region ProductTrees
        /// <summary>
        /// Returns the table of this type that the dataset holds, looked up through the base
        /// Table&lt;T&gt;(). ProductTrees has no New...DataTable factory, so a separate instance
        /// has to be built with its constructor.
        /// </summary>
        public ProductTreesDataTable ProductTrees { get { return Table<ProductTreesDataTable>(); } }

        public partial class ProductTreesDataTable : BxTypedDataTable<ProductTreesRow>
        {
            /// <summary>
            /// The base class receives the logical table name used by the dataset and a second,
            /// source-side table name. The strings passed to AddColumn below are column names in
            /// that source, and the properties give them the names the rest of the code uses.
            /// </summary>
            public ProductTreesDataTable() : base("ProductTrees", "OITT")
            {
                // AddColumn returns the DataColumn it created, and the constructor stores it so
                // that rows address the column by object rather than by name. Editing a string
                // here renames the column but leaves every property reference working.
                TreeCodeSBOColumn = AddColumn("Code", typeof(string));
                TreeTypeSBOColumn = AddColumn("TreeType", typeof(string));
                QuantitySBOColumn = AddColumn("Qauntity", typeof(decimal));
                PriceListSBOColumn = AddColumn("PriceList", typeof(int));
            }

            /// <summary>
            /// Assigned only in the constructor above; the private setter keeps code outside this
            /// class from swapping the column object.
            /// </summary>
            public DataColumn TreeCodeSBOColumn { get; private set; }
            /// <summary>
            /// Alias that returns the very same DataColumn object as TreeCodeSBOColumn. Either name
            /// reads and writes one column, and comparing the two with == gives true.
            /// </summary>
            public DataColumn CodeColumn { get { return TreeCodeSBOColumn; } }
            public DataColumn TreeTypeSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
            public DataColumn PriceListSBOColumn { get; private set; }
        }

        public partial class ProductTreesRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created through a DataRowBuilder by the table machinery, and the internal
            /// constructor keeps other assemblies from calling it directly.
            /// </summary>
            internal ProductTreesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the inherited DataRow.Table to the concrete table type on every accessor call,
            /// so the accessors can reach the stored column objects. A row attached to any other
            /// table type would throw InvalidCastException here.
            /// </summary>
            private ProductTreesDataTable T { get { return (ProductTreesDataTable)Table; } }

            /// <summary>
            /// The getter goes through the base Get&lt;string&gt; and the setter through Set, and
            /// both are keyed by the column object taken from T.
            /// </summary>
            public string TreeCodeSBO { get { return Get<string>(T.TreeCodeSBOColumn); } set { Set(T.TreeCodeSBOColumn, value); } }
            /// <summary>
            /// Read-only view: VVTreeTypes.ToEnum turns the stored string into VVTreeTypesEnum. To
            /// change the tree type, write the string through TreeTypeSBOColumn itself. No IsNull
            /// check runs before the conversion here, unlike the MilestoneType getter on production
            /// order lines.
            /// </summary>
            public VVTreeTypesEnum TreeTypeSBO { get { return VVTreeTypes.ToEnum(Get<string>(T.TreeTypeSBOColumn)); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
            /// <summary>
            /// PriceListSBO reads and writes the raw int, with no lookup of the price list it
            /// refers to.
            /// </summary>
            public int PriceListSBO { get { return Get<int>(T.PriceListSBOColumn); } set { Set(T.PriceListSBOColumn, value); } }
        }
        #endregion

        #region ProductTrees_Lines
        /// <summary>
        /// Dataset accessor for the line table. Its values sit beside ProductTrees only by content;
        /// the two typed tables hold no reference to each other.
        /// </summary>
        public ProductTrees_LinesDataTable ProductTrees_Lines { get { return Table<ProductTrees_LinesDataTable>(); } }
        /// <summary>
        /// Builds a fresh table through its constructor, apart from the one the ProductTrees_Lines
        /// property returns. Rows added to it belong only to that new instance.
        /// </summary>
        public ProductTrees_LinesDataTable NewProductTrees_LinesDataTable() { return new ProductTrees_LinesDataTable(); }

        public partial class ProductTrees_LinesDataTable : BxTypedDataTable<ProductTrees_LinesRow>
        {
            /// <summary>
            /// Ten columns are added: seven under plain source names and three whose names start
            /// with U_BXP, each kept in its own property.
            /// </summary>
            public ProductTrees_LinesDataTable() : base("ProductTrees_Lines", "ITT1")
            {
                ParentItemSBOColumn = AddColumn("Father", typeof(string));
                LineNumberSBOColumn = AddColumn("ChildNum", typeof(int));
                ItemCodeSBOColumn = AddColumn("Code", typeof(string));
                QuantitySBOColumn = AddColumn("Quantity", typeof(decimal));
                IssueMethodSBOColumn = AddColumn("IssueMthd", typeof(string));
                WarehouseSBOColumn = AddColumn("Warehouse", typeof(string));
                // TypeSBO and, below, RowType are plain int columns, and the row hands their raw
                // numbers to callers without enum conversion.
                TypeSBOColumn = AddColumn("Type", typeof(int));
                RowTypeColumn = AddColumn("U_BXPRowType", typeof(int));
                RowImageColumn = AddColumn("U_BXPRowImage", typeof(string));
                // The same source name U_BXPMilestoneType also appears on
                // ProductionOrders_LinesDataTable, where the row wraps it in VVMilestoneTypeEnum.
                // Here the row exposes it as an int.
                MilestoneTypeColumn = AddColumn("U_BXPMilestoneType", typeof(int));
            }

            public DataColumn ParentItemSBOColumn { get; private set; }
            /// <summary>
            /// FatherColumn aliases ParentItemSBOColumn and returns the same DataColumn object.
            /// </summary>
            public DataColumn FatherColumn { get { return ParentItemSBOColumn; } }
            public DataColumn LineNumberSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
            public DataColumn IssueMethodSBOColumn { get; private set; }
            public DataColumn WarehouseSBOColumn { get; private set; }
            public DataColumn TypeSBOColumn { get; private set; }
            public DataColumn RowTypeColumn { get; private set; }
            public DataColumn RowImageColumn { get; private set; }
            public DataColumn MilestoneTypeColumn { get; private set; }
        }

        public partial class ProductTrees_LinesRow : BxTypedDataRow
        {
            internal ProductTrees_LinesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Same per-call cast of Table as on ProductTreesRow, here to
            /// ProductTrees_LinesDataTable.
            /// </summary>
            private ProductTrees_LinesDataTable T { get { return (ProductTrees_LinesDataTable)Table; } }

            public string ParentItemSBO { get { return Get<string>(T.ParentItemSBOColumn); } set { Set(T.ParentItemSBOColumn, value); } }
            public int LineNumberSBO { get { return Get<int>(T.LineNumberSBOColumn); } set { Set(T.LineNumberSBOColumn, value); } }
            public string ItemCodeSBO { get { return Get<string>(T.ItemCodeSBOColumn); } set { Set(T.ItemCodeSBOColumn, value); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
            /// <summary>
            /// Read-only enum view of the IssueMthd string, converted by VVIssueMethod.ToEnum.
            /// ProductionOrders_LinesRow offers the same conversion plus a setter that writes back
            /// through VVIssueMethod.ToString.
            /// </summary>
            public VVIssueMethodEnum IssueMethodSBO { get { return VVIssueMethod.ToEnum(Get<string>(T.IssueMethodSBOColumn)); } }
            public string WarehouseSBO { get { return Get<string>(T.WarehouseSBOColumn); } set { Set(T.WarehouseSBOColumn, value); } }
            /// <summary>
            /// The only null test this row offers: callers can check the Warehouse column for
            /// DBNull before reading WarehouseSBO, whose getter makes no such check itself.
            /// </summary>
            public bool IsWarehouseNull() { return IsNull(T.WarehouseSBOColumn); }
            public int TypeSBO { get { return Get<int>(T.TypeSBOColumn); } set { Set(T.TypeSBOColumn, value); } }
            public int RowType { get { return Get<int>(T.RowTypeColumn); } set { Set(T.RowTypeColumn, value); } }
            public string RowImage { get { return Get<string>(T.RowImageColumn); } set { Set(T.RowImageColumn, value); } }
            /// <summary>
            /// MilestoneType here stores and returns the raw int, so no VVMilestoneType conversion
            /// takes place on product tree lines.
            /// </summary>
            public int MilestoneType { get { return Get<int>(T.MilestoneTypeColumn); } set { Set(T.MilestoneTypeColumn, value); } }
        }
        #endregion

        #region ProductionOrders
        /// <summary>
        /// Accessor for the header table of production orders, resolved through Table&lt;T&gt;()
        /// like the other dataset properties.
        /// </summary>
        public ProductionOrdersDataTable ProductionOrders { get { return Table<ProductionOrdersDataTable>(); } }
        /// <summary>
        /// Returns a new, separate ProductionOrdersDataTable with the full column set. Callers get
        /// a table that is distinct from the one the ProductionOrders property returns.
        /// </summary>
        public ProductionOrdersDataTable NewProductionOrdersDataTable() { return new ProductionOrdersDataTable(); }

        public partial class ProductionOrdersDataTable : BxTypedDataTable<ProductionOrdersRow>
        {
            /// <summary>
            /// Thirteen columns are added: the first nine under source names and the last four with
            /// the U_BXP prefix.
            /// </summary>
            public ProductionOrdersDataTable() : base("ProductionOrders", "OWOR")
            {
                AbsoluteEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocumentNumberSBOColumn = AddColumn("DocNum", typeof(int));
                ItemNoSBOColumn = AddColumn("ItemCode", typeof(string));
                ProductionOrderStatusSBOColumn = AddColumn("Status", typeof(string));
                PlannedQtyColumn = AddColumn("PlannedQty", typeof(decimal));
                // The source column PostDate is surfaced as OrderDateSBOColumn. Unlike DocEntry,
                // DocNum, ItemCode, Status and DueDate, it has no short alias property.
                OrderDateSBOColumn = AddColumn("PostDate", typeof(DateTime));
                DueDateSBOColumn = AddColumn("DueDate", typeof(DateTime));
                DistributionRuleSBOColumn = AddColumn("OcrCode", typeof(string));
                WarehouseSBOColumn = AddColumn("Warehouse", typeof(string));
                BeginDateColumn = AddColumn("U_BXPBeginDate", typeof(DateTime));
                // The column's data type is BxTime from BxLibCore. Date and time therefore live in
                // two columns, which the row reads back as DateTime and BxTime respectively.
                BeginTimeColumn = AddColumn("U_BXPBeginTime", typeof(BxTime));
                // Completed and rejected outsourced quantities are two decimal columns; the line
                // table declares columns with the same two source names.
                CompletedOutsourcedQuantityColumn = AddColumn("U_BXPCompletedOutsourcedQuantity", typeof(decimal));
                RejectedOutsourcedQuantityColumn = AddColumn("U_BXPRejectedOutsourcedQuantity", typeof(decimal));
            }

            public DataColumn AbsoluteEntrySBOColumn { get; private set; }
            /// <summary>
            /// The short aliases DocEntryColumn, DocNumColumn, ItemCodeColumn, StatusColumn and
            /// DueDateColumn each return the object of their long-named counterpart, so either name
            /// works wherever a DataColumn is expected.
            /// </summary>
            public DataColumn DocEntryColumn { get { return AbsoluteEntrySBOColumn; } }
            public DataColumn DocumentNumberSBOColumn { get; private set; }
            public DataColumn DocNumColumn { get { return DocumentNumberSBOColumn; } }
            public DataColumn ItemNoSBOColumn { get; private set; }
            public DataColumn ItemCodeColumn { get { return ItemNoSBOColumn; } }
            public DataColumn ProductionOrderStatusSBOColumn { get; private set; }
            public DataColumn StatusColumn { get { return ProductionOrderStatusSBOColumn; } }
            public DataColumn PlannedQtyColumn { get; private set; }
            public DataColumn OrderDateSBOColumn { get; private set; }
            public DataColumn DueDateSBOColumn { get; private set; }
            public DataColumn DueDateColumn { get { return DueDateSBOColumn; } }
            public DataColumn DistributionRuleSBOColumn { get; private set; }
            public DataColumn WarehouseSBOColumn { get; private set; }
            public DataColumn BeginDateColumn { get; private set; }
            public DataColumn BeginTimeColumn { get; private set; }
            public DataColumn CompletedOutsourcedQuantityColumn { get; private set; }
            public DataColumn RejectedOutsourcedQuantityColumn { get; private set; }

            /// <summary>
            /// Returns a row already typed as ProductionOrdersRow from the base NewTypedRow, so
            /// callers need no cast from DataRow.
            /// </summary>
            public ProductionOrdersRow NewProductionOrdersRow() { return NewTypedRow(); }
        }

        public partial class ProductionOrdersRow : BxTypedDataRow
        {
            internal ProductionOrdersRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Cast of Table to ProductionOrdersDataTable, evaluated each time an accessor runs.
            /// </summary>
            private ProductionOrdersDataTable T { get { return (ProductionOrdersDataTable)Table; } }

            public int AbsoluteEntrySBO { get { return Get<int>(T.AbsoluteEntrySBOColumn); } set { Set(T.AbsoluteEntrySBOColumn, value); } }
            public int DocumentNumberSBO { get { return Get<int>(T.DocumentNumberSBOColumn); } set { Set(T.DocumentNumberSBOColumn, value); } }
            public string ItemNoSBO { get { return Get<string>(T.ItemNoSBOColumn); } set { Set(T.ItemNoSBOColumn, value); } }
            /// <summary>
            /// Status stays a raw string with a setter; this row performs no enum conversion for
            /// it.
            /// </summary>
            public string ProductionOrderStatusSBO { get { return Get<string>(T.ProductionOrderStatusSBOColumn); } set { Set(T.ProductionOrderStatusSBOColumn, value); } }
            public decimal PlannedQty { get { return Get<decimal>(T.PlannedQtyColumn); } set { Set(T.PlannedQtyColumn, value); } }
            public DateTime OrderDateSBO { get { return Get<DateTime>(T.OrderDateSBOColumn); } set { Set(T.OrderDateSBOColumn, value); } }
            public DateTime DueDateSBO { get { return Get<DateTime>(T.DueDateSBOColumn); } set { Set(T.DueDateSBOColumn, value); } }
            public string DistributionRuleSBO { get { return Get<string>(T.DistributionRuleSBOColumn); } set { Set(T.DistributionRuleSBOColumn, value); } }
            public string WarehouseSBO { get { return Get<string>(T.WarehouseSBOColumn); } set { Set(T.WarehouseSBOColumn, value); } }
            /// <summary>
            /// BeginDate and BeginTime are set independently, and combining them into one moment is
            /// left to callers.
            /// </summary>
            public DateTime BeginDate { get { return Get<DateTime>(T.BeginDateColumn); } set { Set(T.BeginDateColumn, value); } }
            public BxTime BeginTime { get { return Get<BxTime>(T.BeginTimeColumn); } set { Set(T.BeginTimeColumn, value); } }
            /// <summary>
            /// The two outsourced quantity accessors store whatever decimal they are given.
            /// </summary>
            public decimal CompletedOutsourcedQuantity { get { return Get<decimal>(T.CompletedOutsourcedQuantityColumn); } set { Set(T.CompletedOutsourcedQuantityColumn, value); } }
            public decimal RejectedOutsourcedQuantity { get { return Get<decimal>(T.RejectedOutsourcedQuantityColumn); } set { Set(T.RejectedOutsourcedQuantityColumn, value); } }
        }
        #endregion

        #region ProductionOrders_Lines
        /// <summary>
        /// Accessor for the production order line table held by the dataset.
        /// </summary>
        public ProductionOrders_LinesDataTable ProductionOrders_Lines { get { return Table<ProductionOrders_LinesDataTable>(); } }
        /// <summary>
        /// Creates a standalone ProductionOrders_LinesDataTable through its constructor, with
        /// MaxLength already applied to WorkCenterListTrans.
        /// </summary>
        public ProductionOrders_LinesDataTable NewProductionOrders_LinesDataTable() { return new ProductionOrders_LinesDataTable(); }

        public partial class ProductionOrders_LinesDataTable : BxTypedDataTable<ProductionOrders_LinesRow>
        {
            /// <summary>
            /// Twenty-two columns are added: ten under source names, eleven with the U_BXP prefix,
            /// and WorkCenterListTrans, which has neither.
            /// </summary>
            public ProductionOrders_LinesDataTable() : base("ProductionOrders_Lines", "WOR1")
            {
                DocumentAbsoluteEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                LineNumberSBOColumn = AddColumn("LineNum", typeof(int));
                VisualOrderSBOColumn = AddColumn("VisOrder", typeof(int));
                ItemTypeSBOColumn = AddColumn("ItemType", typeof(int));
                ItemNoSBOColumn = AddColumn("ItemCode", typeof(string));
                // BaseQty, PlannedQty and IssuedQty are three independent decimal columns; nothing
                // in this class derives one from another.
                BaseQuantitySBOColumn = AddColumn("BaseQty", typeof(decimal));
                PlannedQuantitySBOColumn = AddColumn("PlannedQty", typeof(decimal));
                IssuedQuantitySBOColumn = AddColumn("IssuedQty", typeof(decimal));
                // IssueType is held as a string, and ProductionOrderIssueTypeSBO converts it to
                // and from VVIssueMethodEnum.
                ProductionOrderIssueTypeSBOColumn = AddColumn("IssueType", typeof(string));
                WarehouseSBOColumn = AddColumn("wareHouse", typeof(string));
                // BxID and OperationReference are strings with no MaxLength set, so DataColumn's
                // default of -1 leaves their length unbounded.
                BxIDColumn = AddColumn("U_BXPBxID", typeof(string));
                OperationReferenceColumn = AddColumn("U_BXPOperationReference", typeof(string));
                RowTypeColumn = AddColumn("U_BXPRowType", typeof(int));
                RowImageColumn = AddColumn("U_BXPRowImage", typeof(string));
                MilestoneTypeColumn = AddColumn("U_BXPMilestoneType", typeof(int));
                // This DueDateColumn is the U_BXPDueDate column, not the DueDate source column
                // that ProductionOrdersDataTable.DueDateColumn aliases, even though both tables
                // name the property DueDateColumn.
                DueDateColumn = AddColumn("U_BXPDueDate", typeof(DateTime));
                DueTimeColumn = AddColumn("U_BXPDueTime", typeof(BxTime));
                // Completed and rejected quantities each come in an in-house and an outsourced
                // column, four decimals in all.
                CompletedQuantityColumn = AddColumn("U_BXPCompletedQuantity", typeof(decimal));
                CompletedOutsourcedQuantityColumn = AddColumn("U_BXPCompletedOutsourcedQuantity", typeof(decimal));
                RejectedQuantityColumn = AddColumn("U_BXPRejectedQuantity", typeof(decimal));
                RejectedOutsourcedQuantityColumn = AddColumn("U_BXPRejectedOutsourcedQuantity", typeof(decimal));
                WorkCenterListTransColumn = AddColumn("WorkCenterListTrans", typeof(string));
                // Caps the string at 254 characters. For a string column, DataColumn throws
                // ArgumentException when a longer value is assigned, so a 255-character value
                // passed to the WorkCenterListTrans setter fails on assignment. This is the only
                // column in the file given a MaxLength.
                WorkCenterListTransColumn.MaxLength = 254;
            }

            public DataColumn DocumentAbsoluteEntrySBOColumn { get; private set; }
            /// <summary>
            /// Short aliases such as DocEntryColumn, LineNumColumn, VisOrderColumn, ItemCodeColumn,
            /// BaseQtyColumn, PlannedQtyColumn and IssuedQtyColumn return the same objects as their
            /// long-named properties.
            /// </summary>
            public DataColumn DocEntryColumn { get { return DocumentAbsoluteEntrySBOColumn; } }
            public DataColumn LineNumberSBOColumn { get; private set; }
            public DataColumn LineNumColumn { get { return LineNumberSBOColumn; } }
            public DataColumn VisualOrderSBOColumn { get; private set; }
            public DataColumn VisOrderColumn { get { return VisualOrderSBOColumn; } }
            public DataColumn ItemTypeSBOColumn { get; private set; }
            public DataColumn ItemNoSBOColumn { get; private set; }
            public DataColumn ItemCodeColumn { get { return ItemNoSBOColumn; } }
            public DataColumn BaseQuantitySBOColumn { get; private set; }
            public DataColumn BaseQtyColumn { get { return BaseQuantitySBOColumn; } }
            public DataColumn PlannedQuantitySBOColumn { get; private set; }
            public DataColumn PlannedQtyColumn { get { return PlannedQuantitySBOColumn; } }
            public DataColumn IssuedQuantitySBOColumn { get; private set; }
            public DataColumn IssuedQtyColumn { get { return IssuedQuantitySBOColumn; } }
            public DataColumn ProductionOrderIssueTypeSBOColumn { get; private set; }
            public DataColumn WarehouseSBOColumn { get; private set; }
            public DataColumn BxIDColumn { get; private set; }
            public DataColumn OperationReferenceColumn { get; private set; }
            public DataColumn RowTypeColumn { get; private set; }
            public DataColumn RowImageColumn { get; private set; }
            public DataColumn MilestoneTypeColumn { get; private set; }
            public DataColumn DueDateColumn { get; private set; }
            public DataColumn DueTimeColumn { get; private set; }
            public DataColumn CompletedQuantityColumn { get; private set; }
            public DataColumn CompletedOutsourcedQuantityColumn { get; private set; }
            public DataColumn RejectedQuantityColumn { get; private set; }
            public DataColumn RejectedOutsourcedQuantityColumn { get; private set; }
            public DataColumn WorkCenterListTransColumn { get; private set; }

            /// <summary>
            /// Returns a new row typed as ProductionOrders_LinesRow through the base NewTypedRow.
            /// </summary>
            public ProductionOrders_LinesRow NewProductionOrders_LinesRow() { return NewTypedRow(); }
        }

        public partial class ProductionOrders_LinesRow : BxTypedDataRow
        {
            internal ProductionOrders_LinesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Per-call cast of Table to ProductionOrders_LinesDataTable, which the typed accessors
            /// below rely on.
            /// </summary>
            private ProductionOrders_LinesDataTable T { get { return (ProductionOrders_LinesDataTable)Table; } }

            public int DocumentAbsoluteEntrySBO { get { return Get<int>(T.DocumentAbsoluteEntrySBOColumn); } set { Set(T.DocumentAbsoluteEntrySBOColumn, value); } }
            public int LineNumberSBO { get { return Get<int>(T.LineNumberSBOColumn); } set { Set(T.LineNumberSBOColumn, value); } }
            public int VisualOrderSBO { get { return Get<int>(T.VisualOrderSBOColumn); } set { Set(T.VisualOrderSBOColumn, value); } }
            public int ItemTypeSBO { get { return Get<int>(T.ItemTypeSBOColumn); } set { Set(T.ItemTypeSBOColumn, value); } }
            public string ItemNoSBO { get { return Get<string>(T.ItemNoSBOColumn); } set { Set(T.ItemNoSBOColumn, value); } }
            public decimal BaseQuantitySBO { get { return Get<decimal>(T.BaseQuantitySBOColumn); } set { Set(T.BaseQuantitySBOColumn, value); } }
            public decimal PlannedQuantitySBO { get { return Get<decimal>(T.PlannedQuantitySBOColumn); } set { Set(T.PlannedQuantitySBOColumn, value); } }
            public decimal IssuedQuantitySBO { get { return Get<decimal>(T.IssuedQuantitySBOColumn); } set { Set(T.IssuedQuantitySBOColumn, value); } }
            public VVIssueMethodEnum ProductionOrderIssueTypeSBO
            {
                // The getter converts the stored IssueType string with VVIssueMethod.ToEnum.
                get { return VVIssueMethod.ToEnum(Get<string>(T.ProductionOrderIssueTypeSBOColumn)); }
                // The setter stores VVIssueMethod.ToString of the value, so the column keeps its
                // string form. A value read and written back round-trips only as far as those two
                // helpers agree.
                set { Set(T.ProductionOrderIssueTypeSBOColumn, VVIssueMethod.ToString(value)); }
            }
            public string WarehouseSBO { get { return Get<string>(T.WarehouseSBOColumn); } set { Set(T.WarehouseSBOColumn, value); } }
            public string BxID { get { return Get<string>(T.BxIDColumn); } set { Set(T.BxIDColumn, value); } }
            public string OperationReference { get { return Get<string>(T.OperationReferenceColumn); } set { Set(T.OperationReferenceColumn, value); } }
            public int RowType { get { return Get<int>(T.RowTypeColumn); } set { Set(T.RowTypeColumn, value); } }
            public string RowImage { get { return Get<string>(T.RowImageColumn); } set { Set(T.RowImageColumn, value); } }
            public VVMilestoneTypeEnum MilestoneType
            {
                // If the milestone column is DBNull, the getter returns
                // default(VVMilestoneTypeEnum), the enum's zero value, and never calls Get<int>.
                // Otherwise the stored int goes through VVMilestoneType.ToEnum.
                get { return IsNull(T.MilestoneTypeColumn) ? default(VVMilestoneTypeEnum) : VVMilestoneType.ToEnum(Get<int>(T.MilestoneTypeColumn)); }
                // Stores VVMilestoneType.ToInt(value). Reading a null column and writing the
                // result back therefore stores ToInt of the default member, not DBNull.
                set { Set(T.MilestoneTypeColumn, VVMilestoneType.ToInt(value)); }
            }
            /// <summary>
            /// DueDate and DueTime are separate columns typed DateTime and BxTime, the same split
            /// used for BeginDate and BeginTime on the header.
            /// </summary>
            public DateTime DueDate { get { return Get<DateTime>(T.DueDateColumn); } set { Set(T.DueDateColumn, value); } }
            public BxTime DueTime { get { return Get<BxTime>(T.DueTimeColumn); } set { Set(T.DueTimeColumn, value); } }
            /// <summary>
            /// The four completed and rejected quantity accessors store any decimal they receive;
            /// relating them to PlannedQuantitySBO is left to callers.
            /// </summary>
            public decimal CompletedQuantity { get { return Get<decimal>(T.CompletedQuantityColumn); } set { Set(T.CompletedQuantityColumn, value); } }
            public decimal CompletedOutsourcedQuantity { get { return Get<decimal>(T.CompletedOutsourcedQuantityColumn); } set { Set(T.CompletedOutsourcedQuantityColumn, value); } }
            public decimal RejectedQuantity { get { return Get<decimal>(T.RejectedQuantityColumn); } set { Set(T.RejectedQuantityColumn, value); } }
            public decimal RejectedOutsourcedQuantity { get { return Get<decimal>(T.RejectedOutsourcedQuantityColumn); } set { Set(T.RejectedOutsourcedQuantityColumn, value); } }
            /// <summary>
            /// Values longer than the 254-character MaxLength set in the constructor are rejected
            /// when this setter runs.
            /// </summary>
            public string WorkCenterListTrans { get { return Get<string>(T.WorkCenterListTransColumn); } set { Set(T.WorkCenterListTransColumn, value); } }
        }
        #endregion

        #region ProductionOrderOperation
        /// <summary>
        /// Accessor for the per-order operation table in this dataset.
        /// </summary>
        public ProductionOrderOperationDataTable ProductionOrderOperation { get { return Table<ProductionOrderOperationDataTable>(); } }
        /// <summary>
        /// Returns a fresh ProductionOrderOperationDataTable, separate from the dataset's instance.
        /// </summary>
        public ProductionOrderOperationDataTable NewProductionOrderOperationDataTable() { return new ProductionOrderOperationDataTable(); }

        public partial class ProductionOrderOperationDataTable : BxTypedDataTable<ProductionOrderOperationRow>
        {
            /// <summary>
            /// Nine columns. Code comes first and, unlike on several tables further down, is kept
            /// in a property with a row accessor.
            /// </summary>
            public ProductionOrderOperationDataTable() : base("ProductionOrderOperation", "@BXPPRODUCTIONORDEROPERATION")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // The order is recorded twice, once by the DocEntry int and once by the DocNum
                // int. The same pair exists on ProductionOrdersDataTable, but nothing here keeps
                // the two values in step.
                ProductionOrderDocEntryColumn = AddColumn("U_BXPProductionOrderDocEntry", typeof(int));
                ProductionOrderDocNumColumn = AddColumn("U_BXPProductionOrderDocNum", typeof(int));
                MainProductCodeColumn = AddColumn("U_BXPMainProductCode", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                OperationNameColumn = AddColumn("U_BXPOperationName", typeof(string));
                // InHouseQuantity is a decimal column with no link to the quantities on the order
                // tables.
                InHouseQuantityColumn = AddColumn("U_BXPInHouseQuantity", typeof(decimal));
                // BeginDate and BeginTime repeat the DateTime plus BxTime split used on
                // ProductionOrdersDataTable.
                BeginDateColumn = AddColumn("U_BXPBeginDate", typeof(DateTime));
                BeginTimeColumn = AddColumn("U_BXPBeginTime", typeof(BxTime));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn ProductionOrderDocEntryColumn { get; private set; }
            public DataColumn ProductionOrderDocNumColumn { get; private set; }
            public DataColumn MainProductCodeColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn OperationNameColumn { get; private set; }
            public DataColumn InHouseQuantityColumn { get; private set; }
            public DataColumn BeginDateColumn { get; private set; }
            public DataColumn BeginTimeColumn { get; private set; }

            /// <summary>
            /// Typed row factory built on NewTypedRow, like the ones on the two production order
            /// tables.
            /// </summary>
            public ProductionOrderOperationRow NewProductionOrderOperationRow() { return NewTypedRow(); }
        }

        public partial class ProductionOrderOperationRow : BxTypedDataRow
        {
            internal ProductionOrderOperationRow(DataRowBuilder builder) : base(builder) { }
            private ProductionOrderOperationDataTable T { get { return (ProductionOrderOperationDataTable)Table; } }

            /// <summary>
            /// Code is readable and writable here, which lets other tables refer to an operation
            /// row by this string.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public int ProductionOrderDocEntry { get { return Get<int>(T.ProductionOrderDocEntryColumn); } set { Set(T.ProductionOrderDocEntryColumn, value); } }
            public int ProductionOrderDocNum { get { return Get<int>(T.ProductionOrderDocNumColumn); } set { Set(T.ProductionOrderDocNumColumn, value); } }
            public string MainProductCode { get { return Get<string>(T.MainProductCodeColumn); } set { Set(T.MainProductCodeColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public string OperationName { get { return Get<string>(T.OperationNameColumn); } set { Set(T.OperationNameColumn, value); } }
            public decimal InHouseQuantity { get { return Get<decimal>(T.InHouseQuantityColumn); } set { Set(T.InHouseQuantityColumn, value); } }
            public DateTime BeginDate { get { return Get<DateTime>(T.BeginDateColumn); } set { Set(T.BeginDateColumn, value); } }
            public BxTime BeginTime { get { return Get<BxTime>(T.BeginTimeColumn); } set { Set(T.BeginTimeColumn, value); } }
        }
        #endregion

        #region ProductionOrderOperationResourceRequirements
        /// <summary>
        /// Accessor only; this table has no New...DataTable factory.
        /// </summary>
        public ProductionOrderOperationResourceRequirementsDataTable ProductionOrderOperationResourceRequirements { get { return Table<ProductionOrderOperationResourceRequirementsDataTable>(); } }

        public partial class ProductionOrderOperationResourceRequirementsDataTable : BxTypedDataTable<ProductionOrderOperationResourceRequirementsRow>
        {
            /// <summary>
            /// The base call runs over two lines because of the long source table name; it follows
            /// the same pattern as the other constructors.
            /// </summary>
            public ProductionOrderOperationResourceRequirementsDataTable()
                : base("ProductionOrderOperationResourceRequirements", "@BXPPRODUCTIONORDEROPERATIONRESOURCEREQUIREMENTS")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // ProductionOrderOperationID is a string column of the same type as
                // ProductionOrderOperation's Code column. OperationCode is stored beside it as its
                // own string.
                ProductionOrderOperationIDColumn = AddColumn("U_BXPProductionOrderOperationID", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                // ResourceType is an int column; this row returns the raw number, whereas
                // OperationResourceRequirementsRow converts its own ResourceType column through
                // VVOperationResourceType.
                ResourceTypeColumn = AddColumn("U_BXPResourceType", typeof(int));
                FeatureColumn = AddColumn("U_BXPFeature", typeof(string));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn ProductionOrderOperationIDColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn ResourceTypeColumn { get; private set; }
            public DataColumn FeatureColumn { get; private set; }
        }

        public partial class ProductionOrderOperationResourceRequirementsRow : BxTypedDataRow
        {
            internal ProductionOrderOperationResourceRequirementsRow(DataRowBuilder builder) : base(builder) { }
            private ProductionOrderOperationResourceRequirementsDataTable T { get { return (ProductionOrderOperationResourceRequirementsDataTable)Table; } }

            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ProductionOrderOperationID { get { return Get<string>(T.ProductionOrderOperationIDColumn); } set { Set(T.ProductionOrderOperationIDColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            /// <summary>
            /// Raw int access with no enum conversion and no null guard.
            /// </summary>
            public int ResourceType { get { return Get<int>(T.ResourceTypeColumn); } set { Set(T.ResourceTypeColumn, value); } }
            public string Feature { get { return Get<string>(T.FeatureColumn); } set { Set(T.FeatureColumn, value); } }
        }
        #endregion

        #region ProductionOrderOperationSuppliers
        /// <summary>
        /// Accessor for the supplier table of production order operations; it has no factory
        /// method.
        /// </summary>
        public ProductionOrderOperationSuppliersDataTable ProductionOrderOperationSuppliers { get { return Table<ProductionOrderOperationSuppliersDataTable>(); } }

        public partial class ProductionOrderOperationSuppliersDataTable : BxTypedDataTable<ProductionOrderOperationSuppliersRow>
        {
            /// <summary>
            /// Five columns, each kept in a property: Code, the operation ID, the operation code,
            /// the supplier code and a planned quantity.
            /// </summary>
            public ProductionOrderOperationSuppliersDataTable() : base("ProductionOrderOperationSuppliers", "@BXPPRODUCTIONORDEROPERATIONSUPPLIERS")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                ProductionOrderOperationIDColumn = AddColumn("U_BXPProductionOrderOperationID", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                SupplierCodeColumn = AddColumn("U_BXPSupplierCode", typeof(string));
                // The planned quantity here is its own decimal column under the name
                // U_BXPPlannedQuantity, apart from PlannedQty on the order tables.
                PlannedQuantityColumn = AddColumn("U_BXPPlannedQuantity", typeof(decimal));
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn ProductionOrderOperationIDColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn SupplierCodeColumn { get; private set; }
            public DataColumn PlannedQuantityColumn { get; private set; }
        }

        public partial class ProductionOrderOperationSuppliersRow : BxTypedDataRow
        {
            internal ProductionOrderOperationSuppliersRow(DataRowBuilder builder) : base(builder) { }
            private ProductionOrderOperationSuppliersDataTable T { get { return (ProductionOrderOperationSuppliersDataTable)Table; } }

            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ProductionOrderOperationID { get { return Get<string>(T.ProductionOrderOperationIDColumn); } set { Set(T.ProductionOrderOperationIDColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public string SupplierCode { get { return Get<string>(T.SupplierCodeColumn); } set { Set(T.SupplierCodeColumn, value); } }
            /// <summary>
            /// Stores the decimal as given, with no comparison to any order quantity.
            /// </summary>
            public decimal PlannedQuantity { get { return Get<decimal>(T.PlannedQuantityColumn); } set { Set(T.PlannedQuantityColumn, value); } }
        }
        #endregion

        #region OperationResourceRequirements
        /// <summary>
        /// Accessor for the operation-level resource requirement table, resolved through
        /// Table&lt;T&gt;().
        /// </summary>
        public OperationResourceRequirementsDataTable OperationResourceRequirements { get { return Table<OperationResourceRequirementsDataTable>(); } }

        public partial class OperationResourceRequirementsDataTable : BxTypedDataTable<OperationResourceRequirementsRow>
        {
            /// <summary>
            /// Eight columns are added; the last two names end in Trans and carry no U_BXP prefix.
            /// </summary>
            public OperationResourceRequirementsDataTable() : base("OperationResourceRequirements", "@BXPOPERATIONRESOURCEREQUIREMENTS")
            {
                // The Code column is added but its DataColumn is not stored, so neither the table
                // class nor the row class exposes it, and code that needs it has to look it up by
                // name.
                AddColumn("Code", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                ResourceTypeColumn = AddColumn("U_BXPResourceType", typeof(int));
                FeatureColumn = AddColumn("U_BXPFeature", typeof(string));
                // IsMandatoryResource is a bool column, read back with Get<bool>.
                IsMandatoryResourceColumn = AddColumn("U_BXPIsMandatoryResource", typeof(bool));
                PreferredWorkCenterColumn = AddColumn("U_BXPPreferredWorkCenter", typeof(string));
                FeatureNameTransColumn = AddColumn("FeatureNameTrans", typeof(string));
                PreferredResourceNameTransColumn = AddColumn("PreferredResourceNameTrans", typeof(string));
            }

            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn ResourceTypeColumn { get; private set; }
            public DataColumn FeatureColumn { get; private set; }
            public DataColumn IsMandatoryResourceColumn { get; private set; }
            public DataColumn PreferredWorkCenterColumn { get; private set; }
            public DataColumn FeatureNameTransColumn { get; private set; }
            public DataColumn PreferredResourceNameTransColumn { get; private set; }
        }

        public partial class OperationResourceRequirementsRow : BxTypedDataRow
        {
            internal OperationResourceRequirementsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Per-call cast of Table to OperationResourceRequirementsDataTable.
            /// </summary>
            private OperationResourceRequirementsDataTable T { get { return (OperationResourceRequirementsDataTable)Table; } }

            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public VVOperationResourceTypeEnum ResourceType
            {
                // A DBNull resource type yields default(VVOperationResourceTypeEnum) instead of
                // calling Get<int>; any other value goes through VVOperationResourceType.ToEnum.
                get { return IsNull(T.ResourceTypeColumn) ? default(VVOperationResourceTypeEnum) : VVOperationResourceType.ToEnum(Get<int>(T.ResourceTypeColumn)); }
                // Writes VVOperationResourceType.ToInt of the value, so the column always holds an
                // int after a set, even for the default member.
                set { Set(T.ResourceTypeColumn, VVOperationResourceType.ToInt(value)); }
            }
            public string Feature { get { return Get<string>(T.FeatureColumn); } set { Set(T.FeatureColumn, value); } }
            /// <summary>
            /// Read directly with Get&lt;bool&gt;, with no null guard like the one on ResourceType.
            /// </summary>
            public bool IsMandatoryResource { get { return Get<bool>(T.IsMandatoryResourceColumn); } set { Set(T.IsMandatoryResourceColumn, value); } }
            public string PreferredWorkCenter { get { return Get<string>(T.PreferredWorkCenterColumn); } set { Set(T.PreferredWorkCenterColumn, value); } }
            public string FeatureNameTrans { get { return Get<string>(T.FeatureNameTransColumn); } set { Set(T.FeatureNameTransColumn, value); } }
            public string PreferredResourceNameTrans { get { return Get<string>(T.PreferredResourceNameTransColumn); } set { Set(T.PreferredResourceNameTransColumn, value); } }
        }
        #endregion

        #region ManufacturingOperation
        /// <summary>
        /// Accessor for the manufacturing operation table held by the dataset.
        /// </summary>
        public ManufacturingOperationDataTable ManufacturingOperation { get { return Table<ManufacturingOperationDataTable>(); } }
        /// <summary>
        /// Returns a new ManufacturingOperationDataTable, separate from the dataset's instance.
        /// </summary>
        public ManufacturingOperationDataTable NewManufacturingOperationDataTable() { return new ManufacturingOperationDataTable(); }

        public partial class ManufacturingOperationDataTable : BxTypedDataTable<ManufacturingOperationRow>
        {
            /// <summary>
            /// Fourteen columns; Code's object is discarded while Name and the twelve other columns
            /// are kept in properties.
            /// </summary>
            public ManufacturingOperationDataTable() : base("ManufacturingOperation", "@BXPMANUFACTURINGOPERATION")
            {
                AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                OperationTimeUoMColumn = AddColumn("U_BXPOperationTimeUoM", typeof(string));
                DescriptionTransColumn = AddColumn("DescriptionTrans", typeof(string));
                // ItemGroupCodeTrans and ItemSeriesTrans are ints, and the row reads them with
                // Get<int>.
                ItemGroupCodeTransColumn = AddColumn("ItemGroupCodeTrans", typeof(int));
                ItemSeriesTransColumn = AddColumn("ItemSeriesTrans", typeof(int));
                // IsOutsourcableTrans and, further down, IsMandatoryWorkCenterTrans are bool
                // columns.
                IsOutsourcableTransColumn = AddColumn("IsOutsourcableTrans", typeof(bool));
                InventoryUoMTransColumn = AddColumn("InventoryUoMTrans", typeof(string));
                WorkCenterFeatureTransColumn = AddColumn("WorkCenterFeatureTrans", typeof(string));
                WorkCenterFeatureNameTransColumn = AddColumn("WorkCenterFeatureNameTrans", typeof(string));
                IsMandatoryWorkCenterTransColumn = AddColumn("IsMandatoryWorkCenterTrans", typeof(bool));
                PreferredWorkCenterTransColumn = AddColumn("PreferredWorkCenterTrans", typeof(string));
                PreferredWorkCenterNameTransColumn = AddColumn("PreferredWorkCenterNameTrans", typeof(string));
            }

            public DataColumn NameColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn OperationTimeUoMColumn { get; private set; }
            public DataColumn DescriptionTransColumn { get; private set; }
            public DataColumn ItemGroupCodeTransColumn { get; private set; }
            public DataColumn ItemSeriesTransColumn { get; private set; }
            public DataColumn IsOutsourcableTransColumn { get; private set; }
            public DataColumn InventoryUoMTransColumn { get; private set; }
            public DataColumn WorkCenterFeatureTransColumn { get; private set; }
            public DataColumn WorkCenterFeatureNameTransColumn { get; private set; }
            public DataColumn IsMandatoryWorkCenterTransColumn { get; private set; }
            public DataColumn PreferredWorkCenterTransColumn { get; private set; }
            public DataColumn PreferredWorkCenterNameTransColumn { get; private set; }
        }

        public partial class ManufacturingOperationRow : BxTypedDataRow
        {
            internal ManufacturingOperationRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Cast of Table to ManufacturingOperationDataTable, evaluated on each accessor call.
            /// </summary>
            private ManufacturingOperationDataTable T { get { return (ManufacturingOperationDataTable)Table; } }

            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public string OperationTimeUoM { get { return Get<string>(T.OperationTimeUoMColumn); } set { Set(T.OperationTimeUoMColumn, value); } }
            public string DescriptionTrans { get { return Get<string>(T.DescriptionTransColumn); } set { Set(T.DescriptionTransColumn, value); } }
            public int ItemGroupCodeTrans { get { return Get<int>(T.ItemGroupCodeTransColumn); } set { Set(T.ItemGroupCodeTransColumn, value); } }
            public int ItemSeriesTrans { get { return Get<int>(T.ItemSeriesTransColumn); } set { Set(T.ItemSeriesTransColumn, value); } }
            /// <summary>
            /// The two bool accessors use Get&lt;bool&gt; directly, with no IsNull check.
            /// </summary>
            public bool IsOutsourcableTrans { get { return Get<bool>(T.IsOutsourcableTransColumn); } set { Set(T.IsOutsourcableTransColumn, value); } }
            public string InventoryUoMTrans { get { return Get<string>(T.InventoryUoMTransColumn); } set { Set(T.InventoryUoMTransColumn, value); } }
            public string WorkCenterFeatureTrans { get { return Get<string>(T.WorkCenterFeatureTransColumn); } set { Set(T.WorkCenterFeatureTransColumn, value); } }
            public string WorkCenterFeatureNameTrans { get { return Get<string>(T.WorkCenterFeatureNameTransColumn); } set { Set(T.WorkCenterFeatureNameTransColumn, value); } }
            /// <summary>
            /// Same plain bool access as IsOutsourcableTrans.
            /// </summary>
            public bool IsMandatoryWorkCenterTrans { get { return Get<bool>(T.IsMandatoryWorkCenterTransColumn); } set { Set(T.IsMandatoryWorkCenterTransColumn, value); } }
            public string PreferredWorkCenterTrans { get { return Get<string>(T.PreferredWorkCenterTransColumn); } set { Set(T.PreferredWorkCenterTransColumn, value); } }
            public string PreferredWorkCenterNameTrans { get { return Get<string>(T.PreferredWorkCenterNameTransColumn); } set { Set(T.PreferredWorkCenterNameTransColumn, value); } }
        }
        #endregion

        #region ManufacturingOperationParameters, QualityAssuranceJournal, QualityAssuranceJournalHead
        /// <summary>
        /// Three dataset accessors, none of them with a New...DataTable factory.
        /// </summary>
        public ManufacturingOperationParametersDataTable ManufacturingOperationParameters { get { return Table<ManufacturingOperationParametersDataTable>(); } }
        public QualityAssuranceJournalDataTable QualityAssuranceJournal { get { return Table<QualityAssuranceJournalDataTable>(); } }
        public QualityAssuranceJournalHeadDataTable QualityAssuranceJournalHead { get { return Table<QualityAssuranceJournalHeadDataTable>(); } }

        public partial class ManufacturingOperationParametersDataTable : BxTypedDataTable<ManufacturingOperationParametersRow>
        {
            /// <summary>
            /// Only two columns: Code's object is discarded and OperationCode is kept.
            /// </summary>
            public ManufacturingOperationParametersDataTable() : base("ManufacturingOperationParameters", "@BXPMANUFACTURINGOPERATIONPARAMETERS")
            {
                AddColumn("Code", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
            }

            public DataColumn OperationCodeColumn { get; private set; }
        }

        public partial class ManufacturingOperationParametersRow : BxTypedDataRow
        {
            /// <summary>
            /// The row class declares no accessors, so the operation code is read with the DataRow
            /// indexer, for example row[table.OperationCodeColumn].
            /// </summary>
            internal ManufacturingOperationParametersRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class QualityAssuranceJournalDataTable : BxTypedDataTable<QualityAssuranceJournalRow>
        {
            /// <summary>
            /// Same two-column layout as ManufacturingOperationParametersDataTable, under its own
            /// source table name.
            /// </summary>
            public QualityAssuranceJournalDataTable() : base("QualityAssuranceJournal", "@BXPQUALITYASSURANCEJOURNAL")
            {
                AddColumn("Code", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
            }

            public DataColumn OperationCodeColumn { get; private set; }
        }

        public partial class QualityAssuranceJournalRow : BxTypedDataRow
        {
            /// <summary>
            /// No typed accessors on this row either; use the table's OperationCodeColumn with the
            /// indexer.
            /// </summary>
            internal QualityAssuranceJournalRow(DataRowBuilder builder) : base(builder) { }
        }

        public partial class QualityAssuranceJournalHeadDataTable : BxTypedDataTable<QualityAssuranceJournalHeadRow>
        {
            /// <summary>
            /// Again only Code, whose object is not kept, and OperationCode.
            /// </summary>
            public QualityAssuranceJournalHeadDataTable() : base("QualityAssuranceJournalHead", "@BXPQUALITYASSURANCEJOURNALHEAD")
            {
                AddColumn("Code", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
            }

            public DataColumn OperationCodeColumn { get; private set; }
        }

        public partial class QualityAssuranceJournalHeadRow : BxTypedDataRow
        {
            /// <summary>
            /// Row without accessors, reached through
            /// QualityAssuranceJournalHeadDataTable.OperationCodeColumn.
            /// </summary>
            internal QualityAssuranceJournalHeadRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region ProductTreeOperation, ProductTreeOperationResourceRequirements, ProductTreeOperationSuppliers
        /// <summary>
        /// Accessors for the product tree operation table and its two child tables, all resolved
        /// through Table&lt;T&gt;().
        /// </summary>
        public ProductTreeOperationDataTable ProductTreeOperation { get { return Table<ProductTreeOperationDataTable>(); } }
        public ProductTreeOperationResourceRequirementsDataTable ProductTreeOperationResourceRequirements { get { return Table<ProductTreeOperationResourceRequirementsDataTable>(); } }
        public ProductTreeOperationSuppliersDataTable ProductTreeOperationSuppliers { get { return Table<ProductTreeOperationSuppliersDataTable>(); } }

        public partial class ProductTreeOperationDataTable : BxTypedDataTable<ProductTreeOperationRow>
        {
            /// <summary>
            /// A single Code column, kept in CodeColumn.
            /// </summary>
            public ProductTreeOperationDataTable() : base("ProductTreeOperation", "@BXPPRODUCTTREEOPERATION")
            {
                CodeColumn = AddColumn("Code", typeof(string));
            }

            public DataColumn CodeColumn { get; private set; }
        }

        public partial class ProductTreeOperationRow : BxTypedDataRow
        {
            internal ProductTreeOperationRow(DataRowBuilder builder) : base(builder) { }
            private ProductTreeOperationDataTable T { get { return (ProductTreeOperationDataTable)Table; } }

            /// <summary>
            /// Code is the only typed accessor this row offers.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
        }

        public partial class ProductTreeOperationResourceRequirementsDataTable : BxTypedDataTable<ProductTreeOperationResourceRequirementsRow>
        {
            /// <summary>
            /// Two columns: Code, added without keeping its object, and the ProductTreeOperationID
            /// string.
            /// </summary>
            public ProductTreeOperationResourceRequirementsDataTable()
                : base("ProductTreeOperationResourceRequirements", "@BXPPRODUCTTREEOPERATIONRESOURCEREQUIREMENTS")
            {
                AddColumn("Code", typeof(string));
                // ProductTreeOperationID is a string, the same type as ProductTreeOperation's Code
                // column.
                ProductTreeOperationIDColumn = AddColumn("U_BXPProductTreeOperationID", typeof(string));
            }

            public DataColumn ProductTreeOperationIDColumn { get; private set; }
        }

        public partial class ProductTreeOperationResourceRequirementsRow : BxTypedDataRow
        {
            internal ProductTreeOperationResourceRequirementsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Per-call cast of Table to ProductTreeOperationResourceRequirementsDataTable.
            /// </summary>
            private ProductTreeOperationResourceRequirementsDataTable T { get { return (ProductTreeOperationResourceRequirementsDataTable)Table; } }

            public string ProductTreeOperationID { get { return Get<string>(T.ProductTreeOperationIDColumn); } set { Set(T.ProductTreeOperationIDColumn, value); } }
        }

        public partial class ProductTreeOperationSuppliersDataTable : BxTypedDataTable<ProductTreeOperationSuppliersRow>
        {
            /// <summary>
            /// Same layout as ProductTreeOperationResourceRequirementsDataTable: Code without a
            /// property, plus ProductTreeOperationID.
            /// </summary>
            public ProductTreeOperationSuppliersDataTable() : base("ProductTreeOperationSuppliers", "@BXPPRODUCTTREEOPERATIONSUPPLIERS")
            {
                AddColumn("Code", typeof(string));
                ProductTreeOperationIDColumn = AddColumn("U_BXPProductTreeOperationID", typeof(string));
            }

            public DataColumn ProductTreeOperationIDColumn { get; private set; }
        }

        public partial class ProductTreeOperationSuppliersRow : BxTypedDataRow
        {
            internal ProductTreeOperationSuppliersRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Per-call cast of Table to ProductTreeOperationSuppliersDataTable.
            /// </summary>
            private ProductTreeOperationSuppliersDataTable T { get { return (ProductTreeOperationSuppliersDataTable)Table; } }

            /// <summary>
            /// Reads and writes the operation ID string; the table holds no other typed columns.
            /// </summary>
            public string ProductTreeOperationID { get { return Get<string>(T.ProductTreeOperationIDColumn); } set { Set(T.ProductTreeOperationIDColumn, value); } }
        }
        #endregion

        #region OrderRecomTopOrderLinesReference
        /// <summary>
        /// Accessor for the order recommendation reference table, which has no factory method.
        /// </summary>
        public OrderRecomTopOrderLinesReferenceDataTable OrderRecomTopOrderLinesReference { get { return Table<OrderRecomTopOrderLinesReferenceDataTable>(); } }

        public partial class OrderRecomTopOrderLinesReferenceDataTable : BxTypedDataTable<OrderRecomTopOrderLinesReferenceRow>
        {
            /// <summary>
            /// Three columns: Code, whose object is discarded, a string scenario column and a
            /// DateTime due date column.
            /// </summary>
            public OrderRecomTopOrderLinesReferenceDataTable() : base("OrderRecomTopOrderLinesReference", "@BXPORDERRECOMTOPORDERLINESREFERENCE")
            {
                AddColumn("Code", typeof(string));
                MTOScenarioColumn = AddColumn("U_BXPMTOScenario", typeof(string));
                // TopOrderLineDueDate is a plain DateTime with no paired BxTime column, unlike the
                // due dates on production order lines.
                TopOrderLineDueDateColumn = AddColumn("U_BXPTopOrderLineDueDate", typeof(DateTime));
            }

            /// <summary>
            /// Both stored columns are reachable only through these table properties, because the
            /// row class defines no accessors.
            /// </summary>
            public DataColumn MTOScenarioColumn { get; private set; }
            public DataColumn TopOrderLineDueDateColumn { get; private set; }
        }

        public partial class OrderRecomTopOrderLinesReferenceRow : BxTypedDataRow
        {
            /// <summary>
            /// Values are read with the DataRow indexer and the table's MTOScenarioColumn or
            /// TopOrderLineDueDateColumn.
            /// </summary>
            internal OrderRecomTopOrderLinesReferenceRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion
    }
}
