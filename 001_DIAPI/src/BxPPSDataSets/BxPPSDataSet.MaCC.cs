/*
 * Declares the typed tables for manufacturing cost calculation data on the shared dataset: cost
 * amounts, cost schemas with their lines, and price schemas with their lines. Each table
 * constructor adds its columns through AddColumn and keeps the returned DataColumn in a property
 * with a private setter, so the set of columns is fixed once the table exists. Each dataset
 * property gets its table through the base Table<T>() call. Each row type only passes the
 * DataRowBuilder on to the base row. No DataRelation or foreign-key constraint is declared, so
 * callers must match lines to their schema by comparing code values.
 */
using System.Data;

namespace BxPPSDataSets
{
    /// <summary>
    /// The manufacturing cost calculation's user tables (cost amounts, cost and price schemas).
    /// </summary>
    public partial class BxPPSDataSet
    {
        #region MaCCCostAmount
        public MaCCCostAmountDataTable MaCCCostAmount { get { return Table<MaCCCostAmountDataTable>(); } }

        public partial class MaCCCostAmountDataTable : BxTypedDataTable<MaCCCostAmountRow>
        {
            /// <summary>
            /// The first base argument is the table's name in the dataset and the second is the
            /// user-table name; the column names added below are that table's field names.
            /// </summary>
            public MaCCCostAmountDataTable() : base("MaCCCostAmount", "@BXPMACCCOSTAMOUNT")
            {
                // Code is in the schema but is held in no property, so code that needs it must
                // look it up by name in Columns. No primary key is set, so duplicate or null Code
                // values are accepted.
                AddColumn("Code", typeof(string));
                CostTypeColumn = AddColumn("U_BXPCostType", typeof(string));
                ProductTreeOperationColumn = AddColumn("U_BXPProductTreeOperation", typeof(string));
                ManufacturingOperationColumn = AddColumn("U_BXPManufacturingOperation", typeof(string));
            }
            public DataColumn CostTypeColumn { get; private set; }
            public DataColumn ProductTreeOperationColumn { get; private set; }
            public DataColumn ManufacturingOperationColumn { get; private set; }
        }

        public partial class MaCCCostAmountRow : BxTypedDataRow
        {
            internal MaCCCostAmountRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region MaCCCostSchema
        public MaCCCostSchemaDataTable MaCCCostSchema { get { return Table<MaCCCostSchemaDataTable>(); } }

        public partial class MaCCCostSchemaDataTable : BxTypedDataTable<MaCCCostSchemaRow>
        {
            public MaCCCostSchemaDataTable() : base("MaCCCostSchema", "@BXPMACCCOSTSCHEMA")
            {
                CodeColumn = AddColumn("Code", typeof(string));
                // Setting PrimaryKey makes the DataTable reject a second row with the same Code or
                // a row with a null Code. It also lets DataRowCollection.Find look rows up by
                // Code.
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
        }

        public partial class MaCCCostSchemaRow : BxTypedDataRow
        {
            internal MaCCCostSchemaRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region MaCCCostSchemaLine
        public MaCCCostSchemaLineDataTable MaCCCostSchemaLine { get { return Table<MaCCCostSchemaLineDataTable>(); } }

        public partial class MaCCCostSchemaLineDataTable : BxTypedDataTable<MaCCCostSchemaLineRow>
        {
            public MaCCCostSchemaLineDataTable() : base("MaCCCostSchemaLine", "@BXPMACCCOSTSCHEMALINE")
            {
                // As with cost amounts, Code has no property and no key. Several lines can
                // therefore carry the same schema code in U_BXPCostSchema.
                AddColumn("Code", typeof(string));
                CostSchemaColumn = AddColumn("U_BXPCostSchema", typeof(string));
                // There are ten fixed cost-type slots, numbered 0 through 9, so one line holds at
                // most ten cost types. An eleventh slot would need both a column here and a
                // matching property below.
                CostType0Column = AddColumn("U_BXPCostType0", typeof(string));
                CostType1Column = AddColumn("U_BXPCostType1", typeof(string));
                CostType2Column = AddColumn("U_BXPCostType2", typeof(string));
                CostType3Column = AddColumn("U_BXPCostType3", typeof(string));
                CostType4Column = AddColumn("U_BXPCostType4", typeof(string));
                CostType5Column = AddColumn("U_BXPCostType5", typeof(string));
                CostType6Column = AddColumn("U_BXPCostType6", typeof(string));
                CostType7Column = AddColumn("U_BXPCostType7", typeof(string));
                CostType8Column = AddColumn("U_BXPCostType8", typeof(string));
                CostType9Column = AddColumn("U_BXPCostType9", typeof(string));
            }
            public DataColumn CostSchemaColumn { get; private set; }
            public DataColumn CostType0Column { get; private set; }
            public DataColumn CostType1Column { get; private set; }
            public DataColumn CostType2Column { get; private set; }
            public DataColumn CostType3Column { get; private set; }
            public DataColumn CostType4Column { get; private set; }
            public DataColumn CostType5Column { get; private set; }
            public DataColumn CostType6Column { get; private set; }
            public DataColumn CostType7Column { get; private set; }
            public DataColumn CostType8Column { get; private set; }
            public DataColumn CostType9Column { get; private set; }
        }

        public partial class MaCCCostSchemaLineRow : BxTypedDataRow
        {
            internal MaCCCostSchemaLineRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region MaCCPriceSchema
        public MaCCPriceSchemaDataTable MaCCPriceSchema { get { return Table<MaCCPriceSchemaDataTable>(); } }

        public partial class MaCCPriceSchemaDataTable : BxTypedDataTable<MaCCPriceSchemaRow>
        {
            public MaCCPriceSchemaDataTable() : base("MaCCPriceSchema", "@BXPMACCPRICESCHEMA")
            {
                // This is the same key rule as the cost schema table: each Code must be unique and
                // non-null.
                CodeColumn = AddColumn("Code", typeof(string));
                PrimaryKey = new[] { CodeColumn };
            }
            public DataColumn CodeColumn { get; private set; }
        }

        public partial class MaCCPriceSchemaRow : BxTypedDataRow
        {
            internal MaCCPriceSchemaRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion

        #region MaCCPriceSchemaLine
        public MaCCPriceSchemaLineDataTable MaCCPriceSchemaLine { get { return Table<MaCCPriceSchemaLineDataTable>(); } }

        public partial class MaCCPriceSchemaLineDataTable : BxTypedDataTable<MaCCPriceSchemaLineRow>
        {
            public MaCCPriceSchemaLineDataTable() : base("MaCCPriceSchemaLine", "@BXPMACCPRICESCHEMALINE")
            {
                // Lines carry only their own Code and the price schema code. Without a key,
                // repeated lines are not rejected.
                AddColumn("Code", typeof(string));
                PriceSchemaColumn = AddColumn("U_BXPPriceSchema", typeof(string));
            }
            public DataColumn PriceSchemaColumn { get; private set; }
        }

        public partial class MaCCPriceSchemaLineRow : BxTypedDataRow
        {
            internal MaCCPriceSchemaLineRow(DataRowBuilder builder) : base(builder) { }
        }
        #endregion
    }
}
