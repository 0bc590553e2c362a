using System;
using System.Collections.Generic;
using System.Linq;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// The INSERT, UPDATE and DELETE statements of a record, given as (column, value) pairs; the values are written
    /// as the database holds them (Y/N, HHMM, NULL for the null values).
    /// </summary>
    internal static class BxSqlWriter
    {
        /// <summary>Updates the record by its key fields; inserts it when no record was updated.</summary>
        internal static void UpdateOrInsert(Func<string, int> execute, string dbTableName, List<KeyValuePair<string, object>> fields, List<string> keyNames, bool ignoreNulls)
        {
            if (Update(execute, dbTableName, fields, keyNames, ignoreNulls, fields) == 0)
                Insert(execute, dbTableName, fields, ignoreNulls);
        }

        internal static int Insert(Func<string, int> execute, string dbTableName, List<KeyValuePair<string, object>> fields, bool ignoreNulls)
        {
            List<KeyValuePair<string, object>> written = fields.Where(f => !(ignoreNulls && IsNull(f.Value))).ToList();
            return execute("INSERT INTO " + BxCoreUtility.QuoteName(dbTableName)
                + " (" + string.Join(", ", written.Select(f => BxCoreUtility.QuoteName(f.Key))) + ")"
                + " VALUES (" + string.Join(", ", written.Select(f => BxCoreUtility.SQLLiteral(f.Value))) + ")");
        }

        /// <summary>Sets the fields other than the key fields on the record whose key is taken from keyFields; returns the records updated.</summary>
        internal static int Update(Func<string, int> execute, string dbTableName, List<KeyValuePair<string, object>> fields, List<string> keyNames, bool ignoreNulls, List<KeyValuePair<string, object>> keyFields)
        {
            List<KeyValuePair<string, object>> written = fields.Where(f => !Contains(keyNames, f.Key) && !(ignoreNulls && IsNull(f.Value))).ToList();
            if (written.Count == 0) written = fields.Where(f => Contains(keyNames, f.Key)).ToList();
            return execute("UPDATE " + BxCoreUtility.QuoteName(dbTableName)
                + " SET " + string.Join(", ", written.Select(f => BxCoreUtility.QuoteName(f.Key) + " = " + BxCoreUtility.SQLLiteral(f.Value)))
                + " WHERE " + Where(keyNames, keyFields));
        }

        internal static int Delete(Func<string, int> execute, string dbTableName, List<string> keyNames, List<KeyValuePair<string, object>> keyFields)
        {
            return execute("DELETE FROM " + BxCoreUtility.QuoteName(dbTableName) + " WHERE " + Where(keyNames, keyFields));
        }

        private static string Where(List<string> keyNames, List<KeyValuePair<string, object>> fields)
        {
            if (keyNames == null || keyNames.Count == 0) throw new ArgumentException("No key fields given.");
            return string.Join(" AND ", keyNames.Select(k =>
            {
                KeyValuePair<string, object> field = fields.FirstOrDefault(f => string.Equals(f.Key, k, StringComparison.OrdinalIgnoreCase));
                if (field.Key == null) throw new ArgumentException("No value given for the key field " + k + ".");
                return BxCoreUtility.QuoteName(k) + " = " + BxCoreUtility.SQLLiteral(field.Value);
            }));
        }

        private static bool Contains(List<string> names, string name)
        {
            return names.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsNull(object value)
        {
            return BxDataConvert.ToDBValue(value) is DBNull;
        }
    }
}
