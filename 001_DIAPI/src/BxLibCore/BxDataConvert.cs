using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace BxLibCore
{
    /// <summary>
    /// The conversions between the values of the typed tables and the values of the company database,
    /// shared by the ADO.NET and the DI API data access: bool is SAP's 'Y'/'N', BxTime is SAP's HHMM integer,
    /// NULL_Date, NULL_Int and a null BxTime are NULL.
    /// </summary>
    internal static class BxDataConvert
    {
        #region To the database
        /// <summary>The value as the database holds it; DBNull for every kind of null.</summary>
        internal static object ToDBValue(object value)
        {
            // null and DBNull both become DBNull, so callers need not tell them apart.
            if (value == null || value is DBNull) return DBNull.Value;
            if (value is bool) return (bool)value ? "Y" : "N";
            // A set time becomes its HHMM integer: 09:30 is written as 930.
            if (value is BxTime) return ((BxTime)value).IsNull() ? (object)DBNull.Value : ((BxTime)value).SBOInternalFormatInteger;
            // Both NULL_Date and DateTime.MinValue (an unset DateTime) mean no date and are
            // written as NULL.
            if (value is DateTime) return (DateTime)value == BxCoreUtility.NULL_Date || (DateTime)value == DateTime.MinValue ? (object)DBNull.Value : value;
            // Only the NULL_Int sentinel becomes NULL; 0 and every other int are written
            // unchanged.
            if (value is int) return (int)value == BxCoreUtility.NULL_Int ? (object)DBNull.Value : value;
            // Enums are stored as their integer value.
            if (value is Enum) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            return value;
        }
        #endregion

        #region From the database
        /// <summary>A database value for a column of the given type (Y/N to bool, HHMM to BxTime, numbers to the type).</summary>
        internal static object FromDBValue(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            // bool and BxTime come first because the database holds 'Y'/'N' and HHMM integers,
            // which never pass the IsInstanceOfType test below.
            if (type == typeof(bool)) return AsBool(value);
            if (type == typeof(BxTime))
            {
                BxTime time = AsTime(value);
                return time.IsNull() ? (object)DBNull.Value : time;
            }
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return AsString(value);
            if (type == typeof(DateTime)) return AsDate(value);
            // Enum.ToObject needs an integral value, so the value is first converted to the enum's
            // underlying type; a decimal 2 becomes the member whose value is 2.
            if (type.IsEnum) return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        internal static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        internal static string AsString(object value)
        {
            if (IsNull(value)) return null;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static int AsInt(object value)
        {
            // An empty string reads as 0, like NULL; other non-numeric text throws a
            // FormatException from Convert.
            return IsNull(value) || "".Equals(value) ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        internal static short AsShort(object value)
        {
            return IsNull(value) || "".Equals(value) ? (short)0 : Convert.ToInt16(value, CultureInfo.InvariantCulture);
        }

        internal static decimal AsDecimal(object value)
        {
            return IsNull(value) || "".Equals(value) ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        internal static double AsDouble(object value)
        {
            return IsNull(value) || "".Equals(value) ? 0d : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>SAP's 'Y' (also true, 1, "1", "true") is true; anything else false.</summary>
        internal static bool AsBool(object value)
        {
            if (IsNull(value)) return false;
            if (value is bool) return (bool)value;
            if (value is string || value is char)
            {
                string text = value.ToString().Trim();
                return text.Equals("Y", StringComparison.OrdinalIgnoreCase) || text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            // Any other type counts as true when it is a nonzero number, so 1 and -1 are both
            // true. A non-numeric type throws.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0m;
        }

        /// <summary>A date; NULL gives NULL_Date.</summary>
        internal static DateTime AsDate(object value)
        {
            if (IsNull(value)) return BxCoreUtility.NULL_Date;
            if (value is DateTime) return (DateTime)value;
            return BxCoreUtility.DateParse(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>A time from SAP's HHMM integer (or "HH:mm" text); NULL gives the null time.</summary>
        internal static BxTime AsTime(object value)
        {
            if (IsNull(value)) return new BxTime();
            if (value is BxTime) return (BxTime)value;
            // DateTime and TimeSpan keep only hours and minutes. A TimeSpan of 1.02:30 gives
            // 02:30.
            if (value is DateTime) return new BxTime(((DateTime)value).Hour, ((DateTime)value).Minute);
            if (value is TimeSpan) return new BxTime(((TimeSpan)value).Hours, ((TimeSpan)value).Minutes);
            string text = value as string;
            if (text != null)
            {
                text = text.Trim();
                // Blank text is the null time, like NULL.
                if (text.Length == 0) return new BxTime();
                int colon = text.IndexOf(':');
                // The two characters after the colon are the minute, so "9:30" and "09:30:00" both
                // give 09:30. "9:5" throws because there is only one character after the colon.
                if (colon > 0) return new BxTime(int.Parse(text.Substring(0, colon), CultureInfo.InvariantCulture), int.Parse(text.Substring(colon + 1, 2), CultureInfo.InvariantCulture));
            }
            // Anything else is read as HHMM, including colon-free text: "930" gives 09:30. A
            // negative value gives the null time. 2460 throws because its hour is 24.
            return new BxTime(Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }
        #endregion

        #region Tables
        /// <summary>SELECT [TOP n] * FROM the table's database table [WHERE filter] [ORDER BY orderBy].</summary>
        internal static string SelectSql(DataTable table, string filter, string orderBy, int top)
        {
            // A top of 0 or less leaves TOP out. filter and orderBy are inserted as given.
            string sql = "SELECT " + (top > 0 ? "TOP " + top.ToString(CultureInfo.InvariantCulture) + " " : "") + "* FROM " + BxCoreUtility.QDBTableName(table);
            // A filter of only whitespace counts as no filter; the same holds for orderBy below.
            if (!string.IsNullOrEmpty(filter) && filter.Trim().Length > 0) sql += " WHERE " + filter;
            if (!string.IsNullOrEmpty(orderBy) && orderBy.Trim().Length > 0) sql += " ORDER BY " + orderBy;
            return sql;
        }

        /// <summary>
        /// Loads records into the table: each field goes into the stored column of the same name (case ignored),
        /// converted to its type; fields the table lacks are ignored, transient columns stay empty.
        /// A record whose primary key is already in the table updates that row. Returns the number of records.
        /// </summary>
        internal static int LoadRows(DataTable table, IList<string> names, IEnumerable<object[]> records)
        {
            // columns[i] is the table column for record field i; it stays null for a field the
            // table lacks, for a transient column, and for a repeated match.
            DataColumn[] columns = new DataColumn[names.Count];
            HashSet<DataColumn> used = new HashSet<DataColumn>();
            for (int i = 0; i < names.Count; i++)
            {
                DataColumn column = table.Columns.Contains(names[i]) ? table.Columns[names[i]] : null;
                // Columns.Contains ignores case. When two field names reach the same column, only
                // the first one fills it.
                if (column != null && !column.IsTransientColumn() && used.Add(column)) columns[i] = column;
            }

            int count = 0;
            // BeginLoadData suspends notifications, index upkeep and constraints. EndLoadData runs
            // in finally, so they return even when a conversion throws. Constraint violations
            // surface there.
            table.BeginLoadData();
            try
            {
                foreach (object[] record in records)
                {
                    // Every record gets a fresh array. Columns the record does not fill stay null,
                    // and LoadDataRow gives them the column default.
                    object[] values = new object[table.Columns.Count];
                    for (int i = 0; i < columns.Length; i++)
                        if (columns[i] != null) values[columns[i].Ordinal] = FromDBValue(record[i], columns[i].DataType);
                    // true accepts the changes, so loaded rows are Unchanged. When the table has a
                    // primary key, a row with a matching key is updated instead of added.
                    table.LoadDataRow(values, true);
                    count++;
                }
            }
            finally
            {
                table.EndLoadData();
            }
            return count;
        }

        /// <summary>The columns that identify a row: the primary key, else Code, else SAP's DocEntry (and LineNum).</summary>
        internal static DataColumn[] KeyColumns(DataTable table)
        {
            // Fallback order: declared primary key, then Code, then DocEntry with LineNum when
            // both exist. A table with none of these throws.
            if (table.PrimaryKey.Length > 0) return table.PrimaryKey;
            if (table.Columns.Contains("Code")) return new[] { table.Columns["Code"] };
            if (table.Columns.Contains("DocEntry"))
            {
                if (table.Columns.Contains("LineNum")) return new[] { table.Columns["DocEntry"], table.Columns["LineNum"] };
                return new[] { table.Columns["DocEntry"] };
            }
            throw new InvalidOperationException("Table " + table.TableName + " has no key column.");
        }
        #endregion
    }
}
