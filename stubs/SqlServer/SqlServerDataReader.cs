// Stands in for SQL Server, which can't be had here: this ADO.NET provider hands on to SQLite (Mono.Data.Sqlite).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// The records of a statement, with the .NET types that SQL Server's client gives. A column of a table has the type
    /// of its declared SQL Server type (int: int, smallint: short, numeric: decimal, datetime: DateTime, nvarchar/char: string,
    /// float: double). A computed column (COUNT(*), SUM(..), MIN(..), CASE ..) has no declared type; its values give
    /// int for whole numbers (long beyond int), decimal for other numbers, DateTime for date text, else string.
    /// </summary>
    public sealed class SqlServerDataReader : DbDataReader
    {
        #region Variables
        private static readonly string[] theDateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd" };

        private SqliteCommand myCommand;
        private SqliteDataReader myReader;
        private SqlServerConnection myConnectionToClose;
        private bool[] myComputed;
        #endregion

        internal SqlServerDataReader(SqliteCommand command, SqliteDataReader reader, SqlServerConnection connectionToClose)
        {
            myCommand = command;
            myReader = reader;
            myConnectionToClose = connectionToClose;
        }

        #region Records
        public override bool Read()
        {
            return myReader.Read();
        }

        public override bool NextResult()
        {
            myComputed = null;
            return myReader.NextResult();
        }

        public override void Close()
        {
            if (myCommand == null) return;
            myReader.Close();
            myCommand.Dispose();
            myCommand = null;
            if (myConnectionToClose != null) myConnectionToClose.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return myReader.FieldCount; }
        }

        public override bool HasRows
        {
            get { return myReader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return myCommand == null; }
        }

        public override int RecordsAffected
        {
            get { return myReader.RecordsAffected; }
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }
        #endregion

        #region Columns
        public override string GetName(int ordinal)
        {
            return myReader.GetName(ordinal);
        }

        /// <summary>The column of that name: exact first, then with case ignored.</summary>
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (GetName(i) == name) return i;
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override Type GetFieldType(int ordinal)
        {
            Type type = myReader.GetFieldType(ordinal);
            if (!IsComputed(ordinal)) return type;
            if (type == typeof(long)) return typeof(int);
            if (type == typeof(double)) return typeof(decimal);
            // The type of a computed text column here depends on the current record's value,
            // whereas SqlClient gives one fixed type per column.
            if (type == typeof(string) && Computed(myReader.GetValue(ordinal)) is DateTime) return typeof(DateTime);
            return type;
        }

        public override string GetDataTypeName(int ordinal)
        {
            if (!IsComputed(ordinal)) return myReader.GetDataTypeName(ordinal);
            Type type = GetFieldType(ordinal);
            return type == typeof(int) ? "int" : type == typeof(long) ? "bigint" : type == typeof(decimal) ? "decimal"
                : type == typeof(DateTime) ? "datetime" : "nvarchar";
        }

        /// <summary>The schema that SQLite gives, with the types of the computed columns as GetFieldType gives them.</summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = myReader.GetSchemaTable();
            if (schema != null && schema.Columns.Contains("DataType"))
                for (int i = 0; i < schema.Rows.Count && i < FieldCount; i++)
                    if (IsComputed(i)) schema.Rows[i]["DataType"] = GetFieldType(i);
            return schema;
        }

        private bool IsComputed(int ordinal)
        {
            if (myComputed == null)
            {
                myComputed = new bool[FieldCount];
                for (int i = 0; i < myComputed.Length; i++) myComputed[i] = string.IsNullOrEmpty(myReader.GetDataTypeName(i));
            }
            return myComputed[ordinal];
        }

        /// <summary>A computed value as SQL Server would type it: whole numbers int, other numbers decimal, date text DateTime.</summary>
        private static object Computed(object value)
        {
            if (value is long)
            {
                long number = (long)value;
                return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : value;
            }
            // A computed floating value becomes decimal here, where SqlClient gives double for a
            // float expression such as SUM over a float column.
            if (value is double)
            {
                double number = (double)value;
                return Math.Abs(number) < 7.9e28 ? (object)(decimal)number : value;
            }
            DateTime date;
            string text = value as string;
            if (text != null && text.Length >= 10 && char.IsDigit(text[0])
                && DateTime.TryParseExact(text, theDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) return date;
            return value;
        }
        #endregion

        #region Values
        public override object GetValue(int ordinal)
        {
            object value = myReader.GetValue(ordinal);
            return IsComputed(ordinal) ? Computed(value) : value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool IsDBNull(int ordinal)
        {
            return myReader.IsDBNull(ordinal);
        }

        /// <summary>The value, which must not be NULL (as SQL Server's client requires of its typed getters).</summary>
        private object NotNull(int ordinal)
        {
            object value = GetValue(ordinal);
            if (value is DBNull) throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.");
            return value;
        }

        /// <summary>
        /// These getters convert whatever value they find, where SqlClient's typed getters throw
        /// InvalidCastException when the column's type differs, such as GetInt32 on a bigint
        /// column.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(NotNull(ordinal), CultureInfo.InvariantCulture); }
        /// <summary>
        /// SqlClient's SqlDataReader throws NotSupportedException from GetChar; this stub gives the
        /// first character of the value's text.
        /// </summary>
        public override char GetChar(int ordinal) { return Convert.ToString(NotNull(ordinal), CultureInfo.InvariantCulture)[0]; }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(NotNull(ordinal), CultureInfo.InvariantCulture); }
        public override string GetString(int ordinal) { return Convert.ToString(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override DateTime GetDateTime(int ordinal)
        {
            object value = NotNull(ordinal);
            return value is DateTime ? (DateTime)value
                : DateTime.ParseExact(Convert.ToString(value, CultureInfo.InvariantCulture), theDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        public override Guid GetGuid(int ordinal)
        {
            object value = NotNull(ordinal);
            return value is Guid ? (Guid)value : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return myReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return myReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }
        #endregion
    }
}
