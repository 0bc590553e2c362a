/*
 * Declares typed tables whose constructors register columns and keep each DataColumn as a
 * property, and row classes whose properties read and write those columns through the base Get and
 * Set via the private T cast. SAP-backed tables pass an SAP table name such as JDT1 to the base
 * constructor and are reached through Table<T>() properties; settings and request tables pass null
 * and mostly come from New…DataTable factories. Serial/batch and bin-location request rows point
 * back to a line request by storing its Code in a …ReqCodeTrans column. Enum-valued properties
 * keep a string in the column and convert on each access.
 */
using System;
using System.Data;

namespace BxPPSDataSets
{
    /// <summary>
    /// SAP's journal entry lines and inventory documents (goods receipt, goods issue, stock transfer), the in-memory
    /// request tables that the DAL turns into DI documents, and the company's inventory planning settings.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region JournalEntryLines
        /// <summary>
        /// Fetched through the data set's Table&lt;T&gt;() on each access, like the other
        /// SAP-backed tables here; the request tables further down are instead created by callers
        /// through New…DataTable methods.
        /// </summary>
        public JournalEntryLinesDataTable JournalEntryLines { get { return Table<JournalEntryLinesDataTable>(); } }

        public partial class JournalEntryLinesDataTable : BxTypedDataTable<JournalEntryLinesRow>
        {
            /// <summary>
            /// Column names are JDT1 field names, renamed on the way out: CreatedBy becomes
            /// OriginSBOColumn, SourceID becomes SourceKeySBOColumn, ContraAct becomes
            /// OffsetAccountSBO and LineMemo becomes RowDetailsSBO, so search for both spellings
            /// when tracing a field.
            /// </summary>
            public JournalEntryLinesDataTable() : base("JournalEntryLines", "JDT1")
            {
                // CreatedBy, TransType and SourceID are int columns with no typed accessor in the
                // row class below; read them with the row indexer and these column properties.
                OriginSBOColumn = AddColumn("CreatedBy", typeof(int));
                TransTypeSBOColumn = AddColumn("TransType", typeof(int));
                SourceKeySBOColumn = AddColumn("SourceID", typeof(int));
                AccountCodeSBOColumn = AddColumn("Account", typeof(string));
                // Debit and Credit are separate decimal columns, one per side of the posting;
                // decimal holds amounts such as 0.10 exactly, where float or double would round.
                DebitAmountSBOColumn = AddColumn("Debit", typeof(decimal));
                CreditAmountSBOColumn = AddColumn("Credit", typeof(decimal));
                OffsetAccountSBOColumn = AddColumn("ContraAct", typeof(string));
                RowDetailsSBOColumn = AddColumn("LineMemo", typeof(string));
                Reference1SBOColumn = AddColumn("Ref1", typeof(string));
                Reference2SBOColumn = AddColumn("Ref2", typeof(string));
            }
            /// <summary>
            /// Column properties have private setters and are assigned in the constructor, so
            /// callers can use them as stable handles for row indexers and filters.
            /// </summary>
            public DataColumn OriginSBOColumn { get; private set; }
            public DataColumn TransTypeSBOColumn { get; private set; }
            public DataColumn SourceKeySBOColumn { get; private set; }
            public DataColumn AccountCodeSBOColumn { get; private set; }
            public DataColumn DebitAmountSBOColumn { get; private set; }
            public DataColumn CreditAmountSBOColumn { get; private set; }
            public DataColumn OffsetAccountSBOColumn { get; private set; }
            public DataColumn RowDetailsSBOColumn { get; private set; }
            public DataColumn Reference1SBOColumn { get; private set; }
            public DataColumn Reference2SBOColumn { get; private set; }
            /// <summary>
            /// Typed pair over the base NewTypedRow and AddTypedRow: create a row here, set its
            /// properties, then add it, the usual ADO.NET order for building a row before it joins
            /// the table.
            /// </summary>
            public JournalEntryLinesRow NewJournalEntryLinesRow() { return NewTypedRow(); }
            public void AddJournalEntryLinesRow(JournalEntryLinesRow row) { AddTypedRow(row); }
        }

        public partial class JournalEntryLinesRow : BxTypedDataRow
        {
            /// <summary>
            /// Internal constructor taking ADO.NET's DataRowBuilder, so code outside this assembly
            /// cannot build rows directly and has to get them from the table.
            /// </summary>
            internal JournalEntryLinesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the owning table to its typed form so the accessors can reach the column
            /// objects; a row whose Table is of another type would throw InvalidCastException on
            /// the first accessor call.
            /// </summary>
            private JournalEntryLinesDataTable T { get { return (JournalEntryLinesDataTable)Table; } }
            /// <summary>
            /// Accessors go through column objects, not names, so within this file each SAP field
            /// name appears once, in the AddColumn call of the table constructor.
            /// </summary>
            public string AccountCodeSBO { get { return Get<string>(T.AccountCodeSBOColumn); } set { Set(T.AccountCodeSBOColumn, value); } }
            public decimal DebitAmountSBO { get { return Get<decimal>(T.DebitAmountSBOColumn); } set { Set(T.DebitAmountSBOColumn, value); } }
            public decimal CreditAmountSBO { get { return Get<decimal>(T.CreditAmountSBOColumn); } set { Set(T.CreditAmountSBOColumn, value); } }
            public string OffsetAccountSBO { get { return Get<string>(T.OffsetAccountSBOColumn); } set { Set(T.OffsetAccountSBOColumn, value); } }
            public string RowDetailsSBO { get { return Get<string>(T.RowDetailsSBOColumn); } set { Set(T.RowDetailsSBOColumn, value); } }
            public string Reference1SBO { get { return Get<string>(T.Reference1SBOColumn); } set { Set(T.Reference1SBOColumn, value); } }
            public string Reference2SBO { get { return Get<string>(T.Reference2SBOColumn); } set { Set(T.Reference2SBOColumn, value); } }
        }
        #endregion

        #region GoodsReceipt
        public GoodsReceiptDataTable GoodsReceipt { get { return Table<GoodsReceiptDataTable>(); } }

        public partial class GoodsReceiptDataTable : BxTypedDataTable<GoodsReceiptRow>
        {
            /// <summary>
            /// OIGN is SAP's goods receipt header table; the U_ prefix on both columns is SAP's
            /// naming for user-defined fields, so these are add-on fields rather than standard OIGN
            /// ones.
            /// </summary>
            public GoodsReceiptDataTable() : base("GoodsReceipt", "OIGN")
            {
                OutsourcingPuODocNumberColumn = AddColumn("U_BXPOutsourcingPuODocNumber", typeof(int));
                // The same U_BXPPDCTransactionType field is declared as int on OIGE below, so
                // goods receipts and goods issues carry it in the same form.
                PDCTransactionTypeColumn = AddColumn("U_BXPPDCTransactionType", typeof(int));
            }
            public DataColumn OutsourcingPuODocNumberColumn { get; private set; }
            public DataColumn PDCTransactionTypeColumn { get; private set; }
        }

        public partial class GoodsReceiptRow : BxTypedDataRow
        {
            /// <summary>
            /// Its two fields can be read through the table's column properties with DataRow's
            /// indexer, e.g. row[GoodsReceipt.PDCTransactionTypeColumn].
            /// </summary>
            internal GoodsReceiptRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region GoodsIssue
        public GoodsIssueDataTable GoodsIssue { get { return Table<GoodsIssueDataTable>(); } }

        public partial class GoodsIssueDataTable : BxTypedDataTable<GoodsIssueRow>
        {
            /// <summary>
            /// OIGE is SAP's goods issue header; the five header fields here are declared in the
            /// same order and under the same property names as on InventoryTransfer (OWTR) below,
            /// so code for one header can be mirrored for the other.
            /// </summary>
            public GoodsIssueDataTable() : base("GoodsIssue", "OIGE")
            {
                // DocEntry is the internal key that the IGE1 lines share, while DocNum is the
                // separate document number shown to users; joining lines on DocNum would mismatch
                // them.
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocumentNumberSBOColumn = AddColumn("DocNum", typeof(int));
                DocDateSBOColumn = AddColumn("DocDate", typeof(DateTime));
                SalesEmployeeSBOColumn = AddColumn("SlpCode", typeof(int));
                JournalRemarksSBOColumn = AddColumn("JrnlMemo", typeof(string));
                // Read through PDCTransactionTypeColumn with the row indexer, as GoodsIssueRow
                // declares typed accessors for the first five columns.
                PDCTransactionTypeColumn = AddColumn("U_BXPPDCTransactionType", typeof(int));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn DocumentNumberSBOColumn { get; private set; }
            public DataColumn DocDateSBOColumn { get; private set; }
            public DataColumn SalesEmployeeSBOColumn { get; private set; }
            public DataColumn JournalRemarksSBOColumn { get; private set; }
            public DataColumn PDCTransactionTypeColumn { get; private set; }
        }

        public partial class GoodsIssueRow : BxTypedDataRow
        {
            internal GoodsIssueRow(DataRowBuilder builder) : base(builder) { }
            private GoodsIssueDataTable T { get { return (GoodsIssueDataTable)Table; } }
            /// <summary>
            /// DocEntrySBO is the value to match against GoodsIssueRowsDataTable.DocEntrySBOColumn
            /// when gathering the lines of one goods issue.
            /// </summary>
            public int DocEntrySBO { get { return Get<int>(T.DocEntrySBOColumn); } set { Set(T.DocEntrySBOColumn, value); } }
            public int DocumentNumberSBO { get { return Get<int>(T.DocumentNumberSBOColumn); } set { Set(T.DocumentNumberSBOColumn, value); } }
            /// <summary>
            /// DocDateSBO is read through Get&lt;DateTime&gt;; how an empty column comes back is
            /// left to the base Get.
            /// </summary>
            public DateTime DocDateSBO { get { return Get<DateTime>(T.DocDateSBOColumn); } set { Set(T.DocDateSBOColumn, value); } }
            public int SalesEmployeeSBO { get { return Get<int>(T.SalesEmployeeSBOColumn); } set { Set(T.SalesEmployeeSBOColumn, value); } }
            public string JournalRemarksSBO { get { return Get<string>(T.JournalRemarksSBOColumn); } set { Set(T.JournalRemarksSBOColumn, value); } }
        }
        #endregion

        #region GoodsIssueRows
        /// <summary>
        /// Goods issue lines from IGE1; a line is identified by DocEntry together with LineNum,
        /// because LineNum alone repeats across documents.
        /// </summary>
        public GoodsIssueRowsDataTable GoodsIssueRows { get { return Table<GoodsIssueRowsDataTable>(); } }

        public partial class GoodsIssueRowsDataTable : BxTypedDataTable<GoodsIssueRowsRow>
        {
            public GoodsIssueRowsDataTable() : base("GoodsIssueRows", "IGE1")
            {
                // DocEntry here matches GoodsIssueDataTable.DocEntrySBOColumn of the header the
                // line belongs to.
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                LineNumberSBOColumn = AddColumn("LineNum", typeof(int));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                // SAP spells this field Dscription; the column keeps that spelling and the row
                // exposes it as ItemNameSBO.
                ItemNameSBOColumn = AddColumn("Dscription", typeof(string));
                // Quantity is decimal so fractional quantities such as 2.5 are held exactly.
                QuantitySBOColumn = AddColumn("Quantity", typeof(decimal));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn LineNumberSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn ItemNameSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
        }

        public partial class GoodsIssueRowsRow : BxTypedDataRow
        {
            /// <summary>
            /// Row accessors cover line number, item and quantity; the parent key is read through
            /// the table's DocEntrySBOColumn with the row indexer.
            /// </summary>
            internal GoodsIssueRowsRow(DataRowBuilder builder) : base(builder) { }
            private GoodsIssueRowsDataTable T { get { return (GoodsIssueRowsDataTable)Table; } }
            public int LineNumberSBO { get { return Get<int>(T.LineNumberSBOColumn); } set { Set(T.LineNumberSBOColumn, value); } }
            public string ItemCodeSBO { get { return Get<string>(T.ItemCodeSBOColumn); } set { Set(T.ItemCodeSBOColumn, value); } }
            public string ItemNameSBO { get { return Get<string>(T.ItemNameSBOColumn); } set { Set(T.ItemNameSBOColumn, value); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
        }
        #endregion

        #region InventoryTransfer
        public InventoryTransferDataTable InventoryTransfer { get { return Table<InventoryTransferDataTable>(); } }

        public partial class InventoryTransferDataTable : BxTypedDataTable<InventoryTransferRow>
        {
            /// <summary>
            /// OWTR is SAP's stock transfer header; besides the five header fields it carries
            /// U_BXPOutsourcingPuODocNumber as int, the same user-defined field declared on OIGN
            /// above.
            /// </summary>
            public InventoryTransferDataTable() : base("InventoryTransfer", "OWTR")
            {
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocumentNumberSBOColumn = AddColumn("DocNum", typeof(int));
                DocDateSBOColumn = AddColumn("DocDate", typeof(DateTime));
                SalesEmployeeSBOColumn = AddColumn("SlpCode", typeof(int));
                JournalRemarksSBOColumn = AddColumn("JrnlMemo", typeof(string));
                OutsourcingPuODocNumberColumn = AddColumn("U_BXPOutsourcingPuODocNumber", typeof(int));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn DocumentNumberSBOColumn { get; private set; }
            public DataColumn DocDateSBOColumn { get; private set; }
            public DataColumn SalesEmployeeSBOColumn { get; private set; }
            public DataColumn JournalRemarksSBOColumn { get; private set; }
            public DataColumn OutsourcingPuODocNumberColumn { get; private set; }
        }

        public partial class InventoryTransferRow : BxTypedDataRow
        {
            internal InventoryTransferRow(DataRowBuilder builder) : base(builder) { }
            private InventoryTransferDataTable T { get { return (InventoryTransferDataTable)Table; } }
            /// <summary>
            /// DocEntrySBO is the key shared with the WTR1 lines in InventoryTransferRows.
            /// </summary>
            public int DocEntrySBO { get { return Get<int>(T.DocEntrySBOColumn); } set { Set(T.DocEntrySBOColumn, value); } }
            public int DocumentNumberSBO { get { return Get<int>(T.DocumentNumberSBOColumn); } set { Set(T.DocumentNumberSBOColumn, value); } }
            public DateTime DocDateSBO { get { return Get<DateTime>(T.DocDateSBOColumn); } set { Set(T.DocDateSBOColumn, value); } }
            public int SalesEmployeeSBO { get { return Get<int>(T.SalesEmployeeSBOColumn); } set { Set(T.SalesEmployeeSBOColumn, value); } }
            public string JournalRemarksSBO { get { return Get<string>(T.JournalRemarksSBOColumn); } set { Set(T.JournalRemarksSBOColumn, value); } }
        }
        #endregion

        #region InventoryTransferRows
        public InventoryTransferRowsDataTable InventoryTransferRows { get { return Table<InventoryTransferRowsDataTable>(); } }

        public partial class InventoryTransferRowsDataTable : BxTypedDataTable<InventoryTransferRowsRow>
        {
            /// <summary>
            /// WTR1 lines use the same five columns as IGE1 above, in the same order and with the
            /// same property names, so goods issue line handling can be mirrored for transfer lines
            /// by swapping the table type.
            /// </summary>
            public InventoryTransferRowsDataTable() : base("InventoryTransferRows", "WTR1")
            {
                // DocEntry here matches the OWTR header's DocEntry.
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                LineNumberSBOColumn = AddColumn("LineNum", typeof(int));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                ItemNameSBOColumn = AddColumn("Dscription", typeof(string));
                QuantitySBOColumn = AddColumn("Quantity", typeof(decimal));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn LineNumberSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn ItemNameSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
        }

        public partial class InventoryTransferRowsRow : BxTypedDataRow
        {
            internal InventoryTransferRowsRow(DataRowBuilder builder) : base(builder) { }
            private InventoryTransferRowsDataTable T { get { return (InventoryTransferRowsDataTable)Table; } }
            /// <summary>
            /// LineNumberSBO pairs with the header's DocEntrySBO to identify one transfer line.
            /// </summary>
            public int LineNumberSBO { get { return Get<int>(T.LineNumberSBOColumn); } set { Set(T.LineNumberSBOColumn, value); } }
            public string ItemCodeSBO { get { return Get<string>(T.ItemCodeSBOColumn); } set { Set(T.ItemCodeSBOColumn, value); } }
            public string ItemNameSBO { get { return Get<string>(T.ItemNameSBOColumn); } set { Set(T.ItemNameSBOColumn, value); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
        }
        #endregion

        #region CompanyInventoryPlanningSettings (filled from OADM)
        /// <summary>
        /// Builds a new table on every call instead of going through Table&lt;T&gt;(), so each
        /// caller holds its own instance and must keep the reference to see rows it adds later.
        /// </summary>
        public CompanyInventoryPlanningSettingsDataTable NewCompanyInventoryPlanningSettingsDataTable() { return new CompanyInventoryPlanningSettingsDataTable(); }

        public partial class CompanyInventoryPlanningSettingsDataTable : BxTypedDataTable<CompanyInventoryPlanningSettingsRow>
        {
            /// <summary>
            /// Passes null where the SAP-backed tables above pass a table name such as OIGE.
            /// </summary>
            public CompanyInventoryPlanningSettingsDataTable() : base("CompanyInventoryPlanningSettings", null)
            {
                // ConsumeForecastTrans is a bool, the one yes/no setting among the four columns.
                ConsumeForecastTransColumn = AddColumn("ConsumeForecastTrans", typeof(bool));
                // ConsumeMethodTrans is stored as a string and turned into VVConsumeMethodEnum by
                // the row property, so the column holds the string form, not the enum.
                ConsumeMethodTransColumn = AddColumn("ConsumeMethodTrans", typeof(string));
                // Both day counts are int columns, so they hold whole days; backward and forward
                // are set independently.
                DaysBackwardTransColumn = AddColumn("DaysBackwardTrans", typeof(int));
                DaysForwardTransColumn = AddColumn("DaysForwardTrans", typeof(int));
            }
            public DataColumn ConsumeForecastTransColumn { get; private set; }
            public DataColumn ConsumeMethodTransColumn { get; private set; }
            public DataColumn DaysBackwardTransColumn { get; private set; }
            public DataColumn DaysForwardTransColumn { get; private set; }
            public CompanyInventoryPlanningSettingsRow NewCompanyInventoryPlanningSettingsRow() { return NewTypedRow(); }
        }

        public partial class CompanyInventoryPlanningSettingsRow : BxTypedDataRow
        {
            internal CompanyInventoryPlanningSettingsRow(DataRowBuilder builder) : base(builder) { }
            private CompanyInventoryPlanningSettingsDataTable T { get { return (CompanyInventoryPlanningSettingsDataTable)Table; } }
            public bool ConsumeForecastTrans { get { return Get<bool>(T.ConsumeForecastTransColumn); } set { Set(T.ConsumeForecastTransColumn, value); } }
            /// <summary>
            /// The getter runs the stored string through VVConsumeMethod.ToEnum and the setter
            /// writes VVConsumeMethod.ToString(value), so a value set and then read comes back
            /// unchanged only if those two conversions agree on every member.
            /// </summary>
            public VVConsumeMethodEnum ConsumeMethodTrans { get { return VVConsumeMethod.ToEnum(Get<string>(T.ConsumeMethodTransColumn)); } set { Set(T.ConsumeMethodTransColumn, VVConsumeMethod.ToString(value)); } }
            public int DaysBackwardTrans { get { return Get<int>(T.DaysBackwardTransColumn); } set { Set(T.DaysBackwardTransColumn, value); } }
            public int DaysForwardTrans { get { return Get<int>(T.DaysForwardTransColumn); } set { Set(T.DaysForwardTransColumn, value); } }
        }
        #endregion

        #region ReceiptFromProductionLineRequest (in memory)
        /// <summary>
        /// Each call builds a separate request table; rows added to one instance are not visible
        /// through another.
        /// </summary>
        public ReceiptFromProductionLineRequestDataTable NewReceiptFromProductionLineRequestDataTable() { return new ReceiptFromProductionLineRequestDataTable(); }

        public partial class ReceiptFromProductionLineRequestDataTable : BxTypedDataTable<ReceiptFromProductionLineRequestRow>
        {
            /// <summary>
            /// In-memory request table: null table name, a string Code identifying each line, and
            /// columns ending in Trans for the values the request carries.
            /// </summary>
            public ReceiptFromProductionLineRequestDataTable() : base("ReceiptFromProductionLineRequest", null)
            {
                // Serial/batch and bin-location request rows store this Code in
                // ReceiveFromProductionLineReqCodeTrans to attach to the line, so a duplicate Code
                // would let one such row match two lines.
                CodeColumn = AddColumn("Code", typeof(string));
                // The production order line is named by DocEntry plus line number, both int;
                // IsProductionOrderDocLineTransNull on the row tests the second for null.
                ProductionOrderDocEntryTransColumn = AddColumn("ProductionOrderDocEntryTrans", typeof(int));
                ProductionOrderDocLineTransColumn = AddColumn("ProductionOrderDocLineTrans", typeof(int));
                ProductCodeTransColumn = AddColumn("ProductCodeTrans", typeof(string));
                // IssueMethodTrans holds the string form; the row converts it to VVIssueMethodEnum
                // on each read.
                IssueMethodTransColumn = AddColumn("IssueMethodTrans", typeof(string));
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
                RejectedTransColumn = AddColumn("RejectedTrans", typeof(bool));
                // UnitPriceTrans is decimal like the quantities; account, warehouse and costing
                // code are strings, while the bin location two lines down is an int.
                UnitPriceTransColumn = AddColumn("UnitPriceTrans", typeof(decimal));
                AccountCodeTransColumn = AddColumn("AccountCodeTrans", typeof(string));
                WarehouseCodeTransColumn = AddColumn("WarehouseCodeTrans", typeof(string));
                CostingCodeTransColumn = AddColumn("CostingCodeTrans", typeof(string));
                BinLocationTransColumn = AddColumn("BinLocationTrans", typeof(int));
                // IsPmxTransactionTrans and the Pmx columns after it sit beside the plain
                // warehouse, bin and quantity columns; the table does not link their values to the
                // flag, they are independent columns.
                IsPmxTransactionTransColumn = AddColumn("IsPmxTransactionTrans", typeof(bool));
                PmxStorageLocationCodeTransColumn = AddColumn("PmxStorageLocationCodeTrans", typeof(string));
                PmxQualityStatusCodeTransColumn = AddColumn("PmxQualityStatusCodeTrans", typeof(string));
                // PmxQuantityTrans is a decimal of its own, separate from QuantityTrans, so the
                // two can hold different values.
                PmxQuantityTransColumn = AddColumn("PmxQuantityTrans", typeof(decimal));
                PmxBatchTransColumn = AddColumn("PmxBatchTrans", typeof(string));
                PmxBatch2TransColumn = AddColumn("PmxBatch2Trans", typeof(string));
                PmxBestBeforeDateTransColumn = AddColumn("PmxBestBeforeDateTrans", typeof(DateTime));
                PmxLUIDTransColumn = AddColumn("PmxLUIDTrans", typeof(int));
                // PmxSSCCTrans is a string, which keeps leading zeros in the code that an int
                // column would drop.
                PmxSSCCTransColumn = AddColumn("PmxSSCCTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ProductionOrderDocEntryTransColumn { get; private set; }
            public DataColumn ProductionOrderDocLineTransColumn { get; private set; }
            public DataColumn ProductCodeTransColumn { get; private set; }
            public DataColumn IssueMethodTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public DataColumn RejectedTransColumn { get; private set; }
            public DataColumn UnitPriceTransColumn { get; private set; }
            public DataColumn AccountCodeTransColumn { get; private set; }
            public DataColumn WarehouseCodeTransColumn { get; private set; }
            public DataColumn CostingCodeTransColumn { get; private set; }
            public DataColumn BinLocationTransColumn { get; private set; }
            public DataColumn IsPmxTransactionTransColumn { get; private set; }
            public DataColumn PmxStorageLocationCodeTransColumn { get; private set; }
            public DataColumn PmxQualityStatusCodeTransColumn { get; private set; }
            public DataColumn PmxQuantityTransColumn { get; private set; }
            public DataColumn PmxBatchTransColumn { get; private set; }
            public DataColumn PmxBatch2TransColumn { get; private set; }
            public DataColumn PmxBestBeforeDateTransColumn { get; private set; }
            public DataColumn PmxLUIDTransColumn { get; private set; }
            public DataColumn PmxSSCCTransColumn { get; private set; }
            /// <summary>
            /// Typed pair over the base NewTypedRow and AddTypedRow, used in the same create, fill,
            /// add order as the journal lines.
            /// </summary>
            public ReceiptFromProductionLineRequestRow NewReceiptFromProductionLineRequestRow() { return NewTypedRow(); }
            public void AddReceiptFromProductionLineRequestRow(ReceiptFromProductionLineRequestRow row) { AddTypedRow(row); }
        }

        public partial class ReceiptFromProductionLineRequestRow : BxTypedDataRow
        {
            internal ReceiptFromProductionLineRequestRow(DataRowBuilder builder) : base(builder) { }
            private ReceiptFromProductionLineRequestDataTable T { get { return (ReceiptFromProductionLineRequestDataTable)Table; } }
            /// <summary>
            /// Code is set by the caller through this setter before serial/batch or bin-location
            /// rows are linked to the line, since those rows carry it in their ReqCodeTrans column.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public int ProductionOrderDocEntryTrans { get { return Get<int>(T.ProductionOrderDocEntryTransColumn); } set { Set(T.ProductionOrderDocEntryTransColumn, value); } }
            public int ProductionOrderDocLineTrans { get { return Get<int>(T.ProductionOrderDocLineTransColumn); } set { Set(T.ProductionOrderDocLineTransColumn, value); } }
            /// <summary>
            /// Lets a caller test for a missing line number before reading
            /// ProductionOrderDocLineTrans, whose int result has no way to signal null.
            /// </summary>
            public bool IsProductionOrderDocLineTransNull() { return IsNull(T.ProductionOrderDocLineTransColumn); }
            public string ProductCodeTrans { get { return Get<string>(T.ProductCodeTransColumn); } set { Set(T.ProductCodeTransColumn, value); } }
            /// <summary>
            /// Same string-backed enum pattern as ConsumeMethodTrans, through VVIssueMethod.ToEnum
            /// and VVIssueMethod.ToString.
            /// </summary>
            public VVIssueMethodEnum IssueMethodTrans { get { return VVIssueMethod.ToEnum(Get<string>(T.IssueMethodTransColumn)); } set { Set(T.IssueMethodTransColumn, VVIssueMethod.ToString(value)); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
            public bool RejectedTrans { get { return Get<bool>(T.RejectedTransColumn); } set { Set(T.RejectedTransColumn, value); } }
            public decimal UnitPriceTrans { get { return Get<decimal>(T.UnitPriceTransColumn); } set { Set(T.UnitPriceTransColumn, value); } }
            public string AccountCodeTrans { get { return Get<string>(T.AccountCodeTransColumn); } set { Set(T.AccountCodeTransColumn, value); } }
            public string WarehouseCodeTrans { get { return Get<string>(T.WarehouseCodeTransColumn); } set { Set(T.WarehouseCodeTransColumn, value); } }
            public string CostingCodeTrans { get { return Get<string>(T.CostingCodeTransColumn); } set { Set(T.CostingCodeTransColumn, value); } }
            /// <summary>
            /// BinLocationTrans is an int id, while WarehouseCodeTrans is a string code; both are
            /// read as stored.
            /// </summary>
            public int BinLocationTrans { get { return Get<int>(T.BinLocationTransColumn); } set { Set(T.BinLocationTransColumn, value); } }
            public bool IsPmxTransactionTrans { get { return Get<bool>(T.IsPmxTransactionTransColumn); } set { Set(T.IsPmxTransactionTransColumn, value); } }
            public string PmxStorageLocationCodeTrans { get { return Get<string>(T.PmxStorageLocationCodeTransColumn); } set { Set(T.PmxStorageLocationCodeTransColumn, value); } }
            public string PmxQualityStatusCodeTrans { get { return Get<string>(T.PmxQualityStatusCodeTransColumn); } set { Set(T.PmxQualityStatusCodeTransColumn, value); } }
            public decimal PmxQuantityTrans { get { return Get<decimal>(T.PmxQuantityTransColumn); } set { Set(T.PmxQuantityTransColumn, value); } }
            public string PmxBatchTrans { get { return Get<string>(T.PmxBatchTransColumn); } set { Set(T.PmxBatchTransColumn, value); } }
            public string PmxBatch2Trans { get { return Get<string>(T.PmxBatch2TransColumn); } set { Set(T.PmxBatch2TransColumn, value); } }
            public DateTime PmxBestBeforeDateTrans { get { return Get<DateTime>(T.PmxBestBeforeDateTransColumn); } set { Set(T.PmxBestBeforeDateTransColumn, value); } }
            public int PmxLUIDTrans { get { return Get<int>(T.PmxLUIDTransColumn); } set { Set(T.PmxLUIDTransColumn, value); } }
            public string PmxSSCCTrans { get { return Get<string>(T.PmxSSCCTransColumn); } set { Set(T.PmxSSCCTransColumn, value); } }
        }
        #endregion

        #region GoodsIssueLineRequest (in memory)
        /// <summary>
        /// Builds a new goods issue line request table per call, as the other request factories do.
        /// </summary>
        public GoodsIssueLineRequestDataTable NewGoodsIssueLineRequestDataTable() { return new GoodsIssueLineRequestDataTable(); }

        public partial class GoodsIssueLineRequestDataTable : BxTypedDataTable<GoodsIssueLineRequestRow>
        {
            /// <summary>
            /// Goods issue line request: one row per line with item, decimal quantity and unit
            /// price, account and warehouse, keyed by Code.
            /// </summary>
            public GoodsIssueLineRequestDataTable() : base("GoodsIssueLineRequest", null)
            {
                // GoodsIssueLineReqCodeTrans in the serial/batch and bin-location request rows
                // holds this Code to attach to the line.
                CodeColumn = AddColumn("Code", typeof(string));
                ItemCodeTransColumn = AddColumn("ItemCodeTrans", typeof(string));
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
                UnitPriceTransColumn = AddColumn("UnitPriceTrans", typeof(decimal));
                AccountCodeTransColumn = AddColumn("AccountCodeTrans", typeof(string));
                // Named WarehouseTrans here but WarehouseCodeTrans in the production receipt
                // request, so code copying values between the two tables has to map the names by
                // hand.
                WarehouseTransColumn = AddColumn("WarehouseTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ItemCodeTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public DataColumn UnitPriceTransColumn { get; private set; }
            public DataColumn AccountCodeTransColumn { get; private set; }
            public DataColumn WarehouseTransColumn { get; private set; }
            public GoodsIssueLineRequestRow NewGoodsIssueLineRequestRow() { return NewTypedRow(); }
            /// <summary>
            /// Create a row with NewGoodsIssueLineRequestRow, set Code and the Trans values, then
            /// pass it here.
            /// </summary>
            public void AddGoodsIssueLineRequestRow(GoodsIssueLineRequestRow row) { AddTypedRow(row); }
        }

        public partial class GoodsIssueLineRequestRow : BxTypedDataRow
        {
            internal GoodsIssueLineRequestRow(DataRowBuilder builder) : base(builder) { }
            private GoodsIssueLineRequestDataTable T { get { return (GoodsIssueLineRequestDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ItemCodeTrans { get { return Get<string>(T.ItemCodeTransColumn); } set { Set(T.ItemCodeTransColumn, value); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
            public decimal UnitPriceTrans { get { return Get<decimal>(T.UnitPriceTransColumn); } set { Set(T.UnitPriceTransColumn, value); } }
            public string AccountCodeTrans { get { return Get<string>(T.AccountCodeTransColumn); } set { Set(T.AccountCodeTransColumn, value); } }
            public string WarehouseTrans { get { return Get<string>(T.WarehouseTransColumn); } set { Set(T.WarehouseTransColumn, value); } }
        }
        #endregion

        #region StockTransferLineRequest (in memory)
        /// <summary>
        /// Builds a new stock transfer line request table per call.
        /// </summary>
        public StockTransferLineRequestDataTable NewStockTransferLineRequestDataTable() { return new StockTransferLineRequestDataTable(); }

        public partial class StockTransferLineRequestDataTable : BxTypedDataTable<StockTransferLineRequestRow>
        {
            /// <summary>
            /// Stock transfer line request: item, quantity, destination warehouse in
            /// ToWarehouseTrans, a distribution rule string and the same Pmx columns as the
            /// production receipt request plus PmxQuantityUom2Trans.
            /// </summary>
            public StockTransferLineRequestDataTable() : base("StockTransferLineRequest", null)
            {
                // StockTransferLineReqCodeTrans in the serial/batch and bin-location requests
                // holds this Code.
                CodeColumn = AddColumn("Code", typeof(string));
                ItemCodeTransColumn = AddColumn("ItemCodeTrans", typeof(string));
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
                ToWarehouseTransColumn = AddColumn("ToWarehouseTrans", typeof(string));
                // DistributionRuleTrans is a string; this constructor declares no
                // CostingCodeTrans, unlike the production receipt request.
                DistributionRuleTransColumn = AddColumn("DistributionRuleTrans", typeof(string));
                IsPmxTransactionTransColumn = AddColumn("IsPmxTransactionTrans", typeof(bool));
                PmxStorageLocationCodeTransColumn = AddColumn("PmxStorageLocationCodeTrans", typeof(string));
                PmxQualityStatusCodeTransColumn = AddColumn("PmxQualityStatusCodeTrans", typeof(string));
                PmxQuantityTransColumn = AddColumn("PmxQuantityTrans", typeof(decimal));
                // PmxQuantityUom2Trans is a second decimal quantity next to PmxQuantityTrans; the
                // production receipt request has no such column.
                PmxQuantityUom2TransColumn = AddColumn("PmxQuantityUom2Trans", typeof(decimal));
                PmxBatchTransColumn = AddColumn("PmxBatchTrans", typeof(string));
                PmxBatch2TransColumn = AddColumn("PmxBatch2Trans", typeof(string));
                PmxBestBeforeDateTransColumn = AddColumn("PmxBestBeforeDateTrans", typeof(DateTime));
                PmxLUIDTransColumn = AddColumn("PmxLUIDTrans", typeof(int));
                PmxSSCCTransColumn = AddColumn("PmxSSCCTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ItemCodeTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public DataColumn ToWarehouseTransColumn { get; private set; }
            public DataColumn DistributionRuleTransColumn { get; private set; }
            public DataColumn IsPmxTransactionTransColumn { get; private set; }
            public DataColumn PmxStorageLocationCodeTransColumn { get; private set; }
            public DataColumn PmxQualityStatusCodeTransColumn { get; private set; }
            public DataColumn PmxQuantityTransColumn { get; private set; }
            public DataColumn PmxQuantityUom2TransColumn { get; private set; }
            public DataColumn PmxBatchTransColumn { get; private set; }
            public DataColumn PmxBatch2TransColumn { get; private set; }
            public DataColumn PmxBestBeforeDateTransColumn { get; private set; }
            public DataColumn PmxLUIDTransColumn { get; private set; }
            public DataColumn PmxSSCCTransColumn { get; private set; }
            public StockTransferLineRequestRow NewStockTransferLineRequestRow() { return NewTypedRow(); }
            /// <summary>
            /// Typed pair over NewTypedRow and AddTypedRow; set Code before adding if serial/batch
            /// or bin rows will reference the line.
            /// </summary>
            public void AddStockTransferLineRequestRow(StockTransferLineRequestRow row) { AddTypedRow(row); }
        }

        public partial class StockTransferLineRequestRow : BxTypedDataRow
        {
            internal StockTransferLineRequestRow(DataRowBuilder builder) : base(builder) { }
            private StockTransferLineRequestDataTable T { get { return (StockTransferLineRequestDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ItemCodeTrans { get { return Get<string>(T.ItemCodeTransColumn); } set { Set(T.ItemCodeTransColumn, value); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
            public string ToWarehouseTrans { get { return Get<string>(T.ToWarehouseTransColumn); } set { Set(T.ToWarehouseTransColumn, value); } }
            public string DistributionRuleTrans { get { return Get<string>(T.DistributionRuleTransColumn); } set { Set(T.DistributionRuleTransColumn, value); } }
            /// <summary>
            /// IsPmxTransactionTrans is a bool stored with the Pmx columns that follow; as in the
            /// receipt request, the row does not tie their values to it.
            /// </summary>
            public bool IsPmxTransactionTrans { get { return Get<bool>(T.IsPmxTransactionTransColumn); } set { Set(T.IsPmxTransactionTransColumn, value); } }
            public string PmxStorageLocationCodeTrans { get { return Get<string>(T.PmxStorageLocationCodeTransColumn); } set { Set(T.PmxStorageLocationCodeTransColumn, value); } }
            public string PmxQualityStatusCodeTrans { get { return Get<string>(T.PmxQualityStatusCodeTransColumn); } set { Set(T.PmxQualityStatusCodeTransColumn, value); } }
            public decimal PmxQuantityTrans { get { return Get<decimal>(T.PmxQuantityTransColumn); } set { Set(T.PmxQuantityTransColumn, value); } }
            public decimal PmxQuantityUom2Trans { get { return Get<decimal>(T.PmxQuantityUom2TransColumn); } set { Set(T.PmxQuantityUom2TransColumn, value); } }
            public string PmxBatchTrans { get { return Get<string>(T.PmxBatchTransColumn); } set { Set(T.PmxBatchTransColumn, value); } }
            public string PmxBatch2Trans { get { return Get<string>(T.PmxBatch2TransColumn); } set { Set(T.PmxBatch2TransColumn, value); } }
            public DateTime PmxBestBeforeDateTrans { get { return Get<DateTime>(T.PmxBestBeforeDateTransColumn); } set { Set(T.PmxBestBeforeDateTransColumn, value); } }
            public int PmxLUIDTrans { get { return Get<int>(T.PmxLUIDTransColumn); } set { Set(T.PmxLUIDTransColumn, value); } }
            public string PmxSSCCTrans { get { return Get<string>(T.PmxSSCCTransColumn); } set { Set(T.PmxSSCCTransColumn, value); } }
        }
        #endregion

        #region GoodsReceiptPORequest, IssueForProductionLineRequest (in memory; only their row types are used)
        public partial class GoodsReceiptPORequestDataTable : BxTypedDataTable<GoodsReceiptPORequestRow>
        {
            /// <summary>
            /// Declares just a Code column under a null table name, like the other request tables.
            /// </summary>
            public GoodsReceiptPORequestDataTable() : base("GoodsReceiptPORequest", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
        }

        public partial class GoodsReceiptPORequestRow : BxTypedDataRow
        {
            internal GoodsReceiptPORequestRow(DataRowBuilder builder) : base(builder) { }
            private GoodsReceiptPORequestDataTable T { get { return (GoodsReceiptPORequestDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
        }

        public partial class IssueForProductionLineRequestDataTable : BxTypedDataTable<IssueForProductionLineRequestRow>
        {
            /// <summary>
            /// Also only a Code column; IssueForProductionLineReqCodeTrans in the serial/batch and
            /// bin-location requests holds this Code.
            /// </summary>
            public IssueForProductionLineRequestDataTable() : base("IssueForProductionLineRequest", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
        }

        public partial class IssueForProductionLineRequestRow : BxTypedDataRow
        {
            internal IssueForProductionLineRequestRow(DataRowBuilder builder) : base(builder) { }
            private IssueForProductionLineRequestDataTable T { get { return (IssueForProductionLineRequestDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
        }
        #endregion

        #region IssueReceiptLineSerialBatchRequest (in memory; …ReqCodeTrans hold the Code of the line it belongs to)
        /// <summary>
        /// Builds a new serial/batch request table per call, so its rows and the line request rows
        /// they reference live in separate tables that the caller keeps together.
        /// </summary>
        public IssueReceiptLineSerialBatchRequestDataTable NewIssueReceiptLineSerialBatchRequestDataTable() { return new IssueReceiptLineSerialBatchRequestDataTable(); }

        public partial class IssueReceiptLineSerialBatchRequestDataTable : BxTypedDataTable<IssueReceiptLineSerialBatchRequestRow>
        {
            /// <summary>
            /// The five …ReqCodeTrans columns are all strings, matching the string Code of the
            /// receipt-from-production, goods issue, goods receipt, issue-for-production and stock
            /// transfer line requests.
            /// </summary>
            public IssueReceiptLineSerialBatchRequestDataTable() : base("IssueReceiptLineSerialBatchRequest", null)
            {
                // Code identifies this serial/batch row itself and is separate from the parent
                // codes that follow.
                CodeColumn = AddColumn("Code", typeof(string));
                ReceiveFromProductionLineReqCodeTransColumn = AddColumn("ReceiveFromProductionLineReqCodeTrans", typeof(string));
                GoodsIssueLineReqCodeTransColumn = AddColumn("GoodsIssueLineReqCodeTrans", typeof(string));
                GoodsReceiptLineReqCodeTransColumn = AddColumn("GoodsReceiptLineReqCodeTrans", typeof(string));
                IssueForProductionLineReqCodeTransColumn = AddColumn("IssueForProductionLineReqCodeTrans", typeof(string));
                StockTransferLineReqCodeTransColumn = AddColumn("StockTransferLineReqCodeTrans", typeof(string));
                // SerialBatchNoTrans holds either kind of number in one string column;
                // IsSerialNumberTrans is the column on this row that says which kind it is.
                SerialBatchNoTransColumn = AddColumn("SerialBatchNoTrans", typeof(string));
                IsSerialNumberTransColumn = AddColumn("IsSerialNumberTrans", typeof(bool));
                // Item, warehouse and bin are stored on the row itself, so a row can be read
                // without looking up its parent line.
                ItemCodeTransColumn = AddColumn("ItemCodeTrans", typeof(string));
                WarehouseCodeTransColumn = AddColumn("WarehouseCodeTrans", typeof(string));
                BinLocationTransColumn = AddColumn("BinLocationTrans", typeof(int));
                // QuantityTrans is decimal, the same type as the quantity on the line requests it
                // attaches to.
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ReceiveFromProductionLineReqCodeTransColumn { get; private set; }
            public DataColumn GoodsIssueLineReqCodeTransColumn { get; private set; }
            public DataColumn GoodsReceiptLineReqCodeTransColumn { get; private set; }
            public DataColumn IssueForProductionLineReqCodeTransColumn { get; private set; }
            public DataColumn StockTransferLineReqCodeTransColumn { get; private set; }
            public DataColumn SerialBatchNoTransColumn { get; private set; }
            public DataColumn IsSerialNumberTransColumn { get; private set; }
            public DataColumn ItemCodeTransColumn { get; private set; }
            public DataColumn WarehouseCodeTransColumn { get; private set; }
            public DataColumn BinLocationTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public IssueReceiptLineSerialBatchRequestRow NewIssueReceiptLineSerialBatchRequestRow() { return NewTypedRow(); }
            /// <summary>
            /// Typed pair over NewTypedRow and AddTypedRow; set the parent ReqCodeTrans to the
            /// line's Code before adding.
            /// </summary>
            public void AddIssueReceiptLineSerialBatchRequestRow(IssueReceiptLineSerialBatchRequestRow row) { AddTypedRow(row); }
        }

        public partial class IssueReceiptLineSerialBatchRequestRow : BxTypedDataRow
        {
            internal IssueReceiptLineSerialBatchRequestRow(DataRowBuilder builder) : base(builder) { }
            private IssueReceiptLineSerialBatchRequestDataTable T { get { return (IssueReceiptLineSerialBatchRequestDataTable)Table; } }
            /// <summary>
            /// The five parent-code accessors are plain string get/set pairs; the parent line is
            /// the one whose Code equals the stored value.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ReceiveFromProductionLineReqCodeTrans { get { return Get<string>(T.ReceiveFromProductionLineReqCodeTransColumn); } set { Set(T.ReceiveFromProductionLineReqCodeTransColumn, value); } }
            public string GoodsIssueLineReqCodeTrans { get { return Get<string>(T.GoodsIssueLineReqCodeTransColumn); } set { Set(T.GoodsIssueLineReqCodeTransColumn, value); } }
            public string GoodsReceiptLineReqCodeTrans { get { return Get<string>(T.GoodsReceiptLineReqCodeTransColumn); } set { Set(T.GoodsReceiptLineReqCodeTransColumn, value); } }
            public string IssueForProductionLineReqCodeTrans { get { return Get<string>(T.IssueForProductionLineReqCodeTransColumn); } set { Set(T.IssueForProductionLineReqCodeTransColumn, value); } }
            public string StockTransferLineReqCodeTrans { get { return Get<string>(T.StockTransferLineReqCodeTransColumn); } set { Set(T.StockTransferLineReqCodeTransColumn, value); } }
            public string SerialBatchNoTrans { get { return Get<string>(T.SerialBatchNoTransColumn); } set { Set(T.SerialBatchNoTransColumn, value); } }
            /// <summary>
            /// IsSerialNumberTrans is read as bool; a row stores it alongside SerialBatchNoTrans
            /// and the two are set independently.
            /// </summary>
            public bool IsSerialNumberTrans { get { return Get<bool>(T.IsSerialNumberTransColumn); } set { Set(T.IsSerialNumberTransColumn, value); } }
            public string ItemCodeTrans { get { return Get<string>(T.ItemCodeTransColumn); } set { Set(T.ItemCodeTransColumn, value); } }
            public string WarehouseCodeTrans { get { return Get<string>(T.WarehouseCodeTransColumn); } set { Set(T.WarehouseCodeTransColumn, value); } }
            /// <summary>
            /// BinLocationTrans is an int here, matching the bin column type on
            /// ReceiptFromProductionLineRequest.
            /// </summary>
            public int BinLocationTrans { get { return Get<int>(T.BinLocationTransColumn); } set { Set(T.BinLocationTransColumn, value); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
        }
        #endregion

        #region IssueReceiptLineBinLocationRequest (in memory)
        /// <summary>
        /// Builds a new bin-location request table per call.
        /// </summary>
        public IssueReceiptLineBinLocationRequestDataTable NewIssueReceiptLineBinLocationRequestDataTable() { return new IssueReceiptLineBinLocationRequestDataTable(); }

        public partial class IssueReceiptLineBinLocationRequestDataTable : BxTypedDataTable<IssueReceiptLineBinLocationRequestRow>
        {
            /// <summary>
            /// Uses the same five parent-code columns as the serial/batch request, but without item
            /// and serial/batch fields: one row gives a warehouse, an int bin and a quantity for
            /// one line.
            /// </summary>
            public IssueReceiptLineBinLocationRequestDataTable() : base("IssueReceiptLineBinLocationRequest", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // Parent-code column names and types match the serial/batch request table exactly,
                // so the same code can fill both from one line's Code.
                ReceiveFromProductionLineReqCodeTransColumn = AddColumn("ReceiveFromProductionLineReqCodeTrans", typeof(string));
                GoodsIssueLineReqCodeTransColumn = AddColumn("GoodsIssueLineReqCodeTrans", typeof(string));
                GoodsReceiptLineReqCodeTransColumn = AddColumn("GoodsReceiptLineReqCodeTrans", typeof(string));
                IssueForProductionLineReqCodeTransColumn = AddColumn("IssueForProductionLineReqCodeTrans", typeof(string));
                StockTransferLineReqCodeTransColumn = AddColumn("StockTransferLineReqCodeTrans", typeof(string));
                WarehouseCodeTransColumn = AddColumn("WarehouseCodeTrans", typeof(string));
                BinLocationTransColumn = AddColumn("BinLocationTrans", typeof(int));
                // Each row names one bin, so a line spread across bins needs one row per bin, each
                // holding the same parent Code and its own quantity.
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn ReceiveFromProductionLineReqCodeTransColumn { get; private set; }
            public DataColumn GoodsIssueLineReqCodeTransColumn { get; private set; }
            public DataColumn GoodsReceiptLineReqCodeTransColumn { get; private set; }
            public DataColumn IssueForProductionLineReqCodeTransColumn { get; private set; }
            public DataColumn StockTransferLineReqCodeTransColumn { get; private set; }
            public DataColumn WarehouseCodeTransColumn { get; private set; }
            public DataColumn BinLocationTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public IssueReceiptLineBinLocationRequestRow NewIssueReceiptLineBinLocationRequestRow() { return NewTypedRow(); }
            /// <summary>
            /// Typed pair over NewTypedRow and AddTypedRow, used like the serial/batch request
            /// pair.
            /// </summary>
            public void AddIssueReceiptLineBinLocationRequestRow(IssueReceiptLineBinLocationRequestRow row) { AddTypedRow(row); }
        }

        public partial class IssueReceiptLineBinLocationRequestRow : BxTypedDataRow
        {
            internal IssueReceiptLineBinLocationRequestRow(DataRowBuilder builder) : base(builder) { }
            private IssueReceiptLineBinLocationRequestDataTable T { get { return (IssueReceiptLineBinLocationRequestDataTable)Table; } }
            /// <summary>
            /// Code identifies this bin row itself, distinct from the parent codes in the accessors
            /// that follow.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string ReceiveFromProductionLineReqCodeTrans { get { return Get<string>(T.ReceiveFromProductionLineReqCodeTransColumn); } set { Set(T.ReceiveFromProductionLineReqCodeTransColumn, value); } }
            public string GoodsIssueLineReqCodeTrans { get { return Get<string>(T.GoodsIssueLineReqCodeTransColumn); } set { Set(T.GoodsIssueLineReqCodeTransColumn, value); } }
            public string GoodsReceiptLineReqCodeTrans { get { return Get<string>(T.GoodsReceiptLineReqCodeTransColumn); } set { Set(T.GoodsReceiptLineReqCodeTransColumn, value); } }
            public string IssueForProductionLineReqCodeTrans { get { return Get<string>(T.IssueForProductionLineReqCodeTransColumn); } set { Set(T.IssueForProductionLineReqCodeTransColumn, value); } }
            public string StockTransferLineReqCodeTrans { get { return Get<string>(T.StockTransferLineReqCodeTransColumn); } set { Set(T.StockTransferLineReqCodeTransColumn, value); } }
            public string WarehouseCodeTrans { get { return Get<string>(T.WarehouseCodeTransColumn); } set { Set(T.WarehouseCodeTransColumn, value); } }
            /// <summary>
            /// BinLocationTrans is read as int, so a bin is referred to by numeric id rather than
            /// by a code string, unlike WarehouseCodeTrans.
            /// </summary>
            public int BinLocationTrans { get { return Get<int>(T.BinLocationTransColumn); } set { Set(T.BinLocationTransColumn, value); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
        }
        #endregion
    }
}
