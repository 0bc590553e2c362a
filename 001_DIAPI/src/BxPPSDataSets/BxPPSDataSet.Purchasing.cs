/*
 * Declares typed DataTable and DataRow pairs inside the partial BxPPSDataSet for SAP purchase and
 * sales documents, for user tables that extend purchase lines, and for three tables built with no
 * backing table name. Each table constructor registers its columns through AddColumn and keeps the
 * returned DataColumn in a property. The matching row class casts its owning Table back to that
 * table type and reads or writes through typed Get/Set properties over those columns. Dataset
 * properties hand out the table held by the dataset through Table<T>(), while each New…DataTable
 * method constructs a separate table every time it is called.
 */
using System;
using System.Data;
using BxLibCore;

namespace BxPPSDataSets
{
    /// <summary>
    /// SAP's purchase and sales documents, the add-on's extensions of purchase lines (outsourced operations),
    /// and the in-memory outsourcing delivery note and material waiters report.
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region PurchaseOrders
        /// <summary>
        /// Returns the purchase order header table that belongs to this dataset instance, obtained
        /// through the generic Table&lt;T&gt;() accessor, so rows read here are the ones other code
        /// in the dataset sees.
        /// </summary>
        public PurchaseOrdersDataTable PurchaseOrders { get { return Table<PurchaseOrdersDataTable>(); } }
        /// <summary>
        /// Builds a fresh, separate header table each call; nothing here adds it to the dataset's
        /// tables, so rows put into it stay apart from the PurchaseOrders property until code
        /// merges or attaches them.
        /// </summary>
        public PurchaseOrdersDataTable NewPurchaseOrdersDataTable() { return new PurchaseOrdersDataTable(); }

        public partial class PurchaseOrdersDataTable : BxTypedDataTable<PurchaseOrdersRow>
        {
            /// <summary>
            /// Passes the logical table name "PurchaseOrders" together with the SAP header table
            /// OPOR to the base constructor; the in-memory tables further down pass null in this
            /// second slot instead.
            /// </summary>
            public PurchaseOrdersDataTable() : base("PurchaseOrders", "OPOR")
            {
                // Each AddColumn call returns the created DataColumn, which is kept in the
                // matching property so rows and callers use the column object rather than
                // repeating the string name; the string must match the SAP field name exactly,
                // e.g. "DocEntry".
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocNumSBOColumn = AddColumn("DocNum", typeof(int));
                DocDateSBOColumn = AddColumn("DocDate", typeof(DateTime));
                DocDueDateSBOColumn = AddColumn("DocDueDate", typeof(DateTime));
                // CardCode is the one header column here without the SBO suffix on its property
                // name, so callers refer to it as CardCodeColumn.
                CardCodeColumn = AddColumn("CardCode", typeof(string));
                CardNameSBOColumn = AddColumn("CardName", typeof(string));
                CommentsSBOColumn = AddColumn("Comments", typeof(string));
                // The SAP field SlpCode is exposed under the name SalesEmployeeSBO and typed int,
                // so code searching for "SlpCode" finds it only in this string.
                SalesEmployeeSBOColumn = AddColumn("SlpCode", typeof(int));
                // The SAP field CANCELED is declared as a bool column, and the row property
                // CancelledSBO reads and writes it through Get<bool>/Set.
                CancelledSBOColumn = AddColumn("CANCELED", typeof(bool));
                DocStatusSBOColumn = AddColumn("DocStatus", typeof(string));
                // U_BXPBxID carries the U_ prefix that SAP uses for user-defined fields, so it is
                // an add-on field stored on the OPOR header, not a standard SAP column; it has no
                // row property here and is reached through BxIDColumn.
                BxIDColumn = AddColumn("U_BXPBxID", typeof(string));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            /// <summary>
            /// Alias with no separate column behind it: DocEntryColumn returns the very same
            /// DataColumn object as DocEntrySBOColumn, so code written against either name reads
            /// and filters the one "DocEntry" column.
            /// </summary>
            public DataColumn DocEntryColumn { get { return DocEntrySBOColumn; } }
            public DataColumn DocNumSBOColumn { get; private set; }
            public DataColumn DocDateSBOColumn { get; private set; }
            /// <summary>
            /// Same aliasing rule as DocEntryColumn: DocDateColumn and DocDateSBOColumn are one
            /// DataColumn, and the same holds for DocDueDateColumn just below.
            /// </summary>
            public DataColumn DocDateColumn { get { return DocDateSBOColumn; } }
            public DataColumn DocDueDateSBOColumn { get; private set; }
            public DataColumn DocDueDateColumn { get { return DocDueDateSBOColumn; } }
            public DataColumn CardCodeColumn { get; private set; }
            public DataColumn CardNameSBOColumn { get; private set; }
            public DataColumn CommentsSBOColumn { get; private set; }
            public DataColumn SalesEmployeeSBOColumn { get; private set; }
            public DataColumn CancelledSBOColumn { get; private set; }
            public DataColumn DocStatusSBOColumn { get; private set; }
            public DataColumn BxIDColumn { get; private set; }
        }

        public partial class PurchaseOrdersRow : BxTypedDataRow
        {
            internal PurchaseOrdersRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Casts the row's owning table to the header table type so the properties can use its
            /// column objects; the cast assumes the row was created by a PurchaseOrdersDataTable,
            /// and the internal DataRowBuilder constructor keeps callers from making rows any other
            /// way.
            /// </summary>
            private PurchaseOrdersDataTable T { get { return (PurchaseOrdersDataTable)Table; } }
            /// <summary>
            /// Each property reads with Get&lt;T&gt; on the column kept by the table and writes
            /// with Set, so a property's type must agree with the typeof given to AddColumn, e.g.
            /// DateTime for "DocDate".
            /// </summary>
            public DateTime DocDateSBO { get { return Get<DateTime>(T.DocDateSBOColumn); } set { Set(T.DocDateSBOColumn, value); } }
            public DateTime DocDueDateSBO { get { return Get<DateTime>(T.DocDueDateSBOColumn); } set { Set(T.DocDueDateSBOColumn, value); } }
            public string CardNameSBO { get { return Get<string>(T.CardNameSBOColumn); } set { Set(T.CardNameSBOColumn, value); } }
            public string CommentsSBO { get { return Get<string>(T.CommentsSBOColumn); } set { Set(T.CommentsSBOColumn, value); } }
            public int SalesEmployeeSBO { get { return Get<int>(T.SalesEmployeeSBOColumn); } set { Set(T.SalesEmployeeSBOColumn, value); } }
            public bool CancelledSBO { get { return Get<bool>(T.CancelledSBOColumn); } set { Set(T.CancelledSBOColumn, value); } }
            public string DocStatusSBO { get { return Get<string>(T.DocStatusSBOColumn); } set { Set(T.DocStatusSBOColumn, value); } }
        }
        #endregion

        #region PurchaseOrders_Lines
        /// <summary>
        /// Returns the dataset's own purchase order line table, the POR1 counterpart of the OPOR
        /// header table above.
        /// </summary>
        public PurchaseOrders_LinesDataTable PurchaseOrders_Lines { get { return Table<PurchaseOrders_LinesDataTable>(); } }
        public PurchaseOrders_LinesDataTable NewPurchaseOrders_LinesDataTable() { return new PurchaseOrders_LinesDataTable(); }

        public partial class PurchaseOrders_LinesDataTable : BxTypedDataTable<PurchaseOrders_LinesRow>
        {
            /// <summary>
            /// DocEntry on a line holds the header's DocEntry and LineNum numbers the line within
            /// that document, so in SAP the pair DocEntry plus LineNum identifies one row; this
            /// constructor declares no primary key and no relation to the header table.
            /// </summary>
            public PurchaseOrders_LinesDataTable() : base("PurchaseOrders_Lines", "POR1")
            {
                DocEntryColumn = AddColumn("DocEntry", typeof(int));
                LineNumSBOColumn = AddColumn("LineNum", typeof(int));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                // Quantity is declared decimal, matching the decimal QuantitySBO row property
                // below.
                QuantitySBOColumn = AddColumn("Quantity", typeof(decimal));
                BxIDColumn = AddColumn("U_BXPBxID", typeof(string));
            }
            public DataColumn DocEntryColumn { get; private set; }
            public DataColumn LineNumSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
            /// <summary>
            /// Alias for QuantitySBOColumn, the same DataColumn object, so code using the generic
            /// name QuantityColumn works on the SAP "Quantity" field.
            /// </summary>
            public DataColumn QuantityColumn { get { return QuantitySBOColumn; } }
            public DataColumn BxIDColumn { get; private set; }
        }

        public partial class PurchaseOrders_LinesRow : BxTypedDataRow
        {
            internal PurchaseOrders_LinesRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Row-to-table cast used by LineNumSBO and QuantitySBO; the other line columns such as
            /// ItemCode and DocEntry are read through the table's column properties and the row
            /// indexer, e.g. row[table.ItemCodeSBOColumn].
            /// </summary>
            private PurchaseOrders_LinesDataTable T { get { return (PurchaseOrders_LinesDataTable)Table; } }
            public int LineNumSBO { get { return Get<int>(T.LineNumSBOColumn); } set { Set(T.LineNumSBOColumn, value); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
        }
        #endregion

        #region PurchaseOrders_TextLines (SAP's …10 columns, as the DAL writes PDN10)
        /// <summary>
        /// Only a dataset property is declared for this table; its column layout must stay in line
        /// with the SAP POR10 table named below.
        /// </summary>
        public PurchaseOrders_TextLinesDataTable PurchaseOrders_TextLines { get { return Table<PurchaseOrders_TextLinesDataTable>(); } }

        public partial class PurchaseOrders_TextLinesDataTable : BxTypedDataTable<PurchaseOrders_TextLinesRow>
        {
            /// <summary>
            /// Uses the SAP purchase order text-line table POR10, the text rows that belong to a
            /// purchase order alongside its POR1 item lines.
            /// </summary>
            public PurchaseOrders_TextLinesDataTable() : base("PurchaseOrders_TextLines", "POR10")
            {
                // None of the eight column objects is stored in a property, so rows of this table
                // are read and written by column name, e.g. row["LineText"]; the name strings here
                // are therefore the only contract and must match the SAP field names exactly.
                AddColumn("DocEntry", typeof(int));
                // LineSeq and AftLineNum are both int; AftLineNum is kept apart from LineSeq and
                // from the LineNum of POR1 lines, and no relation between them is declared here.
                AddColumn("LineSeq", typeof(int));
                AddColumn("AftLineNum", typeof(int));
                AddColumn("OrderNum", typeof(int));
                AddColumn("LineType", typeof(string));
                AddColumn("LineText", typeof(string));
                AddColumn("LogInstanc", typeof(int));
                AddColumn("ObjType", typeof(string));
            }
        }

        public partial class PurchaseOrders_TextLinesRow : BxTypedDataRow
        {
            internal PurchaseOrders_TextLinesRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region PurchaseQuotations
        /// <summary>
        /// Returns the dataset's purchase quotation header table, built like PurchaseOrders but
        /// with a smaller column set.
        /// </summary>
        public PurchaseQuotationsDataTable PurchaseQuotations { get { return Table<PurchaseQuotationsDataTable>(); } }
        public PurchaseQuotationsDataTable NewPurchaseQuotationsDataTable() { return new PurchaseQuotationsDataTable(); }

        public partial class PurchaseQuotationsDataTable : BxTypedDataTable<PurchaseQuotationsRow>
        {
            /// <summary>
            /// Pairs the logical name with the SAP purchase quotation header table OPQT; unlike
            /// OPOR, no DocEntry or DocNum column is declared in this constructor.
            /// </summary>
            public PurchaseQuotationsDataTable() : base("PurchaseQuotations", "OPQT")
            {
                DocDueDateSBOColumn = AddColumn("DocDueDate", typeof(DateTime));
                // The SAP field ReqDate is exposed as RequiredDateSBO, so searches for the SAP
                // name only find this string, and the column and property names differ from the
                // field.
                RequiredDateSBOColumn = AddColumn("ReqDate", typeof(DateTime));
                CardNameSBOColumn = AddColumn("CardName", typeof(string));
                CancelledSBOColumn = AddColumn("CANCELED", typeof(bool));
                DocStatusSBOColumn = AddColumn("DocStatus", typeof(string));
                // Same add-on user field U_BXPBxID as on OPOR, here on the quotation header; it
                // has no row property and is reached through BxIDColumn.
                BxIDColumn = AddColumn("U_BXPBxID", typeof(string));
            }
            public DataColumn DocDueDateSBOColumn { get; private set; }
            public DataColumn RequiredDateSBOColumn { get; private set; }
            public DataColumn CardNameSBOColumn { get; private set; }
            public DataColumn CancelledSBOColumn { get; private set; }
            public DataColumn DocStatusSBOColumn { get; private set; }
            public DataColumn BxIDColumn { get; private set; }
        }

        public partial class PurchaseQuotationsRow : BxTypedDataRow
        {
            internal PurchaseQuotationsRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseQuotationsDataTable T { get { return (PurchaseQuotationsDataTable)Table; } }
            /// <summary>
            /// Typed read/write over the OPQT columns; CancelledSBO maps to CANCELED as a bool in
            /// the same way as on purchase orders.
            /// </summary>
            public DateTime DocDueDateSBO { get { return Get<DateTime>(T.DocDueDateSBOColumn); } set { Set(T.DocDueDateSBOColumn, value); } }
            public DateTime RequiredDateSBO { get { return Get<DateTime>(T.RequiredDateSBOColumn); } set { Set(T.RequiredDateSBOColumn, value); } }
            public string CardNameSBO { get { return Get<string>(T.CardNameSBOColumn); } set { Set(T.CardNameSBOColumn, value); } }
            public bool CancelledSBO { get { return Get<bool>(T.CancelledSBOColumn); } set { Set(T.CancelledSBOColumn, value); } }
            public string DocStatusSBO { get { return Get<string>(T.DocStatusSBOColumn); } set { Set(T.DocStatusSBOColumn, value); } }
        }
        #endregion

        #region PurchaseQuotations_Lines
        /// <summary>
        /// Returns the dataset's quotation line table, the PQT1 counterpart of PurchaseOrders_Lines
        /// without the BxID user field.
        /// </summary>
        public PurchaseQuotations_LinesDataTable PurchaseQuotations_Lines { get { return Table<PurchaseQuotations_LinesDataTable>(); } }
        public PurchaseQuotations_LinesDataTable NewPurchaseQuotations_LinesDataTable() { return new PurchaseQuotations_LinesDataTable(); }

        public partial class PurchaseQuotations_LinesDataTable : BxTypedDataTable<PurchaseQuotations_LinesRow>
        {
            /// <summary>
            /// DocEntry plus LineNum locate a quotation line in SAP's PQT1 table; as with POR1, no
            /// key or relation is declared here, and there is no QuantityColumn alias on this
            /// table.
            /// </summary>
            public PurchaseQuotations_LinesDataTable() : base("PurchaseQuotations_Lines", "PQT1")
            {
                DocEntryColumn = AddColumn("DocEntry", typeof(int));
                LineNumSBOColumn = AddColumn("LineNum", typeof(int));
                ItemCodeSBOColumn = AddColumn("ItemCode", typeof(string));
                QuantitySBOColumn = AddColumn("Quantity", typeof(decimal));
            }
            public DataColumn DocEntryColumn { get; private set; }
            public DataColumn LineNumSBOColumn { get; private set; }
            public DataColumn ItemCodeSBOColumn { get; private set; }
            public DataColumn QuantitySBOColumn { get; private set; }
        }

        public partial class PurchaseQuotations_LinesRow : BxTypedDataRow
        {
            internal PurchaseQuotations_LinesRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseQuotations_LinesDataTable T { get { return (PurchaseQuotations_LinesDataTable)Table; } }
            /// <summary>
            /// LineNumSBO and QuantitySBO are the only typed row properties; DocEntry and ItemCode
            /// are read through the table's column objects.
            /// </summary>
            public int LineNumSBO { get { return Get<int>(T.LineNumSBOColumn); } set { Set(T.LineNumSBOColumn, value); } }
            public decimal QuantitySBO { get { return Get<decimal>(T.QuantitySBOColumn); } set { Set(T.QuantitySBOColumn, value); } }
        }
        #endregion

        #region PurchaseQuotations_TextLines
        /// <summary>
        /// Dataset property for the quotation text lines, laid out exactly like
        /// PurchaseOrders_TextLines but bound to PQT10.
        /// </summary>
        public PurchaseQuotations_TextLinesDataTable PurchaseQuotations_TextLines { get { return Table<PurchaseQuotations_TextLinesDataTable>(); } }

        public partial class PurchaseQuotations_TextLinesDataTable : BxTypedDataTable<PurchaseQuotations_TextLinesRow>
        {
            public PurchaseQuotations_TextLinesDataTable() : base("PurchaseQuotations_TextLines", "PQT10")
            {
                // Column objects are not kept in properties, so these rows are accessed by name,
                // e.g. row["LineType"]; the eight names and types mirror the POR10 table above one
                // for one.
                AddColumn("DocEntry", typeof(int));
                AddColumn("LineSeq", typeof(int));
                AddColumn("AftLineNum", typeof(int));
                AddColumn("OrderNum", typeof(int));
                AddColumn("LineType", typeof(string));
                AddColumn("LineText", typeof(string));
                AddColumn("LogInstanc", typeof(int));
                AddColumn("ObjType", typeof(string));
            }
        }

        public partial class PurchaseQuotations_TextLinesRow : BxTypedDataRow
        {
            internal PurchaseQuotations_TextLinesRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region PurchaseRequests
        /// <summary>
        /// Purchase requests get a factory method that builds a new, separate table each call.
        /// </summary>
        public PurchaseRequestsDataTable NewPurchaseRequestsDataTable() { return new PurchaseRequestsDataTable(); }

        public partial class PurchaseRequestsDataTable : BxTypedDataTable<PurchaseRequestsRow>
        {
            /// <summary>
            /// Binds to the SAP purchase request header table OPRQ and declares a single DocEntry
            /// column, so a row of this table carries nothing but that document key.
            /// </summary>
            public PurchaseRequestsDataTable() : base("PurchaseRequests", "OPRQ")
            {
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
        }

        public partial class PurchaseRequestsRow : BxTypedDataRow
        {
            internal PurchaseRequestsRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region SalesOrders
        /// <summary>
        /// Returns the dataset's sales order header table, which holds just the two document
        /// identifiers below.
        /// </summary>
        public SalesOrdersDataTable SalesOrders { get { return Table<SalesOrdersDataTable>(); } }
        public SalesOrdersDataTable NewSalesOrdersDataTable() { return new SalesOrdersDataTable(); }

        public partial class SalesOrdersDataTable : BxTypedDataTable<SalesOrdersRow>
        {
            /// <summary>
            /// Binds to the SAP sales order header table ORDR with only DocEntry, the internal key,
            /// and DocNum, the document number shown to users, both int.
            /// </summary>
            public SalesOrdersDataTable() : base("SalesOrders", "ORDR")
            {
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocNumSBOColumn = AddColumn("DocNum", typeof(int));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn DocNumSBOColumn { get; private set; }
        }

        public partial class SalesOrdersRow : BxTypedDataRow
        {
            internal SalesOrdersRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region SalesQuotations
        /// <summary>
        /// Returns the dataset's sales quotation header table, shaped exactly like SalesOrders.
        /// </summary>
        public SalesQuotationsDataTable SalesQuotations { get { return Table<SalesQuotationsDataTable>(); } }
        public SalesQuotationsDataTable NewSalesQuotationsDataTable() { return new SalesQuotationsDataTable(); }

        public partial class SalesQuotationsDataTable : BxTypedDataTable<SalesQuotationsRow>
        {
            /// <summary>
            /// Binds to the SAP sales quotation header table OQUT with the same DocEntry and DocNum
            /// pair as ORDR.
            /// </summary>
            public SalesQuotationsDataTable() : base("SalesQuotations", "OQUT")
            {
                DocEntrySBOColumn = AddColumn("DocEntry", typeof(int));
                DocNumSBOColumn = AddColumn("DocNum", typeof(int));
            }
            public DataColumn DocEntrySBOColumn { get; private set; }
            public DataColumn DocNumSBOColumn { get; private set; }
        }

        public partial class SalesQuotationsRow : BxTypedDataRow
        {
            internal SalesQuotationsRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region PurchaseOrderLineExtension
        /// <summary>
        /// Returns the dataset's table for the add-on's purchase order line extension records,
        /// which hold the outsourced-operation data per purchase line.
        /// </summary>
        public PurchaseOrderLineExtensionDataTable PurchaseOrderLineExtension { get { return Table<PurchaseOrderLineExtensionDataTable>(); } }
        public PurchaseOrderLineExtensionDataTable NewPurchaseOrderLineExtensionDataTable() { return new PurchaseOrderLineExtensionDataTable(); }

        public partial class PurchaseOrderLineExtensionDataTable : BxTypedDataTable<PurchaseOrderLineExtensionRow>
        {
            /// <summary>
            /// The "@" prefix is how SAP names user-defined tables, so this maps to the add-on's
            /// user table rather than a standard SAP document table.
            /// </summary>
            public PurchaseOrderLineExtensionDataTable() : base("PurchaseOrderLineExtension", "@BXPPURCHASEORDERLINEEXTENSION")
            {
                // Code and Name are the standard key and name columns of an SAP user table; Code
                // becomes this table's primary key at the end of the constructor.
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // The U_BXP columns are the stored user fields: they tie one extension record to a
                // purchase order (ID, DocEntry, DocNum, LineNum), an operation, quantities, a
                // supplier and a production order line.
                PurchaseOrderIDColumn = AddColumn("U_BXPPurchaseOrderID", typeof(string));
                PurchaseOrderDocEntryColumn = AddColumn("U_BXPPurchaseOrderDocEntry", typeof(int));
                PurchaseOrderDocNumColumn = AddColumn("U_BXPPurchaseOrderDocNum", typeof(int));
                // PurchaseOrderLineNum together with PurchaseOrderDocEntry matches a POR1 line's
                // DocEntry plus LineNum, which is how an extension row lines up with a purchase
                // order line.
                PurchaseOrderLineNumColumn = AddColumn("U_BXPPurchaseOrderLineNum", typeof(int));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                // QuantityOnOrder and QuantityReceived are separate decimal fields; only
                // QuantityOnOrder has a typed row property below, and QuantityReceived is read
                // with row[table.QuantityReceivedColumn].
                QuantityOnOrderColumn = AddColumn("U_BXPQuantityOnOrder", typeof(decimal));
                QuantityReceivedColumn = AddColumn("U_BXPQuantityReceived", typeof(decimal));
                ProductionOrderOperationLineIDColumn = AddColumn("U_BXPProductionOrderOperationLineID", typeof(string));
                SupplierColumn = AddColumn("U_BXPSupplier", typeof(string));
                ProductionOrderDocEntryColumn = AddColumn("U_BXPProductionOrderDocEntry", typeof(int));
                ProductionOrderDocNumColumn = AddColumn("U_BXPProductionOrderDocNum", typeof(int));
                ProductionOrderDocLineColumn = AddColumn("U_BXPProductionOrderDocLine", typeof(int));
                MainProductCodeColumn = AddColumn("U_BXPMainProductCode", typeof(string));
                // From here on the columns end in Trans and carry no U_ prefix, so they are not
                // user fields of the @ table; they hold values filled alongside the stored fields,
                // such as the supplier name or the purchase order's dates and status.
                SupplierNameTransColumn = AddColumn("SupplierNameTrans", typeof(string));
                PurchaseOrderDocDateTransColumn = AddColumn("PurchaseOrderDocDateTrans", typeof(DateTime));
                PurchaseOrderDueDateTransColumn = AddColumn("PurchaseOrderDueDateTrans", typeof(DateTime));
                PurchaseOrderCancelledTransColumn = AddColumn("PurchaseOrderCancelledTrans", typeof(bool));
                PurchaseOrderStatusTransColumn = AddColumn("PurchaseOrderStatusTrans", typeof(string));
                MainProductNameTransColumn = AddColumn("MainProductNameTrans", typeof(string));
                MainProductQuantityTransColumn = AddColumn("MainProductQuantityTrans", typeof(decimal));
                ProductionOrderDueDateTransColumn = AddColumn("ProductionOrderDueDateTrans", typeof(DateTime));
                OperationNameTransColumn = AddColumn("OperationNameTrans", typeof(string));
                OperationDueDateTransColumn = AddColumn("OperationDueDateTrans", typeof(DateTime));
                // OperationDueTimeTrans is typed short, while the in-memory report below stores
                // its times as BxTime, so values moved between the two need an explicit
                // conversion.
                OperationDueTimeTransColumn = AddColumn("OperationDueTimeTrans", typeof(short));
                OperationQuantityTransColumn = AddColumn("OperationQuantityTrans", typeof(decimal));
                InHouseQuantityTransColumn = AddColumn("InHouseQuantityTrans", typeof(decimal));
                PlannedQuantityTransColumn = AddColumn("PlannedQuantityTrans", typeof(decimal));
                // Making Code the primary key lets rows be looked up with Rows.Find(code) and
                // forces Code to be unique and non-null; adding a second row with an existing
                // Code, or leaving Code null, raises a constraint error while constraints are
                // enforced.
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn PurchaseOrderIDColumn { get; private set; }
            public DataColumn PurchaseOrderDocEntryColumn { get; private set; }
            public DataColumn PurchaseOrderDocNumColumn { get; private set; }
            public DataColumn PurchaseOrderLineNumColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn QuantityOnOrderColumn { get; private set; }
            public DataColumn QuantityReceivedColumn { get; private set; }
            public DataColumn ProductionOrderOperationLineIDColumn { get; private set; }
            public DataColumn SupplierColumn { get; private set; }
            public DataColumn ProductionOrderDocEntryColumn { get; private set; }
            public DataColumn ProductionOrderDocNumColumn { get; private set; }
            public DataColumn ProductionOrderDocLineColumn { get; private set; }
            public DataColumn MainProductCodeColumn { get; private set; }
            public DataColumn SupplierNameTransColumn { get; private set; }
            public DataColumn PurchaseOrderDocDateTransColumn { get; private set; }
            public DataColumn PurchaseOrderDueDateTransColumn { get; private set; }
            public DataColumn PurchaseOrderCancelledTransColumn { get; private set; }
            public DataColumn PurchaseOrderStatusTransColumn { get; private set; }
            public DataColumn MainProductNameTransColumn { get; private set; }
            public DataColumn MainProductQuantityTransColumn { get; private set; }
            public DataColumn ProductionOrderDueDateTransColumn { get; private set; }
            public DataColumn OperationNameTransColumn { get; private set; }
            public DataColumn OperationDueDateTransColumn { get; private set; }
            public DataColumn OperationDueTimeTransColumn { get; private set; }
            public DataColumn OperationQuantityTransColumn { get; private set; }
            public DataColumn InHouseQuantityTransColumn { get; private set; }
            public DataColumn PlannedQuantityTransColumn { get; private set; }
        }

        public partial class PurchaseOrderLineExtensionRow : BxTypedDataRow
        {
            internal PurchaseOrderLineExtensionRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseOrderLineExtensionDataTable T { get { return (PurchaseOrderLineExtensionDataTable)Table; } }
            /// <summary>
            /// Setting Code changes the primary key value, so assigning a Code already held by
            /// another row throws ConstraintException while constraints are enforced.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string PurchaseOrderID { get { return Get<string>(T.PurchaseOrderIDColumn); } set { Set(T.PurchaseOrderIDColumn, value); } }
            /// <summary>
            /// PurchaseOrderDocEntry and PurchaseOrderLineNum are the typed pair for matching an
            /// extension row to a purchase order line, e.g. DocEntry 15 and LineNum 0 point to the
            /// first line of purchase order 15.
            /// </summary>
            public int PurchaseOrderDocEntry { get { return Get<int>(T.PurchaseOrderDocEntryColumn); } set { Set(T.PurchaseOrderDocEntryColumn, value); } }
            public int PurchaseOrderLineNum { get { return Get<int>(T.PurchaseOrderLineNumColumn); } set { Set(T.PurchaseOrderLineNumColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public decimal QuantityOnOrder { get { return Get<decimal>(T.QuantityOnOrderColumn); } set { Set(T.QuantityOnOrderColumn, value); } }
            /// <summary>
            /// The Trans properties read and write the non-U_ columns in the same way as the stored
            /// fields, so nothing in the row type marks them apart.
            /// </summary>
            public string SupplierNameTrans { get { return Get<string>(T.SupplierNameTransColumn); } set { Set(T.SupplierNameTransColumn, value); } }
            public DateTime PurchaseOrderDueDateTrans { get { return Get<DateTime>(T.PurchaseOrderDueDateTransColumn); } set { Set(T.PurchaseOrderDueDateTransColumn, value); } }
            /// <summary>
            /// PurchaseOrderCancelledTrans and PurchaseOrderStatusTrans take the bool and string
            /// shapes of the OPOR CANCELED and DocStatus columns they sit beside.
            /// </summary>
            public bool PurchaseOrderCancelledTrans { get { return Get<bool>(T.PurchaseOrderCancelledTransColumn); } set { Set(T.PurchaseOrderCancelledTransColumn, value); } }
            public string PurchaseOrderStatusTrans { get { return Get<string>(T.PurchaseOrderStatusTransColumn); } set { Set(T.PurchaseOrderStatusTransColumn, value); } }
        }
        #endregion

        #region PurchaseQuotationLineExtension
        /// <summary>
        /// Returns the dataset's quotation line extension table, the purchase quotation counterpart
        /// of PurchaseOrderLineExtension.
        /// </summary>
        public PurchaseQuotationLineExtensionDataTable PurchaseQuotationLineExtension { get { return Table<PurchaseQuotationLineExtensionDataTable>(); } }
        public PurchaseQuotationLineExtensionDataTable NewPurchaseQuotationLineExtensionDataTable() { return new PurchaseQuotationLineExtensionDataTable(); }

        public partial class PurchaseQuotationLineExtensionDataTable : BxTypedDataTable<PurchaseQuotationLineExtensionRow>
        {
            public PurchaseQuotationLineExtensionDataTable() : base("PurchaseQuotationLineExtension", "@BXPPURCHASEQUOTATIONLINEEXTENSION")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                PurchaseQuotationIDColumn = AddColumn("U_BXPPurchaseQuotationID", typeof(string));
                PurchaseQuotationDocEntryColumn = AddColumn("U_BXPPurchaseQuotationDocEntry", typeof(int));
                // PurchaseQuotationDocEntry with PurchaseQuotationLineNum matches a PQT1 line's
                // DocEntry plus LineNum.
                PurchaseQuotationLineNumColumn = AddColumn("U_BXPPurchaseQuotationLineNum", typeof(int));
                OperationCodeColumn = AddColumn("U_BXPOperationCode", typeof(string));
                // QuantityQuoted is the single quantity field here, where the order extension
                // keeps both an on-order and a received quantity.
                QuantityQuotedColumn = AddColumn("U_BXPQuantityQuoted", typeof(decimal));
                SupplierNameTransColumn = AddColumn("SupplierNameTrans", typeof(string));
                PurchaseQuotationDueDateTransColumn = AddColumn("PurchaseQuotationDueDateTrans", typeof(DateTime));
                // The Trans dates repeat the OPQT pair DocDueDate and ReqDate, and the cancelled
                // and status Trans columns repeat CANCELED and DocStatus in the same types.
                PurchaseQuotationRequiredDateTransColumn = AddColumn("PurchaseQuotationRequiredDateTrans", typeof(DateTime));
                PurchaseQuotationCancelledTransColumn = AddColumn("PurchaseQuotationCancelledTrans", typeof(bool));
                PurchaseQuotationStatusTransColumn = AddColumn("PurchaseQuotationStatusTrans", typeof(string));
                // Same primary key rule as the order extension: Code must be unique and non-null,
                // and Rows.Find(code) locates a row.
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn PurchaseQuotationIDColumn { get; private set; }
            public DataColumn PurchaseQuotationDocEntryColumn { get; private set; }
            public DataColumn PurchaseQuotationLineNumColumn { get; private set; }
            public DataColumn OperationCodeColumn { get; private set; }
            public DataColumn QuantityQuotedColumn { get; private set; }
            public DataColumn SupplierNameTransColumn { get; private set; }
            public DataColumn PurchaseQuotationDueDateTransColumn { get; private set; }
            public DataColumn PurchaseQuotationRequiredDateTransColumn { get; private set; }
            public DataColumn PurchaseQuotationCancelledTransColumn { get; private set; }
            public DataColumn PurchaseQuotationStatusTransColumn { get; private set; }
        }

        public partial class PurchaseQuotationLineExtensionRow : BxTypedDataRow
        {
            internal PurchaseQuotationLineExtensionRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseQuotationLineExtensionDataTable T { get { return (PurchaseQuotationLineExtensionDataTable)Table; } }
            /// <summary>
            /// Assigning Code edits the primary key, so a Code already used by another row in this
            /// table is rejected with a ConstraintException while constraints are enforced.
            /// </summary>
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string PurchaseQuotationID { get { return Get<string>(T.PurchaseQuotationIDColumn); } set { Set(T.PurchaseQuotationIDColumn, value); } }
            public int PurchaseQuotationDocEntry { get { return Get<int>(T.PurchaseQuotationDocEntryColumn); } set { Set(T.PurchaseQuotationDocEntryColumn, value); } }
            public int PurchaseQuotationLineNum { get { return Get<int>(T.PurchaseQuotationLineNumColumn); } set { Set(T.PurchaseQuotationLineNumColumn, value); } }
            public string OperationCode { get { return Get<string>(T.OperationCodeColumn); } set { Set(T.OperationCodeColumn, value); } }
            public decimal QuantityQuoted { get { return Get<decimal>(T.QuantityQuotedColumn); } set { Set(T.QuantityQuotedColumn, value); } }
            public string SupplierNameTrans { get { return Get<string>(T.SupplierNameTransColumn); } set { Set(T.SupplierNameTransColumn, value); } }
            public DateTime PurchaseQuotationDueDateTrans { get { return Get<DateTime>(T.PurchaseQuotationDueDateTransColumn); } set { Set(T.PurchaseQuotationDueDateTransColumn, value); } }
            public DateTime PurchaseQuotationRequiredDateTrans { get { return Get<DateTime>(T.PurchaseQuotationRequiredDateTransColumn); } set { Set(T.PurchaseQuotationRequiredDateTransColumn, value); } }
            public bool PurchaseQuotationCancelledTrans { get { return Get<bool>(T.PurchaseQuotationCancelledTransColumn); } set { Set(T.PurchaseQuotationCancelledTransColumn, value); } }
            public string PurchaseQuotationStatusTrans { get { return Get<string>(T.PurchaseQuotationStatusTransColumn); } set { Set(T.PurchaseQuotationStatusTransColumn, value); } }
        }
        #endregion

        #region PurchaseOrderLineMaterials
        /// <summary>
        /// Only a factory is declared for this user table; every call returns a new, separate
        /// table.
        /// </summary>
        public PurchaseOrderLineMaterialsDataTable NewPurchaseOrderLineMaterialsDataTable() { return new PurchaseOrderLineMaterialsDataTable(); }

        public partial class PurchaseOrderLineMaterialsDataTable : BxTypedDataTable<PurchaseOrderLineMaterialsRow>
        {
            public PurchaseOrderLineMaterialsDataTable() : base("PurchaseOrderLineMaterials", "@BXPPURCHASEORDERLINEMATERIALS")
            {
                // The Code column object is not kept, so it is reached by name, row["Code"], and
                // no primary key is declared on this table.
                AddColumn("Code", typeof(string));
                MaterialCodeColumn = AddColumn("U_BXPMaterialCode", typeof(string));
                MaterialNameTransColumn = AddColumn("MaterialNameTrans", typeof(string));
            }
            public DataColumn MaterialCodeColumn { get; private set; }
            public DataColumn MaterialNameTransColumn { get; private set; }
        }

        public partial class PurchaseOrderLineMaterialsRow : BxTypedDataRow
        {
            internal PurchaseOrderLineMaterialsRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseOrderLineMaterialsDataTable T { get { return (PurchaseOrderLineMaterialsDataTable)Table; } }
            /// <summary>
            /// MaterialCode is the stored user field; MaterialNameTrans has no U_ prefix and is not
            /// one of the table's user fields.
            /// </summary>
            public string MaterialCode { get { return Get<string>(T.MaterialCodeColumn); } set { Set(T.MaterialCodeColumn, value); } }
            public string MaterialNameTrans { get { return Get<string>(T.MaterialNameTransColumn); } set { Set(T.MaterialNameTransColumn, value); } }
        }
        #endregion

        #region PurchaseOrderLineProducts
        /// <summary>
        /// Factory for the product counterpart of PurchaseOrderLineMaterials, returning a new table
        /// on every call.
        /// </summary>
        public PurchaseOrderLineProductsDataTable NewPurchaseOrderLineProductsDataTable() { return new PurchaseOrderLineProductsDataTable(); }

        public partial class PurchaseOrderLineProductsDataTable : BxTypedDataTable<PurchaseOrderLineProductsRow>
        {
            public PurchaseOrderLineProductsDataTable() : base("PurchaseOrderLineProducts", "@BXPPURCHASEORDERLINEPRODUCTS")
            {
                AddColumn("Code", typeof(string));
                ProductCodeColumn = AddColumn("U_BXPProductCode", typeof(string));
                ProductNameTransColumn = AddColumn("ProductNameTrans", typeof(string));
            }
            public DataColumn ProductCodeColumn { get; private set; }
            public DataColumn ProductNameTransColumn { get; private set; }
        }

        public partial class PurchaseOrderLineProductsRow : BxTypedDataRow
        {
            internal PurchaseOrderLineProductsRow(DataRowBuilder builder) : base(builder) { }
            private PurchaseOrderLineProductsDataTable T { get { return (PurchaseOrderLineProductsDataTable)Table; } }
            /// <summary>
            /// ProductCode reads and writes U_BXPProductCode; ProductNameTrans is not one of the
            /// table's U_ fields.
            /// </summary>
            public string ProductCode { get { return Get<string>(T.ProductCodeColumn); } set { Set(T.ProductCodeColumn, value); } }
            public string ProductNameTrans { get { return Get<string>(T.ProductNameTransColumn); } set { Set(T.ProductNameTransColumn, value); } }
        }
        #endregion

        #region OutsourcingDeliveryNoteHeader (in memory)
        /// <summary>
        /// Builds the header table of an outsourcing delivery note; each call returns a new,
        /// separate table.
        /// </summary>
        public OutsourcingDeliveryNoteHeaderDataTable NewOutsourcingDeliveryNoteHeaderDataTable() { return new OutsourcingDeliveryNoteHeaderDataTable(); }

        public partial class OutsourcingDeliveryNoteHeaderDataTable : BxTypedDataTable<OutsourcingDeliveryNoteHeaderRow>
        {
            /// <summary>
            /// Passes null where the other tables pass an SAP table name, and every column except
            /// Code and Name ends in Trans, so no column here is named after an SAP field.
            /// </summary>
            public OutsourcingDeliveryNoteHeaderDataTable() : base("OutsourcingDeliveryNoteHeader", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // HasMultipleDocumentsTrans is a bool flag kept next to DocNumberTrans, a single
                // int document number; nothing in this file sets or reads it.
                HasMultipleDocumentsTransColumn = AddColumn("HasMultipleDocumentsTrans", typeof(bool));
                DocNumberTransColumn = AddColumn("DocNumberTrans", typeof(int));
                // IsTransferTrans appears on both the header and the line table, so a line row can
                // carry the flag without looking up its header.
                IsTransferTransColumn = AddColumn("IsTransferTrans", typeof(bool));
                PostingDateTransColumn = AddColumn("PostingDateTrans", typeof(DateTime));
                RemarksTransColumn = AddColumn("RemarksTrans", typeof(string));
                // SalesEmployeeTrans is a string here, while the SAP SlpCode on purchase orders is
                // an int, so moving a value between them needs a conversion.
                SalesEmployeeTransColumn = AddColumn("SalesEmployeeTrans", typeof(string));
                CardCodeTransColumn = AddColumn("CardCodeTrans", typeof(string));
                CardNameTransColumn = AddColumn("CardNameTrans", typeof(string));
                // The ship-to columns street, zip code, city, county and country are separate
                // strings, all of them optional from this constructor's point of view.
                ShipToStreetTransColumn = AddColumn("ShipToStreetTrans", typeof(string));
                ShipToZipCodeTransColumn = AddColumn("ShipToZipCodeTrans", typeof(string));
                ShipToCityTransColumn = AddColumn("ShipToCityTrans", typeof(string));
                ShipToCountyTransColumn = AddColumn("ShipToCountyTrans", typeof(string));
                ShipToCountryTransColumn = AddColumn("ShipToCountryTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn HasMultipleDocumentsTransColumn { get; private set; }
            public DataColumn DocNumberTransColumn { get; private set; }
            public DataColumn IsTransferTransColumn { get; private set; }
            public DataColumn PostingDateTransColumn { get; private set; }
            public DataColumn RemarksTransColumn { get; private set; }
            public DataColumn SalesEmployeeTransColumn { get; private set; }
            public DataColumn CardCodeTransColumn { get; private set; }
            public DataColumn CardNameTransColumn { get; private set; }
            public DataColumn ShipToStreetTransColumn { get; private set; }
            public DataColumn ShipToZipCodeTransColumn { get; private set; }
            public DataColumn ShipToCityTransColumn { get; private set; }
            public DataColumn ShipToCountyTransColumn { get; private set; }
            public DataColumn ShipToCountryTransColumn { get; private set; }
            /// <summary>
            /// Wraps the base NewTypedRow to hand out a header row of the right type; fill it and
            /// then pass it to AddOutsourcingDeliveryNoteHeaderRow, which calls AddTypedRow to put
            /// it into the table.
            /// </summary>
            public OutsourcingDeliveryNoteHeaderRow NewOutsourcingDeliveryNoteHeaderRow() { return NewTypedRow(); }
            public void AddOutsourcingDeliveryNoteHeaderRow(OutsourcingDeliveryNoteHeaderRow row) { AddTypedRow(row); }
        }

        public partial class OutsourcingDeliveryNoteHeaderRow : BxTypedDataRow
        {
            internal OutsourcingDeliveryNoteHeaderRow(DataRowBuilder builder) : base(builder) { }
            private OutsourcingDeliveryNoteHeaderDataTable T { get { return (OutsourcingDeliveryNoteHeaderDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            public bool HasMultipleDocumentsTrans { get { return Get<bool>(T.HasMultipleDocumentsTransColumn); } set { Set(T.HasMultipleDocumentsTransColumn, value); } }
            public int DocNumberTrans { get { return Get<int>(T.DocNumberTransColumn); } set { Set(T.DocNumberTransColumn, value); } }
            public bool IsTransferTrans { get { return Get<bool>(T.IsTransferTransColumn); } set { Set(T.IsTransferTransColumn, value); } }
            public DateTime PostingDateTrans { get { return Get<DateTime>(T.PostingDateTransColumn); } set { Set(T.PostingDateTransColumn, value); } }
            public string RemarksTrans { get { return Get<string>(T.RemarksTransColumn); } set { Set(T.RemarksTransColumn, value); } }
            public string SalesEmployeeTrans { get { return Get<string>(T.SalesEmployeeTransColumn); } set { Set(T.SalesEmployeeTransColumn, value); } }
            public string CardCodeTrans { get { return Get<string>(T.CardCodeTransColumn); } set { Set(T.CardCodeTransColumn, value); } }
            public string CardNameTrans { get { return Get<string>(T.CardNameTransColumn); } set { Set(T.CardNameTransColumn, value); } }
            public string ShipToStreetTrans { get { return Get<string>(T.ShipToStreetTransColumn); } set { Set(T.ShipToStreetTransColumn, value); } }
            public string ShipToZipCodeTrans { get { return Get<string>(T.ShipToZipCodeTransColumn); } set { Set(T.ShipToZipCodeTransColumn, value); } }
            public string ShipToCityTrans { get { return Get<string>(T.ShipToCityTransColumn); } set { Set(T.ShipToCityTransColumn, value); } }
            public string ShipToCountyTrans { get { return Get<string>(T.ShipToCountyTransColumn); } set { Set(T.ShipToCountyTransColumn, value); } }
            public string ShipToCountryTrans { get { return Get<string>(T.ShipToCountryTransColumn); } set { Set(T.ShipToCountryTransColumn, value); } }
        }
        #endregion

        #region OutsourcingDeliveryNoteLine (in memory)
        /// <summary>
        /// Builds the line table of an outsourcing delivery note; each call returns a new, separate
        /// table.
        /// </summary>
        public OutsourcingDeliveryNoteLineDataTable NewOutsourcingDeliveryNoteLineDataTable() { return new OutsourcingDeliveryNoteLineDataTable(); }

        public partial class OutsourcingDeliveryNoteLineDataTable : BxTypedDataTable<OutsourcingDeliveryNoteLineRow>
        {
            /// <summary>
            /// Also passes null for the SAP table name, so these lines, like the header, have no
            /// database table named for them.
            /// </summary>
            public OutsourcingDeliveryNoteLineDataTable() : base("OutsourcingDeliveryNoteLine", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // HeaderCodeTrans is a plain string column; no DataRelation or foreign key to the
                // header table's Code is declared in this constructor.
                HeaderCodeTransColumn = AddColumn("HeaderCodeTrans", typeof(string));
                DocNumberTransColumn = AddColumn("DocNumberTrans", typeof(int));
                IsTransferTransColumn = AddColumn("IsTransferTrans", typeof(bool));
                // LineNumberTrans numbers the line as an int, and DocNumberTrans repeats the
                // document number on each line, mirroring the header's DocNumberTrans.
                LineNumberTransColumn = AddColumn("LineNumberTrans", typeof(int));
                ItemCodeTransColumn = AddColumn("ItemCodeTrans", typeof(string));
                ItemNameTransColumn = AddColumn("ItemNameTrans", typeof(string));
                // QuantityTrans is decimal, with UoMTrans holding the unit of measure as a
                // separate string.
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
                UoMTransColumn = AddColumn("UoMTrans", typeof(string));
                PostingDateTransColumn = AddColumn("PostingDateTrans", typeof(DateTime));
                SalesEmployeeTransColumn = AddColumn("SalesEmployeeTrans", typeof(string));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn HeaderCodeTransColumn { get; private set; }
            public DataColumn DocNumberTransColumn { get; private set; }
            public DataColumn IsTransferTransColumn { get; private set; }
            public DataColumn LineNumberTransColumn { get; private set; }
            public DataColumn ItemCodeTransColumn { get; private set; }
            public DataColumn ItemNameTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            public DataColumn UoMTransColumn { get; private set; }
            public DataColumn PostingDateTransColumn { get; private set; }
            public DataColumn SalesEmployeeTransColumn { get; private set; }
            /// <summary>
            /// Same create-then-add pair as the header table: NewOutsourcingDeliveryNoteLineRow
            /// makes a typed row and AddOutsourcingDeliveryNoteLineRow hands it to AddTypedRow.
            /// </summary>
            public OutsourcingDeliveryNoteLineRow NewOutsourcingDeliveryNoteLineRow() { return NewTypedRow(); }
            public void AddOutsourcingDeliveryNoteLineRow(OutsourcingDeliveryNoteLineRow row) { AddTypedRow(row); }
        }

        public partial class OutsourcingDeliveryNoteLineRow : BxTypedDataRow
        {
            internal OutsourcingDeliveryNoteLineRow(DataRowBuilder builder) : base(builder) { }
            private OutsourcingDeliveryNoteLineDataTable T { get { return (OutsourcingDeliveryNoteLineDataTable)Table; } }
            public string Code { get { return Get<string>(T.CodeColumn); } set { Set(T.CodeColumn, value); } }
            public string Name { get { return Get<string>(T.NameColumn); } set { Set(T.NameColumn, value); } }
            public string HeaderCodeTrans { get { return Get<string>(T.HeaderCodeTransColumn); } set { Set(T.HeaderCodeTransColumn, value); } }
            public int DocNumberTrans { get { return Get<int>(T.DocNumberTransColumn); } set { Set(T.DocNumberTransColumn, value); } }
            public bool IsTransferTrans { get { return Get<bool>(T.IsTransferTransColumn); } set { Set(T.IsTransferTransColumn, value); } }
            public int LineNumberTrans { get { return Get<int>(T.LineNumberTransColumn); } set { Set(T.LineNumberTransColumn, value); } }
            public string ItemCodeTrans { get { return Get<string>(T.ItemCodeTransColumn); } set { Set(T.ItemCodeTransColumn, value); } }
            public string ItemNameTrans { get { return Get<string>(T.ItemNameTransColumn); } set { Set(T.ItemNameTransColumn, value); } }
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
            public string UoMTrans { get { return Get<string>(T.UoMTransColumn); } set { Set(T.UoMTransColumn, value); } }
            public DateTime PostingDateTrans { get { return Get<DateTime>(T.PostingDateTransColumn); } set { Set(T.PostingDateTransColumn, value); } }
            public string SalesEmployeeTrans { get { return Get<string>(T.SalesEmployeeTransColumn); } set { Set(T.SalesEmployeeTransColumn, value); } }
        }
        #endregion

        #region MaterialWaitersReport (in memory)
        public partial class MaterialWaitersReportDataTable : BxTypedDataTable<MaterialWaitersReportRow>
        {
            /// <summary>
            /// Passes null for the SAP table name, like the delivery note tables; no dataset
            /// property or factory method for this table is declared here, so it is reached by
            /// constructing the table class.
            /// </summary>
            public MaterialWaitersReportDataTable() : base("MaterialWaitersReport", null)
            {
                CodeColumn = AddColumn("Code", typeof(string));
                NameColumn = AddColumn("Name", typeof(string));
                // ProductionOrderDocNumTrans and ProductionOrderDocLineTrans are both int and
                // together point at a production order line.
                ProductionOrderDocNumTransColumn = AddColumn("ProductionOrderDocNumTrans", typeof(int));
                // ProdOrderStatusTrans is stored as a string; the row property converts it to and
                // from an enum, so filters and sorts on the column see the string form.
                ProdOrderStatusTransColumn = AddColumn("ProdOrderStatusTrans", typeof(string));
                ProductionOrderDocLineTransColumn = AddColumn("ProductionOrderDocLineTrans", typeof(int));
                OperationBeginDateTransColumn = AddColumn("OperationBeginDateTrans", typeof(DateTime));
                // Begin times are stored with the BxTime type, while begin dates are separate
                // DateTime columns, so one moment is split across two columns.
                OperationBeginTimeTransColumn = AddColumn("OperationBeginTimeTrans", typeof(BxTime));
                ProdOrderBeginDateTransColumn = AddColumn("ProdOrderBeginDateTrans", typeof(DateTime));
                ProdOrderBeginTimeTransColumn = AddColumn("ProdOrderBeginTimeTrans", typeof(BxTime));
                QuantityTransColumn = AddColumn("QuantityTrans", typeof(decimal));
            }
            public DataColumn CodeColumn { get; private set; }
            public DataColumn NameColumn { get; private set; }
            public DataColumn ProductionOrderDocNumTransColumn { get; private set; }
            public DataColumn ProdOrderStatusTransColumn { get; private set; }
            public DataColumn ProductionOrderDocLineTransColumn { get; private set; }
            public DataColumn OperationBeginDateTransColumn { get; private set; }
            public DataColumn OperationBeginTimeTransColumn { get; private set; }
            public DataColumn ProdOrderBeginDateTransColumn { get; private set; }
            public DataColumn ProdOrderBeginTimeTransColumn { get; private set; }
            public DataColumn QuantityTransColumn { get; private set; }
            /// <summary>
            /// Wraps the base NewTypedRow to hand out a typed report row.
            /// </summary>
            public MaterialWaitersReportRow NewMaterialWaitersReportRow() { return NewTypedRow(); }
        }

        public partial class MaterialWaitersReportRow : BxTypedDataRow
        {
            internal MaterialWaitersReportRow(DataRowBuilder builder) : base(builder) { }
            private MaterialWaitersReportDataTable T { get { return (MaterialWaitersReportDataTable)Table; } }
            public int ProductionOrderDocNumTrans { get { return Get<int>(T.ProductionOrderDocNumTransColumn); } set { Set(T.ProductionOrderDocNumTransColumn, value); } }
            /// <summary>
            /// Reads the stored string and turns it into a VVProductionOrderStatusEnum with
            /// VVProductionOrderStatus.ToEnum, and on write stores
            /// VVProductionOrderStatus.ToString(value), so the column always holds what ToString
            /// produces for the enum value.
            /// </summary>
            public VVProductionOrderStatusEnum ProdOrderStatusTrans { get { return VVProductionOrderStatus.ToEnum(Get<string>(T.ProdOrderStatusTransColumn)); } set { Set(T.ProdOrderStatusTransColumn, VVProductionOrderStatus.ToString(value)); } }
            public int ProductionOrderDocLineTrans { get { return Get<int>(T.ProductionOrderDocLineTransColumn); } set { Set(T.ProductionOrderDocLineTransColumn, value); } }
            public DateTime OperationBeginDateTrans { get { return Get<DateTime>(T.OperationBeginDateTransColumn); } set { Set(T.OperationBeginDateTransColumn, value); } }
            /// <summary>
            /// Get&lt;BxTime&gt; and Set move the BxTime value as a whole, matching the
            /// typeof(BxTime) given to AddColumn.
            /// </summary>
            public BxTime OperationBeginTimeTrans { get { return Get<BxTime>(T.OperationBeginTimeTransColumn); } set { Set(T.OperationBeginTimeTransColumn, value); } }
            public DateTime ProdOrderBeginDateTrans { get { return Get<DateTime>(T.ProdOrderBeginDateTransColumn); } set { Set(T.ProdOrderBeginDateTransColumn, value); } }
            public BxTime ProdOrderBeginTimeTrans { get { return Get<BxTime>(T.ProdOrderBeginTimeTransColumn); } set { Set(T.ProdOrderBeginTimeTransColumn, value); } }
            /// <summary>
            /// QuantityTrans is decimal, the same type as the quantity columns of the purchase and
            /// delivery note tables above.
            /// </summary>
            public decimal QuantityTrans { get { return Get<decimal>(T.QuantityTransColumn); } set { Set(T.QuantityTransColumn, value); } }
        }
        #endregion
    }
}
