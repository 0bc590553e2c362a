using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BxLibCore;

namespace BxPPSDataSets
{
    /// <summary>
    /// The add-on's typed DataSet: one typed table for each SAP table and user table that the add-on reads or writes,
    /// and the in-memory request tables of the DI documents. A column's ColumnName is its database column name;
    /// a transient column (…Trans) is never read from or written to the database.
    /// </summary>
    public partial class BxPPSDataSet : DataSet
    {
        #region Variables
        private static BxPPSDataSet theMe;
        private readonly Dictionary<Type, DataTable> myTables = new Dictionary<Type, DataTable>();
        #endregion

        public BxPPSDataSet()
        {
            DataSetName = "BxPPSDataSet";
            // Every non-abstract nested DataTable type is created once here and registered in both
            // Tables and myTables, so Table<T>() returns that same instance. Abstract types are
            // skipped because Activator cannot create them.
            foreach (Type t in GetType().GetNestedTypes())
                if (typeof(DataTable).IsAssignableFrom(t) && !t.IsAbstract) Tables.Add(myTables[t] = (DataTable)Activator.CreateInstance(t));
        }

        /// <summary>The dataset whose tables describe the database.</summary>
        public static BxPPSDataSet Me
        {
            // The dataset is built on first access, and every later call returns that same
            // instance.
            get { return theMe ?? (theMe = new BxPPSDataSet()); }
        }

        /// <summary>
        /// A null table is ignored. Otherwise the rows are cleared before the table is disposed.
        /// </summary>
        public static void ClearDisposeNullDataTable(DataTable table)
        {
            if (table == null) return;
            table.Clear();
            table.Dispose();
        }

        /// <summary>This dataset's table of type T.</summary>
        protected T Table<T>() where T : DataTable, new()
        {
            DataTable table;
            // A table type that is not nested in this dataset is created and added to Tables the
            // first time it is requested, and is reused after that.
            if (!myTables.TryGetValue(typeof(T), out table))
            {
                myTables[typeof(T)] = table = new T();
                Tables.Add(table);
            }
            return (T)table;
        }
    }

    /// <summary>
    /// The plumbing that every typed table of BxPPSDataSet shares.
    /// </summary>
    public abstract class BxTypedDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        /// <summary>dbTableName is the table's name in the database, or null for an in-memory table.</summary>
        protected BxTypedDataTable(string tableName, string dbTableName)
        {
            TableName = tableName;
            // An in-memory table gets no DBTableName extended property, so its absence is what
            // marks it as in-memory.
            if (dbTableName != null) ExtendedProperties["DBTableName"] = dbTableName;
        }

        /// <summary>Adds a column under its database column name (a transient column: under its name, ending in Trans).</summary>
        protected DataColumn AddColumn(string columnName, Type type)
        {
            return Columns.Add(columnName, type);
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        protected TRow NewTypedRow()
        {
            return (TRow)NewRow();
        }

        protected void AddTypedRow(TRow row)
        {
            Rows.Add(row);
        }

        protected TRow FindTypedRow(params object[] key)
        {
            return (TRow)Rows.Find(key);
        }

        /// <summary>A null value is stored as NULL in every column, as a string column does (the DAL copies reader values, a NULL as null).</summary>
        protected override void OnColumnChanging(DataColumnChangeEventArgs e)
        {
            // A null proposed value becomes DBNull.Value before the base check, so a column of any
            // type accepts null as NULL.
            if (e.ProposedValue == null) e.ProposedValue = DBNull.Value;
            base.OnColumnChanging(e);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // NonPublic is needed because a row's builder constructor may be protected, as
            // BxTypedDataRow's is. TRow must declare a constructor that takes a DataRowBuilder.
            return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        protected override DataTable CreateInstance()
        {
            // The concrete table type needs a public parameterless constructor, or Clone fails
            // here.
            return (DataTable)Activator.CreateInstance(GetType());
        }

        /// <summary>An empty table of this type: its constructor gives the whole schema, and the typed column properties stay bound.</summary>
        public override DataTable Clone()
        {
            return CreateInstance();
        }
    }

    /// <summary>
    /// The plumbing that every typed row of BxPPSDataSet shares.
    /// </summary>
    public abstract class BxTypedDataRow : DataRow, BxIDataRow
    {
        protected BxTypedDataRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        /// <summary>The column's value; for a database NULL the null value of its type: BxCoreUtility.NULL_Int,
        /// BxCoreUtility.NULL_Date, a null BxTime, a null string, 0 or false.</summary>
        protected T Get<T>(DataColumn column)
        {
            object value = this[column];
            // A non-NULL value is cast straight to T, so T must match the column's DataType. For
            // example, Get<int> on a decimal column throws InvalidCastException.
            if (!(value is DBNull)) return (T)value;
            if (typeof(T) == typeof(int)) return (T)(object)BxCoreUtility.NULL_Int;
            if (typeof(T) == typeof(DateTime)) return (T)(object)BxCoreUtility.NULL_Date;
            if (typeof(T) == typeof(BxTime)) return (T)(object)new BxTime();
            // Any other T gets its default: null for a string or reference type, 0 for decimal or
            // an enum, and false for bool.
            return default(T);
        }

        protected void Set(DataColumn column, object value)
        {
            this[column] = value;
        }

        string BxIDataRow.Code
        {
            // Null when the table has no Code column or the value is NULL.
            get { return Table.Columns.Contains("Code") && !IsNull("Code") ? (string)this["Code"] : null; }
        }
    }
}
