/*
 * Declares the master-data typed tables of the shared dataset and the row types that read and
 * write them. Constructors add columns and keep each DataColumn in a privately set property. Row
 * accessors cast the row's owning table through a private T property to reach those columns, then
 * call the base Get and Set. Tables exposed as dataset properties come from Table<T>(), while each
 * New...DataTable method builds a fresh standalone table. Of these tables only Items declares a
 * primary key.
 */
using System.Collections.Generic;
using System.Data;

namespace BxPPSDataSets
{
    /// <summary>
    /// Master data: items, item groups, warehouses, business partners, employees, bin locations, batches, serials, inventory cycles.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region Items
        public ItemsDataTable Items { get { return Table<ItemsDataTable>(); } }
        /// <summary>
        /// Returns a new empty table on each call. It is not the instance that Items returns, and
        /// this code does not add it to the dataset.
        /// </summary>
        public ItemsDataTable NewItemsDataTable() { return new ItemsDataTable(); }

        public partial class ItemsDataTable : BxTypedDataTable<ItemsRow>
        {
            /// <summary>
            /// The second base argument is the source table whose field names the columns below
            /// use.
            /// </summary>
            public ItemsDataTable() : base("Items", "OITM")
            {
                // The PrimaryKey set at the end of the constructor makes ItemCode unique and
                // non-null, so adding a second row with an existing item code fails.
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                ItemNameSBOColumn = AddColumn("ItemName", typeof(string));
                InventoryUOMSBOColumn = AddColumn("InvntryUom", typeof(string));
                // ItmsGrpCod is stored as int, the same name and type as the item group table's
                // number column. An item is matched to its group by comparing these values,
                // because no relation links the two tables.
                ItemsGroupCodeSBOColumn = AddColumn("ItmsGrpCod", typeof(int));
                PurchaseItemSBOColumn = AddColumn("PrchseItem", typeof(bool));
                SetGLAccountBySBOColumn = AddColumn("GLMethod", typeof(string));
                // These U_BXP columns have DataColumn properties but no typed accessor in
                // ItemsRow. They are read and written through the column object, for example
                // row[table.ItemRoleColumn].
                ProductionUoMColumn = AddColumn("U_BXPProductionUoM", typeof(string));
                ItemRoleColumn = AddColumn("U_BXPItemRole", typeof(int));
                PriceSchemaColumn = AddColumn("U_BXPPriceSchema", typeof(string));
                CostSchemaColumn = AddColumn("U_BXPCostSchema", typeof(string));
                PrimaryKey = new[] { ItemCodeSBOColumn };
            }

            public DataColumn ItemCodeSBOColumn { get; private set; }
            /// <summary>
            /// This is an alias: it returns the same DataColumn instance as ItemCodeSBOColumn, so
            /// either name reaches one column. ItemNameColumn below works the same way.
            /// </summary>
            public DataColumn ItemCodeColumn { get { return ItemCodeSBOColumn; } }
            public DataColumn ItemNameSBOColumn { get; private set; }
            public DataColumn ItemNameColumn { get { return ItemNameSBOColumn; } }
            public DataColumn InventoryUOMSBOColumn { get; private set; }
            public DataColumn ItemsGroupCodeSBOColumn { get; private set; }
            public DataColumn PurchaseItemSBOColumn { get; private set; }
            public DataColumn SetGLAccountBySBOColumn { get; private set; }
            public DataColumn ProductionUoMColumn { get; private set; }
            public DataColumn ItemRoleColumn { get; private set; }
            public DataColumn PriceSchemaColumn { get; private set; }
            public DataColumn CostSchemaColumn { get; private set; }

            /// <summary>
            /// FindByItemCode and FindItemRow both pass the code unchanged to FindTypedRow, so for
            /// the same code they return the same result.
            /// </summary>
            public ItemsRow FindByItemCode(string itemCode) { return FindTypedRow(itemCode); }
            public ItemsRow FindItemRow(string itemCode) { return FindTypedRow(itemCode); }
        }

        public partial class ItemsRow : BxTypedDataRow
        {
            internal ItemsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning DataTable to reach the typed column properties. Every accessor
            /// below goes through this cast.
            /// </summary>
            private ItemsDataTable T { get { return (ItemsDataTable)Table; } }

            public string ItemCodeSBO { get { return Get<string>(T.ItemCodeSBOColumn); } set { Set(T.ItemCodeSBOColumn, value); } }
            public string ItemNameSBO { get { return Get<string>(T.ItemNameSBOColumn); } set { Set(T.ItemNameSBOColumn, value); } }
            public string InventoryUOMSBO { get { return Get<string>(T.InventoryUOMSBOColumn); } set { Set(T.InventoryUOMSBOColumn, value); } }
            /// <summary>
            /// Read and written as int to match the column type declared in the constructor.
            /// </summary>
            public int ItemsGroupCodeSBO { get { return Get<int>(T.ItemsGroupCodeSBOColumn); } set { Set(T.ItemsGroupCodeSBOColumn, value); } }
            public bool PurchaseItemSBO { get { return Get<bool>(T.PurchaseItemSBOColumn); } set { Set(T.PurchaseItemSBOColumn, value); } }
            /// <summary>
            /// This property is read-only. Each read passes the stored string through
            /// VVGLMethod.ToEnum. Nothing converts an enum back, so writing this field means
            /// setting the string through SetGLAccountBySBOColumn.
            /// </summary>
            public VVGLMethodEnum SetGLAccountBySBO { get { return VVGLMethod.ToEnum(Get<string>(T.SetGLAccountBySBOColumn)); } }
        }
        #endregion

        #region ItemGroup
        public ItemGroupDataTable ItemGroup { get { return Table<ItemGroupDataTable>(); } }

        public partial class ItemGroupDataTable : BxTypedDataTable<ItemGroupRow>
        {
            public ItemGroupDataTable() : base("ItemGroup", "OITB")
            {
                // No primary key is set, so two rows with the same group number are both kept.
                NumberSBOColumn = AddColumn("ItmsGrpCod", typeof(int));
                GroupNameSBOColumn = AddColumn("ItmsGrpNam", typeof(string));
                // The item group carries its own price and cost schema codes, alongside the ones
                // on Items.
                PriceSchemaColumn = AddColumn("U_BXPPriceSchema", typeof(string));
                CostSchemaColumn = AddColumn("U_BXPCostSchema", typeof(string));
            }

            public DataColumn NumberSBOColumn { get; private set; }
            public DataColumn GroupNameSBOColumn { get; private set; }
            public DataColumn PriceSchemaColumn { get; private set; }
            public DataColumn CostSchemaColumn { get; private set; }
        }

        public partial class ItemGroupRow : BxTypedDataRow
        {
            internal ItemGroupRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region ItemWarehouseInfo
        public ItemWarehouseInfoDataTable ItemWarehouseInfo { get { return Table<ItemWarehouseInfoDataTable>(); } }

        public partial class ItemWarehouseInfoDataTable : BxTypedDataTable<ItemWarehouseInfoRow>
        {
            public ItemWarehouseInfoDataTable() : base("ItemWarehouseInfo", "OITW")
            {
                // No key or unique constraint covers the ItemCode and WhsCode pair, so a repeated
                // pair is accepted.
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                WarehouseCodeSBOColumn = AddColumn("WhsCode", typeof(string));
            }

            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn WarehouseCodeSBOColumn { get; private set; }
        }

        public partial class ItemWarehouseInfoRow : BxTypedDataRow
        {
            internal ItemWarehouseInfoRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region Warehouses
        public WarehousesDataTable Warehouses { get { return Table<WarehousesDataTable>(); } }

        public partial class WarehousesDataTable : BxTypedDataTable<WarehousesRow>
        {
            public WarehousesDataTable() : base("Warehouses", "OWHS")
            {
                // Only the warehouse code is declared, and it is not a key.
                WarehouseCodeSBOColumn = AddColumn("WhsCode", typeof(string));
            }

            public DataColumn WarehouseCodeSBOColumn { get; private set; }
        }

        public partial class WarehousesRow : BxTypedDataRow
        {
            internal WarehousesRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region BusinessPartners
        public BusinessPartnersDataTable BusinessPartners { get { return Table<BusinessPartnersDataTable>(); } }
        /// <summary>
        /// Returns a new empty table on each call, separate from the one the BusinessPartners
        /// property returns.
        /// </summary>
        public BusinessPartnersDataTable NewBusinessPartnersDataTable() { return new BusinessPartnersDataTable(); }

        public partial class BusinessPartnersDataTable : BxTypedDataTable<BusinessPartnersRow>
        {
            public BusinessPartnersDataTable() : base("BusinessPartners", "OCRD")
            {
                CardCodeSBOColumn = AddColumn("CardCode", typeof(string));
                // CardCodeColumn and CardNameColumn below are aliases that return these same
                // DataColumn objects.
                CardNameSBOColumn = AddColumn("CardName", typeof(string));
                ShipToDefaultSBOColumn = AddColumn("ShipToDef", typeof(string));
                // U_BXPLinkedCustomer has a column property but no accessor on
                // BusinessPartnersRow.
                LinkedCustomerColumn = AddColumn("U_BXPLinkedCustomer", typeof(string));
            }

            public DataColumn CardCodeSBOColumn { get; private set; }
            public DataColumn CardCodeColumn { get { return CardCodeSBOColumn; } }
            public DataColumn CardNameSBOColumn { get; private set; }
            public DataColumn CardNameColumn { get { return CardNameSBOColumn; } }
            public DataColumn ShipToDefaultSBOColumn { get; private set; }
            public DataColumn LinkedCustomerColumn { get; private set; }
        }

        public partial class BusinessPartnersRow : BxTypedDataRow
        {
            internal BusinessPartnersRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table so the three accessors below can reach its columns.
            /// </summary>
            private BusinessPartnersDataTable T { get { return (BusinessPartnersDataTable)Table; } }

            public string CardCodeSBO { get { return Get<string>(T.CardCodeSBOColumn); } set { Set(T.CardCodeSBOColumn, value); } }
            public string CardNameSBO { get { return Get<string>(T.CardNameSBOColumn); } set { Set(T.CardNameSBOColumn, value); } }
            public string ShipToDefaultSBO { get { return Get<string>(T.ShipToDefaultSBOColumn); } set { Set(T.ShipToDefaultSBOColumn, value); } }
        }
        #endregion

        #region Employees
        public EmployeesDataTable Employees { get { return Table<EmployeesDataTable>(); } }
        /// <summary>
        /// Each call returns a new standalone table. The Employees property returns a different
        /// instance.
        /// </summary>
        public EmployeesDataTable NewEmployeesDataTable() { return new EmployeesDataTable(); }

        public partial class EmployeesDataTable : BxTypedDataTable<EmployeesRow>
        {
            public EmployeesDataTable() : base("Employees", "OHEM")
            {
                // empID is stored as int. empIDColumn below returns this same column under the
                // field's own name.
                EmployeeIDSBOColumn = AddColumn("empID", typeof(int));
                FirstNameSBOColumn = AddColumn("firstName", typeof(string));
                MiddleNameSBOColumn = AddColumn("middleName", typeof(string));
                LastNameSBOColumn = AddColumn("lastName", typeof(string));
                PictureSBOColumn = AddColumn("picture", typeof(string));
            }

            public DataColumn EmployeeIDSBOColumn { get; private set; }
            public DataColumn empIDColumn { get { return EmployeeIDSBOColumn; } }
            public DataColumn FirstNameSBOColumn { get; private set; }
            public DataColumn MiddleNameSBOColumn { get; private set; }
            public DataColumn LastNameSBOColumn { get; private set; }
            public DataColumn PictureSBOColumn { get; private set; }
        }

        public partial class EmployeesRow : BxTypedDataRow
        {
            internal EmployeesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table to reach the column properties used by every accessor below.
            /// </summary>
            private EmployeesDataTable T { get { return (EmployeesDataTable)Table; } }

            public int EmployeeIDSBO { get { return Get<int>(T.EmployeeIDSBOColumn); } set { Set(T.EmployeeIDSBOColumn, value); } }
            public string FirstNameSBO { get { return Get<string>(T.FirstNameSBOColumn); } set { Set(T.FirstNameSBOColumn, value); } }
            public string MiddleNameSBO { get { return Get<string>(T.MiddleNameSBOColumn); } set { Set(T.MiddleNameSBOColumn, value); } }
            public string LastNameSBO { get { return Get<string>(T.LastNameSBOColumn); } set { Set(T.LastNameSBOColumn, value); } }
            public string PictureSBO { get { return Get<string>(T.PictureSBOColumn); } set { Set(T.PictureSBOColumn, value); } }
            /// <summary>
            /// Middle name and picture are the only columns here with null checks. Call these first
            /// when the field may hold DBNull, because the string getters read whatever the column
            /// holds through Get&lt;string&gt;.
            /// </summary>
            public bool IsMiddleNameSBONull() { return IsNull(T.MiddleNameSBOColumn); }
            public bool IsPictureSBONull() { return IsNull(T.PictureSBOColumn); }

            /// <summary>The names of the employee's roles (HEM6/OHTY); not a column.</summary>
            public List<string> Roles { get; set; }
        }
        #endregion

        #region BinLocations
        public BinLocationsDataTable BinLocations { get { return Table<BinLocationsDataTable>(); } }
        /// <summary>
        /// Returns a new empty table on each call, separate from the BinLocations property's
        /// instance.
        /// </summary>
        public BinLocationsDataTable NewBinLocationsDataTable() { return new BinLocationsDataTable(); }

        public partial class BinLocationsDataTable : BxTypedDataTable<BinLocationsRow>
        {
            public BinLocationsDataTable() : base("BinLocations", "OBIN")
            {
                // AbsEntry is stored as int. AbsEntryColumn below is an alias that returns this
                // same column.
                InternalNumberSBOColumn = AddColumn("AbsEntry", typeof(int));
                // BarCode has a column property but no accessor on BinLocationsRow, so it is read
                // through BarCodeSBOColumn.
                BarCodeSBOColumn = AddColumn("BarCode", typeof(string));
                BinLocationCodeSBOColumn = AddColumn("BinCode", typeof(string));
            }

            public DataColumn InternalNumberSBOColumn { get; private set; }
            public DataColumn AbsEntryColumn { get { return InternalNumberSBOColumn; } }
            public DataColumn BarCodeSBOColumn { get; private set; }
            public DataColumn BinLocationCodeSBOColumn { get; private set; }
        }

        public partial class BinLocationsRow : BxTypedDataRow
        {
            internal BinLocationsRow(DataRowBuilder builder) : base(builder) { }
            private BinLocationsDataTable T { get { return (BinLocationsDataTable)Table; } }

            public int InternalNumberSBO { get { return Get<int>(T.InternalNumberSBOColumn); } set { Set(T.InternalNumberSBOColumn, value); } }
            public string BinLocationCodeSBO { get { return Get<string>(T.BinLocationCodeSBOColumn); } set { Set(T.BinLocationCodeSBOColumn, value); } }
        }
        #endregion

        #region BatchNumbers
        /// <summary>
        /// Batch numbers have no dataset property, so this is the only member shown that supplies
        /// the table. Each call returns a new empty instance.
        /// </summary>
        public BatchNumbersDataTable NewBatchNumbersDataTable() { return new BatchNumbersDataTable(); }

        public partial class BatchNumbersDataTable : BxTypedDataTable<BatchNumbersRow>
        {
            public BatchNumbersDataTable() : base("BatchNumbers", "OIBT")
            {
                // No key is declared, so the same batch number may appear on several rows for
                // different items or warehouses.
                BatchNumColumn = AddColumn("BatchNum", typeof(string));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                WarehouseSBOColumn = AddColumn("WhsCode", typeof(string));
            }

            public DataColumn BatchNumColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn WarehouseSBOColumn { get; private set; }
        }

        public partial class BatchNumbersRow : BxTypedDataRow
        {
            internal BatchNumbersRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region SerialNumbers
        /// <summary>
        /// Serial numbers also have no dataset property. Each call builds a new empty table.
        /// </summary>
        public SerialNumbersDataTable NewSerialNumbersDataTable() { return new SerialNumbersDataTable(); }

        public partial class SerialNumbersDataTable : BxTypedDataTable<SerialNumbersRow>
        {
            public SerialNumbersDataTable() : base("SerialNumbers", "OSRI")
            {
                // IntrSerial is kept only as a column, and SerialNumbersRow has no accessor for
                // it.
                InternalSerialNumberSBOColumn = AddColumn("IntrSerial", typeof(string));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                SystemSerialNumberSBOColumn = AddColumn("SysSerial", typeof(int));
                // IsAllocatedTrans is a bool column. It is read and written through the row
                // property of the same name.
                IsAllocatedTransColumn = AddColumn("IsAllocatedTrans", typeof(bool));
            }

            public DataColumn InternalSerialNumberSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn SystemSerialNumberSBOColumn { get; private set; }
            public DataColumn IsAllocatedTransColumn { get; private set; }
        }

        public partial class SerialNumbersRow : BxTypedDataRow
        {
            internal SerialNumbersRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table to reach the column properties used by the three accessors
            /// below.
            /// </summary>
            private SerialNumbersDataTable T { get { return (SerialNumbersDataTable)Table; } }

            public string ItemCodeSBO { get { return Get<string>(T.ItemCodeSBOColumn); } set { Set(T.ItemCodeSBOColumn, value); } }
            /// <summary>
            /// SysSerial is read and written as int to match the column type.
            /// </summary>
            public int SystemSerialNumberSBO { get { return Get<int>(T.SystemSerialNumberSBOColumn); } set { Set(T.SystemSerialNumberSBOColumn, value); } }
            public bool IsAllocatedTrans { get { return Get<bool>(T.IsAllocatedTransColumn); } set { Set(T.IsAllocatedTransColumn, value); } }
        }
        #endregion

        #region InventoryCycles
        public InventoryCyclesDataTable InventoryCycles { get { return Table<InventoryCyclesDataTable>(); } }

        public partial class InventoryCyclesDataTable : BxTypedDataTable<InventoryCyclesRow>
        {
            public InventoryCyclesDataTable() : base("InventoryCycles", "OCYC")
            {
                // CycleCode is stored as int. InventoryCyclesRow has no typed accessors, so values
                // are read through CycleCodeSBOColumn.
                CycleCodeSBOColumn = AddColumn("CycleCode", typeof(int));
            }

            public DataColumn CycleCodeSBOColumn { get; private set; }
        }

        public partial class InventoryCyclesRow : BxTypedDataRow
        {
            internal InventoryCyclesRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion
    }
}
