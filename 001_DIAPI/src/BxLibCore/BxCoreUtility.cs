using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace BxLibCore
{
    /// <summary>
    /// Helpers that the data access layer calls as BxCoreUtility.X(value) or as value.X().
    /// SQL is written for the company database: identifiers quoted [X] on MSSQL and "X" on HANA (DBTYPE_HANA),
    /// bool values as SAP's 'Y'/'N', times as SAP's HHMM integers, dates as 'yyyy-MM-dd HH:mm:ss'.
    /// </summary>
    public static class BxCoreUtility
    {
        #region Null values
        /// <summary>The int that stands for a database NULL.</summary>
        public const int NULL_Int = int.MinValue;

        /// <summary>The date that stands for a database NULL (SAP's null date).</summary>
        public static readonly DateTime NULL_Date = new DateTime(1899, 12, 30);

        /// <summary>Compares codes as the company database does: case does not matter.</summary>
        public static readonly IEqualityComparer<string> DictionaryEqualityComparer = StringComparer.OrdinalIgnoreCase;

        /// <summary>True when the company database is SAP HANA; follows the server type given to
        /// BxADONETTransaction.AuditSequenceServiceInitialize.</summary>
        public static bool DBTYPE_HANA { get; internal set; }
        #endregion

        #region Empty values
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>True for NULL_Int and 0 ("not given").</summary>
        public static bool IsEmpty(this int value)
        {
            return value == NULL_Int || value == 0;
        }

        /// <summary>True for NULL_Date and DateTime.MinValue.</summary>
        public static bool IsEmpty(this DateTime value)
        {
            return value == NULL_Date || value == DateTime.MinValue;
        }

        /// <summary>Any value: null, DBNull, "", 0, a null date or a null time is empty.</summary>
        public static bool IsEmpty(object value)
        {
            if (value == null || value is DBNull) return true;
            if (value is string) return IsEmpty((string)value);
            if (value is int) return IsEmpty((int)value);
            if (value is DateTime) return IsEmpty((DateTime)value);
            if (value is BxTime) return ((BxTime)value).IsNull();
            if (value is decimal || value is double || value is float || value is long || value is short || value is byte)
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture) == 0m;
            return false;
        }

        public static bool IsNullDate(this DateTime value)
        {
            return value == NULL_Date;
        }

        public static bool IsNullInt(this int value)
        {
            return value == NULL_Int;
        }
        #endregion

        #region SQL literals
        /// <summary>A quoted SQL literal with ' doubled; NULL for null.</summary>
        public static string ToSQLString(this string value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }

        public static string ToSQLString(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>SAP's Y/N.</summary>
        public static string ToSQLString(this bool value)
        {
            return value ? "'Y'" : "'N'";
        }

        public static string ToSQLString(this decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string StringToSQLString(string value)
        {
            return ToSQLString(value);
        }

        public static string IntToSQLString(int value)
        {
            return ToSQLString(value);
        }

        public static string IntToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The SQL text of any value as the database holds it (see BxDataConvert.ToDBValue); a column gives its qualified name.</summary>
        internal static string SQLLiteral(object value)
        {
            if (value is DataColumn) return QDBColumnName((DataColumn)value);
            value = BxDataConvert.ToDBValue(value);
            if (value is DBNull) return "NULL";
            if (value is string) return ToSQLString((string)value);
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is IFormattable && !(value is Guid)) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return ToSQLString(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        #endregion

        #region Names
        /// <summary>The table's name in the database (ExtendedProperties["DBTableName"]), else its TableName.</summary>
        public static string DBTableName(this DataTable table)
        {
            return table.ExtendedProperties["DBTableName"] as string ?? table.TableName;
        }

        public static string QDBTableName(this DataTable table)
        {
            return QuoteName(DBTableName(table));
        }

        /// <summary>The dataset's name of the table, for messages.</summary>
        public static string TableName(DataTable table)
        {
            return table.TableName;
        }

        /// <summary>The bare database column name.</summary>
        public static string DBColumnName(this DataColumn column)
        {
            return column.ColumnName;
        }

        /// <summary>The column qualified by its table, both quoted: [OITM].[ItemCode].</summary>
        public static string QDBColumnName(this DataColumn column)
        {
            if (column.Table == null) return QuoteName(column.ColumnName);
            return QDBTableName(column.Table) + "." + QuoteName(column.ColumnName);
        }

        /// <summary>An identifier quoted for the database type.</summary>
        internal static string QuoteName(string name)
        {
            if (DBTYPE_HANA) return "\"" + name.Replace("\"", "\"\"") + "\"";
            return "[" + name.Replace("]", "]]") + "]";
        }
        #endregion

        #region Columns
        /// <summary>A transient column (name ending in Trans) is never read from or written to the database.</summary>
        public static bool IsTransientColumn(this DataColumn column)
        {
            return column.ColumnName.EndsWith("Trans", StringComparison.Ordinal);
        }

        /// <summary>A column of SAP itself: stored, and not one of the add-on's U_ fields.</summary>
        public static bool IsSBOColumn(this DataColumn column)
        {
            return !IsTransientColumn(column) && !column.ColumnName.StartsWith("U_", StringComparison.Ordinal);
        }

        public static bool IsDateColumn(this DataColumn column)
        {
            return column.DataType == typeof(DateTime);
        }

        public static bool IsTimeColumn(this DataColumn column)
        {
            return column.DataType == typeof(BxTime);
        }

        public static bool IsNumericColumn(this DataColumn column)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>The column's MaxLength, or int.MaxValue when it has no limit (never -1).</summary>
        public static int GetDataColumnMaxLength(DataColumn column)
        {
            return column.MaxLength > 0 ? column.MaxLength : int.MaxValue;
        }
        #endregion

        #region Clauses
        /// <summary>column = value (a null value gives "= NULL", which also serves in a SET list).</summary>
        public static string ClauseEQ(this DataColumn column, object value)
        {
            return Compare(column, "=", value);
        }

        /// <summary>column = other column, both qualified (joins, or the self-assignment of a SET list).</summary>
        public static string ClauseEQ(this DataColumn column, DataColumn other)
        {
            return Compare(column, "=", other);
        }

        /// <summary>column differs from value; a NULL in the column differs too.</summary>
        public static string ClauseNE(this DataColumn column, object value)
        {
            if (value == null || value is DBNull) return ClauseIsNotNull(column);
            return "(" + Compare(column, "<>", value) + " OR " + ClauseIsNull(column) + ")";
        }

        public static string ClauseGT(this DataColumn column, object value)
        {
            return Compare(column, ">", value);
        }

        public static string ClauseGE(this DataColumn column, object value)
        {
            return Compare(column, ">=", value);
        }

        public static string ClauseLT(this DataColumn column, object value)
        {
            return Compare(column, "<", value);
        }

        public static string ClauseLE(this DataColumn column, object value)
        {
            return Compare(column, "<=", value);
        }

        public static string ClauseIsNull(this DataColumn column)
        {
            return QDBColumnName(column) + " IS NULL";
        }

        public static string ClauseIsNotNull(this DataColumn column)
        {
            return QDBColumnName(column) + " IS NOT NULL";
        }

        public static string ClauseIN<T>(this DataColumn column, IEnumerable<T> values)
        {
            List<string> literals = values.Select(v => SQLLiteral(v)).ToList();
            if (literals.Count == 0) return "1 = 0";
            return QDBColumnName(column) + " IN (" + string.Join(", ", literals) + ")";
        }

        public static string ClauseIN(this DataColumn column, params object[] values)
        {
            return ClauseIN<object>(column, values);
        }

        /// <summary>from &lt;= column &lt;= to; an empty bound (null, "", 0, null date) is left open.</summary>
        public static string ClauseRange(this DataColumn column, object from, object to)
        {
            return ClauseRange(QDBColumnName(column), from, to);
        }

        /// <summary>from &lt;= expression &lt;= to; an empty bound (null, "", 0, null date) is left open.</summary>
        public static string ClauseRange(string expression, object from, object to)
        {
            bool hasFrom = !IsEmpty(from), hasTo = !IsEmpty(to);
            if (hasFrom && hasTo) return "(" + expression + " >= " + SQLLiteral(from) + " AND " + expression + " <= " + SQLLiteral(to) + ")";
            if (hasFrom) return expression + " >= " + SQLLiteral(from);
            if (hasTo) return expression + " <= " + SQLLiteral(to);
            return "1 = 1";
        }

        /// <summary>The unqualified column = value, for the SET list of an UPDATE.</summary>
        public static string ClauseEQForUpdate(this DataColumn column, object value)
        {
            return QuoteName(column.ColumnName) + " = " + SQLLiteral(value);
        }

        private static string Compare(DataColumn column, string op, object value)
        {
            return QDBColumnName(column) + " " + op + " " + SQLLiteral(value);
        }
        #endregion

        #region Parsing and conversion
        public static int IntParse(this string value)
        {
            return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static bool IntParseable(string value)
        {
            int result;
            return value != null && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>Any number (int, long, decimal, …) or numeric text as int; null and DBNull give 0.</summary>
        public static int ToInt(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Any number or numeric text as decimal; null and DBNull give 0.</summary>
        public static decimal ToDecimal(object value)
        {
            return value == null || value is DBNull ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        public static decimal DoubleToDecimal(double value)
        {
            return (decimal)value;
        }

        public static double DecimalToDouble(this decimal value)
        {
            return (double)value;
        }

        private static readonly string[] theDateFormats =
        {
            "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyyMMdd", "yyyyMMdd HH:mm:ss"
        };

        /// <summary>Reads what DateToString writes (and the database's date texts); "" or null give NULL_Date; other text throws.</summary>
        public static DateTime DateParse(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0) return NULL_Date;
            DateTime result;
            if (DateTime.TryParseExact(value.Trim(), theDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return result;
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>yyyy-MM-dd, with HH:mm:ss when the time of day is not midnight; NULL_Date gives "".</summary>
        public static string DateToString(DateTime value)
        {
            if (value == NULL_Date) return "";
            return value.ToString(value.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The date's day at the time's hour and minute (a null time: midnight).</summary>
        public static DateTime JoinDateTimeComposite(DateTime date, BxTime time)
        {
            DateTime day = date.Date;
            return time.IsNull() ? day : day.AddHours(time.Hour).AddMinutes(time.Minute);
        }

        /// <summary>Base64 of the text's UTF-8 bytes (HTTP Basic authentication).</summary>
        public static string EncodeTo64(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
        }
        #endregion

        #region Rows
        /// <summary>Copies the values of the columns that both rows have (by name) into target; returns target.</summary>
        public static DataRow CloneRow(DataRow source, DataRow target)
        {
            foreach (DataColumn column in target.Table.Columns)
            {
                if (column.ReadOnly || column.Expression.Length > 0 || !source.Table.Columns.Contains(column.ColumnName)) continue;
                target[column] = source[column.ColumnName];
            }
            return target;
        }

        /// <summary>Copies all values by position (both rows must have the same columns); returns target.</summary>
        public static DataRow CloneRowUnsafe(DataRow source, DataRow target)
        {
            target.ItemArray = source.ItemArray;
            return target;
        }
        #endregion

        #region Debugging
        public static void DebugWriteLine(string text)
        {
            Debug.WriteLine(text);
        }

        /// <summary>The callers of the calling method, "Type.Method &lt;- Type.Method …", at most 254 characters.</summary>
        public static string GetCallChain()
        {
            StackFrame[] frames = new StackTrace(1, false).GetFrames() ?? new StackFrame[0];
            List<string> names = new List<string>();
            foreach (StackFrame frame in frames)
            {
                MethodBase method = frame.GetMethod();
                if (method == null) continue;
                names.Add((method.DeclaringType != null ? method.DeclaringType.Name + "." : "") + method.Name);
            }
            string chain = string.Join(" <- ", names);
            return chain.Length > 254 ? chain.Substring(0, 254) : chain;
        }
        #endregion

        #region SQL text
        private static readonly Regex theBracketNames = new Regex(@"'(?:[^']|'')*'|\[([^\]]*)\]");

        /// <summary>SQL to be kept in SAP (user queries): trimmed, and on HANA its [X] identifiers written "X".</summary>
        public static string PrepareSql(string sql)
        {
            if (sql == null) return null;
            sql = sql.Trim();
            if (!DBTYPE_HANA) return sql;
            return theBracketNames.Replace(sql, m => m.Groups[1].Success ? "\"" + m.Groups[1].Value + "\"" : m.Value);
        }
        #endregion
    }
}
