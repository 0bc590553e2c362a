/*
 * Declares, as one part of the BxPPSDataSet partial class, a typed DataTable and a typed row class
 * for each of nine tables, each table built with a short data-set name and an @BXP-prefixed name
 * and given its columns in its constructor. When BxDataConvert.LoadRows fills one of these tables,
 * database fields go into the columns of the same name, converted by FromDBValue to each column's
 * type; ToDBValue converts them back for the database. Each row class reaches its columns through
 * its owning table's column properties, so the accessors depend on the table constructor having
 * set each of them. Only PDCBooking, PDCOperationParameters and ReasonCodes set a PrimaryKey; for
 * the other tables, BxDataConvert.KeyColumns falls back to the column named Code.
 */
using System;
using System.Data;
using BxLibCore;

namespace BxPPSDataSets
{
    /// <summary>
    /// The production data collection's user tables: bookings with their quantities, serial/batch and bin rows,
    /// the terminal configuration, and the reason codes.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region PDCBooking
        /// <summary>
        /// The data set's booking table, reached through the data set's Table&lt;T&gt; accessor
        /// rather than built here.
        /// </summary>
        public PDCBookingDataTable PDCBooking { get { return Table<PDCBookingDataTable>(); } }
        /// <summary>
        /// Builds a new, empty table with the constructor below; nothing here adds it to the data
        /// set, so rows added to it do not show up through the PDCBooking property unless the
        /// caller adds the table.
        /// </summary>
        public PDCBookingDataTable NewPDCBookingDataTable() { return new PDCBookingDataTable(); }

        public partial class PDCBookingDataTable : BxTypedDataTable<PDCBookingRow>
        {
            /// <summary>
            /// The second name carries SAP's @ prefix for user tables. Each column's type decides
            /// how its values are converted: bool columns hold true/false here while the database
            /// holds 'Y'/'N', and BxTime columns hold times while the database holds HHMM integers.
            /// </summary>
            public PDCBookingDataTable() : base("PDCBooking", "@BXPPDCBOOKING")
            {
                // Code becomes the PrimaryKey below, so the DataTable keeps it unique and
                // non-null: adding a second row with an existing Code throws a
                // ConstraintException, while LoadRows updates the row with that Code instead of
                // adding one.
                CodeColumn = AddColumn("Code", typeof(string));
                // For int columns such as this one, ToDBValue writes BxCoreUtility.NULL_Int as
                // DBNull, so a doc entry left at NULL_Int reaches the database as NULL.
                ProductionOrderDocEntryColumn = AddColumn("U_BXPProductionOrderDocEntry", typeof(int));
                ProductionOrderOperationIDColumn = AddColumn("U_BXPProductionOrderOperationID", typeof(string));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                WorkCenterColumn = AddColumn("U_BXPWorkCenter", typeof(string));
                EmployeeIDColumn = AddColumn("U_BXPEmployeeID", typeof(int));
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                // ToDBValue writes BxCoreUtility.NULL_Date or DateTime.MinValue as NULL. A NULL
                // read back stays DBNull in this column, because FromDBValue returns DBNull before
                // it would call AsDate.
                PostingDateColumn = AddColumn("U_BXPPostingDate", typeof(DateTime));
                // Read through AsTime: a stored 930 becomes 09:30 and is written back as
                // SBOInternalFormatInteger 930. A stored 0 gives 00:00, which is a set time, not
                // the null time; a NULL or negative value gives the null time, kept in the table
                // as DBNull.
                PostingTimeColumn = AddColumn("U_BXPPostingTime", typeof(BxTime));
                // Read through AsBool, so "Y", "y", "1" or "true" give true and "N" or any other
                // text false. ToDBValue writes "Y" or "N" back.
                IsUndoneColumn = AddColumn("U_BXPIsUndone", typeof(bool));
                // Kept as a plain int column: FromDBValue returns an int as it is and converts
                // other numeric types with Convert.ChangeType, and ToDBValue writes the int back
                // unchanged.
                InventoryProcessStateColumn = AddColumn("U_BXPInventoryProcessState", typeof(int));
                InventoryProcessErrorColumn = AddColumn("U_BXPInventoryProcessError", typeof(string));
                // An int like the others, so a value of NULL_Int is written to the database as
                // NULL.
                InventoryProcessRetryNumberColumn = AddColumn("U_BXPInventoryProcessRetryNumber", typeof(int));
                InventoryProcessDateColumn = AddColumn("U_BXPInventoryProcessDate", typeof(DateTime));
                // Converted in the same way as PostingTime: HHMM integer in the database, BxTime
                // in the table.
                InventoryProcessTimeColumn = AddColumn("U_BXPInventoryProcessTime", typeof(BxTime));
                // These Trans columns have no U_BXP prefix. LoadRows fills a column only from a
                // record field of the same name (case ignored) and skips the columns it treats as
                // transient, so whether these get values on loading depends on the query's fields
                // and on that check.
                EmployeeNameTransColumn = AddColumn("EmployeeNameTrans", typeof(string));
                OperationNameTransColumn = AddColumn("OperationNameTrans", typeof(string));
                WorkCenterNameTransColumn = AddColumn("WorkCenterNameTrans", typeof(string));
                MainProductCodeTransColumn = AddColumn("MainProductCodeTrans", typeof(string));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
                // Set last, once the Code column exists in this table, since a primary key may
                // only name columns of its own table.
                PrimaryKey = new[] { CodeColumn };
            }
            /// <summary>
            /// Set once in the constructor and private to set, so the row accessors, which look
            /// their columns up here, keep pointing at this table's own columns.
            /// </summary>
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ProductionOrderDocEntryColumn { get; private set; }
            public DataColumn ProductionOrderOperationIDColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn WorkCenterColumn { get; private set; }
            public DataColumn EmployeeIDColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn PostingDateColumn { get; private set; }
            public DataColumn PostingTimeColumn { get; private set; }
            public DataColumn IsUndoneColumn { get; private set; }
            public DataColumn InventoryProcessStateColumn { get; private set; }
            public DataColumn InventoryProcessErrorColumn { get; private set; }
            public DataColumn InventoryProcessRetryNumberColumn { get; private set; }
            public DataColumn InventoryProcessDateColumn { get; private set; }
            public DataColumn InventoryProcessTimeColumn { get; private set; }
            public DataColumn EmployeeNameTransColumn { get; private set; }
            public DataColumn OperationNameTransColumn { get; private set; }
            public DataColumn WorkCenterNameTransColumn { get; private set; }
            public DataColumn MainProductCodeTransColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
            /// <summary>
            /// The row's constructor is internal and takes a DataRowBuilder, which only the table's
            /// row creation supplies, so callers get new rows through this method rather than with
            /// new.
            /// </summary>
            public PDCBookingRow NewPDCBookingRow() { return NewTypedRow(); }
            public void AddPDCBookingRow(PDCBookingRow row) { AddTypedRow(row); }
        }

        public partial class PDCBookingRow : BxTypedDataRow
        {
            /// <summary>
            /// Only ADO.NET's row creation for this table calls this, passing the builder that ties
            /// the row to the table.
            /// </summary>
            internal PDCBookingRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table to its typed class so each accessor can use that table's
            /// column properties; a detached row still has its Table, so the accessors work before
            /// the row is added.
            /// </summary>
            private PDCBookingDataTable T { get { return (PDCBookingDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public int ProductionOrderDocEntry { get { return Get<int>(T.ProductionOrderDocEntryColumn); } set { Set(T.ProductionOrderDocEntryColumn, value); } }
            public string ProductionOrderOperationID { get { return Get<string>(T.ProductionOrderOperationIDColumn); } set { Set(T.ProductionOrderOperationIDColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public string WorkCenter { get { return Get<string>(T.WorkCenterColumn); } set { Set(T.WorkCenterColumn, value); } }
            public int EmployeeID { get { return Get<int>(T.EmployeeIDColumn); } set { Set(T.EmployeeIDColumn, value); } }
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public DateTime PostingDate { get { return Get<DateTime>(T.PostingDateColumn); } set { Set(T.PostingDateColumn, value); } }
            public BxTime PostingTime { get { return Get<BxTime>(T.PostingTimeColumn); } set { Set(T.PostingTimeColumn, value); } }
            public bool IsUndone { get { return Get<bool>(T.IsUndoneColumn); } set { Set(T.IsUndoneColumn, value); } }
            /// <summary>
            /// The column holds the number; the getter casts it to VVPDCProcessStateEnum and the
            /// setter casts back to int, so any int passes through unchanged, including one with no
            /// enum name.
            /// </summary>
            public VVPDCProcessStateEnum InventoryProcessState { get { return (VVPDCProcessStateEnum)Get<int>(T.InventoryProcessStateColumn); } set { Set(T.InventoryProcessStateColumn, (int)value); } }
            public string InventoryProcessError { get { return Get<string>(T.InventoryProcessErrorColumn); } set { Set(T.InventoryProcessErrorColumn, value); } }
            public int InventoryProcessRetryNumber { get { return Get<int>(T.InventoryProcessRetryNumberColumn); } set { Set(T.InventoryProcessRetryNumberColumn, value); } }
            public DateTime InventoryProcessDate { get { return Get<DateTime>(T.InventoryProcessDateColumn); } set { Set(T.InventoryProcessDateColumn, value); } }
            public BxTime InventoryProcessTime { get { return Get<BxTime>(T.InventoryProcessTimeColumn); } set { Set(T.InventoryProcessTimeColumn, value); } }
            public string EmployeeNameTrans { get { return Get<string>(T.EmployeeNameTransColumn); } set { Set(T.EmployeeNameTransColumn, value); } }
            public string OperationNameTrans { get { return Get<string>(T.OperationNameTransColumn); } set { Set(T.OperationNameTransColumn, value); } }
            public string WorkCenterNameTrans { get { return Get<string>(T.WorkCenterNameTransColumn); } set { Set(T.WorkCenterNameTransColumn, value); } }
            public string MainProductCodeTrans { get { return Get<string>(T.MainProductCodeTransColumn); } set { Set(T.MainProductCodeTransColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region PDCProductQuantities
        /// <summary>
        /// Reached through the data set's Table&lt;T&gt; accessor, like the booking table.
        /// </summary>
        public PDCProductQuantitiesDataTable PDCProductQuantities { get { return Table<PDCProductQuantitiesDataTable>(); } }
        public PDCProductQuantitiesDataTable NewPDCProductQuantitiesDataTable() { return new PDCProductQuantitiesDataTable(); }

        public partial class PDCProductQuantitiesDataTable : BxTypedDataTable<PDCProductQuantitiesRow>
        {
            /// <summary>
            /// No PrimaryKey is set, so LoadRows' LoadDataRow cannot match an existing row and adds
            /// each record as a new row; loading the same records twice gives each row twice.
            /// KeyColumns returns the Code column for this table.
            /// </summary>
            public PDCProductQuantitiesDataTable() : base("PDCProductQuantities", "@BXPPDCPRODUCTQUANTITIES")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // Decimal columns: FromDBValue uses Convert.ChangeType with the invariant culture,
                // so a double or numeric text from the database becomes a decimal here.
                QuantityColumn = AddColumn("U_BXPQuantity", typeof(decimal));
                RejectedQuantityColumn = AddColumn("U_BXPRejectedQuantity", typeof(decimal));
                // The same U_BXPBookingCode column appears in the material, serial/batch and bin
                // tables below.
                BookingCodeColumn = AddColumn("U_BXPBookingCode", typeof(string));
                ProductCodeColumn = AddColumn("U_BXPProductCode", typeof(string));
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                ProductNameTransColumn = AddColumn("ProductNameTrans", typeof(string));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn QuantityColumn { get; private set; }
            public DataColumn RejectedQuantityColumn { get; private set; }
            public DataColumn BookingCodeColumn { get; private set; }
            public DataColumn ProductCodeColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn ProductNameTransColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
        }

        public partial class PDCProductQuantitiesRow : BxTypedDataRow
        {
            internal PDCProductQuantitiesRow(DataRowBuilder builder) : base(builder) { }
            private PDCProductQuantitiesDataTable T { get { return (PDCProductQuantitiesDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            /// <summary>
            /// The accessors follow a different order from the columns above; each one goes by its
            /// DataColumn, not by position, and LoadRows places values by column ordinal, so
            /// reordering either list does not change what is read or written.
            /// </summary>
            public string BookingCode { get { return Get<string>(T.BookingCodeColumn); } set { Set(T.BookingCodeColumn, value); } }
            public decimal Quantity { get { return Get<decimal>(T.QuantityColumn); } set { Set(T.QuantityColumn, value); } }
            public decimal RejectedQuantity { get { return Get<decimal>(T.RejectedQuantityColumn); } set { Set(T.RejectedQuantityColumn, value); } }
            public string ProductCode { get { return Get<string>(T.ProductCodeColumn); } set { Set(T.ProductCodeColumn, value); } }
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public string ProductNameTrans { get { return Get<string>(T.ProductNameTransColumn); } set { Set(T.ProductNameTransColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region PDCMaterialQuantities
        /// <summary>
        /// This table has no property on the data set, only this factory, which returns a new table
        /// that nothing here adds to the data set.
        /// </summary>
        public PDCMaterialQuantitiesDataTable NewPDCMaterialQuantitiesDataTable() { return new PDCMaterialQuantitiesDataTable(); }

        public partial class PDCMaterialQuantitiesDataTable : BxTypedDataTable<PDCMaterialQuantitiesRow>
        {
            /// <summary>
            /// No PrimaryKey, so as with PDCProductQuantities each loaded record is added as a new
            /// row and KeyColumns falls back to Code.
            /// </summary>
            public PDCMaterialQuantitiesDataTable() : base("PDCMaterialQuantities", "@BXPPDCMATERIALQUANTITIES")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                BookingCodeColumn = AddColumn("U_BXPBookingCode", typeof(string));
                QuantityColumn = AddColumn("U_BXPQuantity", typeof(decimal));
                // The material line ID is held as text, not as a number.
                ProductionOrderMaterialLineIDColumn = AddColumn("U_BXPProductionOrderMaterialLineID", typeof(string));
                MaterialCodeColumn = AddColumn("U_BXPMaterialCode", typeof(string));
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                // An int without the U_BXP prefix, so it is subject to the same loading rule as
                // the Trans columns.
                VisOrderTransColumn = AddColumn("VisOrderTrans", typeof(int));
                MaterialNameTransColumn = AddColumn("MaterialNameTrans", typeof(string));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn BookingCodeColumn { get; private set; }
            public DataColumn QuantityColumn { get; private set; }
            public DataColumn ProductionOrderMaterialLineIDColumn { get; private set; }
            public DataColumn MaterialCodeColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn VisOrderTransColumn { get; private set; }
            public DataColumn MaterialNameTransColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
            /// <summary>
            /// The row comes from the table, as the internal row constructor requires.
            /// </summary>
            public PDCMaterialQuantitiesRow NewPDCMaterialQuantitiesRow() { return NewTypedRow(); }
            public void AddPDCMaterialQuantitiesRow(PDCMaterialQuantitiesRow row) { AddTypedRow(row); }
        }

        public partial class PDCMaterialQuantitiesRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created only by this table, which supplies the builder.
            /// </summary>
            internal PDCMaterialQuantitiesRow(DataRowBuilder builder) : base(builder) { }
            private PDCMaterialQuantitiesDataTable T { get { return (PDCMaterialQuantitiesDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string BookingCode { get { return Get<string>(T.BookingCodeColumn); } set { Set(T.BookingCodeColumn, value); } }
            public decimal Quantity { get { return Get<decimal>(T.QuantityColumn); } set { Set(T.QuantityColumn, value); } }
            public string ProductionOrderMaterialLineID { get { return Get<string>(T.ProductionOrderMaterialLineIDColumn); } set { Set(T.ProductionOrderMaterialLineIDColumn, value); } }
            public string MaterialCode { get { return Get<string>(T.MaterialCodeColumn); } set { Set(T.MaterialCodeColumn, value); } }
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public int VisOrderTrans { get { return Get<int>(T.VisOrderTransColumn); } set { Set(T.VisOrderTransColumn, value); } }
            public string MaterialNameTrans { get { return Get<string>(T.MaterialNameTransColumn); } set { Set(T.MaterialNameTransColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region PDCSerialBatch
        /// <summary>
        /// Only a factory; the data set has no property for this table, and the new table is not
        /// added to it here.
        /// </summary>
        public PDCSerialBatchDataTable NewPDCSerialBatchDataTable() { return new PDCSerialBatchDataTable(); }

        public partial class PDCSerialBatchDataTable : BxTypedDataTable<PDCSerialBatchRow>
        {
            /// <summary>
            /// No PrimaryKey is set; KeyColumns falls back to the Code column.
            /// </summary>
            public PDCSerialBatchDataTable() : base("PDCSerialBatch", "@BXPPDCSERIALBATCH")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                BookingCodeColumn = AddColumn("U_BXPBookingCode", typeof(string));
                SerialBatchNoColumn = AddColumn("U_BXPSerialBatchNo", typeof(string));
                // Read through AsBool and written as "Y" or "N", like the booking's IsUndone.
                IsSerialNumberColumn = AddColumn("U_BXPIsSerialNumber", typeof(bool));
                // A decimal, converted from the database value with Convert.ChangeType.
                QuantityColumn = AddColumn("U_BXPQuantity", typeof(decimal));
                ItemCodeColumn = AddColumn("U_BXPItemCode", typeof(string));
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                ItemNameTransColumn = AddColumn("ItemNameTrans", typeof(string));
                UoMTransColumn = AddColumn("UoMTrans", typeof(string));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn BookingCodeColumn { get; private set; }
            public DataColumn SerialBatchNoColumn { get; private set; }
            public DataColumn IsSerialNumberColumn { get; private set; }
            public DataColumn QuantityColumn { get; private set; }
            public DataColumn ItemCodeColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn ItemNameTransColumn { get; private set; }
            public DataColumn UoMTransColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
        }

        public partial class PDCSerialBatchRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created only by this table, which supplies the builder.
            /// </summary>
            internal PDCSerialBatchRow(DataRowBuilder builder) : base(builder) { }
            private PDCSerialBatchDataTable T { get { return (PDCSerialBatchDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string BookingCode { get { return Get<string>(T.BookingCodeColumn); } set { Set(T.BookingCodeColumn, value); } }
            public string SerialBatchNo { get { return Get<string>(T.SerialBatchNoColumn); } set { Set(T.SerialBatchNoColumn, value); } }
            public bool IsSerialNumber { get { return Get<bool>(T.IsSerialNumberColumn); } set { Set(T.IsSerialNumberColumn, value); } }
            public decimal Quantity { get { return Get<decimal>(T.QuantityColumn); } set { Set(T.QuantityColumn, value); } }
            public string ItemCode { get { return Get<string>(T.ItemCodeColumn); } set { Set(T.ItemCodeColumn, value); } }
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public string ItemNameTrans { get { return Get<string>(T.ItemNameTransColumn); } set { Set(T.ItemNameTransColumn, value); } }
            public string UoMTrans { get { return Get<string>(T.UoMTransColumn); } set { Set(T.UoMTransColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region PDCBinLocation
        /// <summary>
        /// Only a factory; the new table is not added to the data set here.
        /// </summary>
        public PDCBinLocationDataTable NewPDCBinLocationDataTable() { return new PDCBinLocationDataTable(); }

        public partial class PDCBinLocationDataTable : BxTypedDataTable<PDCBinLocationRow>
        {
            /// <summary>
            /// No PrimaryKey is set; records loaded twice give duplicate rows, and KeyColumns uses
            /// the Code column.
            /// </summary>
            public PDCBinLocationDataTable() : base("PDCBinLocation", "@BXPPDCBINLOCATION")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                BookingCodeColumn = AddColumn("U_BXPBookingCode", typeof(string));
                QuantityColumn = AddColumn("U_BXPQuantity", typeof(decimal));
                ItemCodeColumn = AddColumn("U_BXPItemCode", typeof(string));
                // An int; NULL_Int is written to the database as NULL.
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                ItemNameTransColumn = AddColumn("ItemNameTrans", typeof(string));
                UoMTransColumn = AddColumn("UoMTrans", typeof(string));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn BookingCodeColumn { get; private set; }
            public DataColumn QuantityColumn { get; private set; }
            public DataColumn ItemCodeColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn ItemNameTransColumn { get; private set; }
            public DataColumn UoMTransColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
        }

        public partial class PDCBinLocationRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created only by this table, which supplies the builder.
            /// </summary>
            internal PDCBinLocationRow(DataRowBuilder builder) : base(builder) { }
            private PDCBinLocationDataTable T { get { return (PDCBinLocationDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string BookingCode { get { return Get<string>(T.BookingCodeColumn); } set { Set(T.BookingCodeColumn, value); } }
            public decimal Quantity { get { return Get<decimal>(T.QuantityColumn); } set { Set(T.QuantityColumn, value); } }
            public string ItemCode { get { return Get<string>(T.ItemCodeColumn); } set { Set(T.ItemCodeColumn, value); } }
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public string ItemNameTrans { get { return Get<string>(T.ItemNameTransColumn); } set { Set(T.ItemNameTransColumn, value); } }
            public string UoMTrans { get { return Get<string>(T.UoMTransColumn); } set { Set(T.UoMTransColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region PDCOperationParameters
        /// <summary>
        /// Only a factory; the new table is not added to the data set here.
        /// </summary>
        public PDCOperationParametersDataTable NewPDCOperationParametersDataTable() { return new PDCOperationParametersDataTable(); }

        public partial class PDCOperationParametersDataTable : BxTypedDataTable<PDCOperationParametersRow>
        {
            /// <summary>
            /// Only the Code column is defined, so LoadRows places no other field of the loaded
            /// records and leaves them out of the table.
            /// </summary>
            public PDCOperationParametersDataTable() : base("PDCOperationParameters", "@BXPPDCOPERATIONPARAMETERS")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // Code is the key, so it must be unique and non-null, and loading a record with an
                // existing Code updates that row.
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
        }

        public partial class PDCOperationParametersRow : BxTypedDataRow
        {
            /// <summary>
            /// The row has no accessors; its Code is read through the table's CodeColumn.
            /// </summary>
            internal PDCOperationParametersRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region PDCTerminalConfiguration
        /// <summary>
        /// Reached through the data set's Table&lt;T&gt; accessor.
        /// </summary>
        public PDCTerminalConfigurationDataTable PDCTerminalConfiguration { get { return Table<PDCTerminalConfigurationDataTable>(); } }

        public partial class PDCTerminalConfigurationDataTable : BxTypedDataTable<PDCTerminalConfigurationRow>
        {
            public PDCTerminalConfigurationDataTable() : base("PDCTerminalConfiguration", "@BXPPDCTERMINALCONFIGURATION")
            {
                // The Code column is added without keeping a reference, so it has no property and
                // there is no PrimaryKey; KeyColumns finds it by the name "Code", and other code
                // has to look it up as Columns["Code"].
                AddColumn("Code", typeof(string));
                // A text column; LoadRows fills it from a field named U_BXPTerminalID.
                TerminalIDColumn = AddColumn("U_BXPTerminalID", typeof(string));
            }
            public DataColumn TerminalIDColumn { get; private set; }
        }

        public partial class PDCTerminalConfigurationRow : BxTypedDataRow
        {
            /// <summary>
            /// The row has no accessors; its values are reached through the table's columns.
            /// </summary>
            internal PDCTerminalConfigurationRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region PDCExtendedConfiguration
        /// <summary>
        /// Reached through the data set's Table&lt;T&gt; accessor.
        /// </summary>
        public PDCExtendedConfigurationDataTable PDCExtendedConfiguration { get { return Table<PDCExtendedConfigurationDataTable>(); } }

        public partial class PDCExtendedConfigurationDataTable : BxTypedDataTable<PDCExtendedConfigurationRow>
        {
            public PDCExtendedConfigurationDataTable() : base("PDCExtendedConfiguration", "@BXPPDCEXTENDEDCONFIGURATION")
            {
                // As in the terminal table, Code is added without a property and without a
                // PrimaryKey, so KeyColumns finds it by name.
                AddColumn("Code", typeof(string));
                EmployeeIDColumn = AddColumn("U_BXPEmployeeID", typeof(int));
                WorkCenterColumn = AddColumn("U_BXPWorkCenter", typeof(string));
                // Read through AsBool and written as "Y" or "N".
                IsDefaultColumn = AddColumn("U_BXPIsDefault", typeof(bool));
                // An int; NULL_Int is written to the database as NULL.
                BinLocationColumn = AddColumn("U_BXPBinLocation", typeof(int));
                BinLocationNameTransColumn = AddColumn("BinLocationNameTrans", typeof(string));
            }
            public DataColumn EmployeeIDColumn { get; private set; }
            public DataColumn WorkCenterColumn { get; private set; }
            public DataColumn IsDefaultColumn { get; private set; }
            public DataColumn BinLocationColumn { get; private set; }
            public DataColumn BinLocationNameTransColumn { get; private set; }
        }

        public partial class PDCExtendedConfigurationRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created only by this table, which supplies the builder.
            /// </summary>
            internal PDCExtendedConfigurationRow(DataRowBuilder builder) : base(builder) { }
            private PDCExtendedConfigurationDataTable T { get { return (PDCExtendedConfigurationDataTable)Table; } }
            /// <summary>
            /// Only the bin location has accessors on the row; the employee, work center and
            /// default flag are read through the table's column properties.
            /// </summary>
            public int BinLocation { get { return Get<int>(T.BinLocationColumn); } set { Set(T.BinLocationColumn, value); } }
            public string BinLocationNameTrans { get { return Get<string>(T.BinLocationNameTransColumn); } set { Set(T.BinLocationNameTransColumn, value); } }
        }
        #endregion

        #region ReasonCodes
        /// <summary>
        /// Only a factory; the new table is not added to the data set here.
        /// </summary>
        public ReasonCodesDataTable NewReasonCodesDataTable() { return new ReasonCodesDataTable(); }

        public partial class ReasonCodesDataTable : BxTypedDataTable<ReasonCodesRow>
        {
            public ReasonCodesDataTable() : base("ReasonCodes", "@BXPREASONCODES")
            {
                // Code is the PrimaryKey and so unique and non-null; Name has no such rule.
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
        }

        public partial class ReasonCodesRow : BxTypedDataRow
        {
            /// <summary>
            /// Rows are created only by this table, which supplies the builder.
            /// </summary>
            internal ReasonCodesRow(DataRowBuilder builder) : base(builder) { }
            private ReasonCodesDataTable T { get { return (ReasonCodesDataTable)Table; } }
            /// <summary>
            /// Only Name has an accessor; the Code is read through the table's CodeColumn.
            /// </summary>
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
        }
        #endregion
    }
}
