/*
 * Gives data access modules short wrappers that pass each call unchanged to the matching
 * BxCoreUtility SQL helper, so identifier quoting follows BxCoreUtility.DBTYPE_HANA. ClauseEQ with
 * a value is public static and can be called without an instance. The other wrappers are protected
 * instance members that only subclasses can call.
 */
using System.Data;

namespace BxLibCore
{
    /// <summary>
    /// Base of the data access modules: the SQL helpers that they call unqualified, as base.X or as BxModuleBase.X.
    /// </summary>
    public class BxModuleBase
    {
        /// <summary>column = value (qualified column, literal per type).</summary>
        public static string ClauseEQ(DataColumn column, object value)
        {
            return BxCoreUtility.ClauseEQ(column, value);
        }

        /// <summary>column = other column, both qualified.</summary>
        protected string ClauseEQ(DataColumn column, DataColumn other)
        {
            return BxCoreUtility.ClauseEQ(column, other);
        }

        protected string ClauseNE(DataColumn column, object value)
        {
            // A null or DBNull value gives IS NOT NULL. Any other value also matches rows where
            // the column is NULL.
            return BxCoreUtility.ClauseNE(column, value);
        }

        protected string ClauseGT(DataColumn column, object value)
        {
            return BxCoreUtility.ClauseGT(column, value);
        }

        protected string ClauseGE(DataColumn column, object value)
        {
            return BxCoreUtility.ClauseGE(column, value);
        }

        protected string ClauseLT(DataColumn column, object value)
        {
            return BxCoreUtility.ClauseLT(column, value);
        }

        protected string ClauseLE(DataColumn column, object value)
        {
            return BxCoreUtility.ClauseLE(column, value);
        }

        protected string ClauseIsNull(DataColumn column)
        {
            return BxCoreUtility.ClauseIsNull(column);
        }

        protected string QDBTableName(DataTable table)
        {
            // The name comes from ExtendedProperties["DBTableName"] when it is set, else from the
            // table's TableName, and it is quoted for the database type.
            return BxCoreUtility.QDBTableName(table);
        }

        protected string QDBColumnName(DataColumn column)
        {
            return BxCoreUtility.QDBColumnName(column);
        }

        protected string DBColumnName(DataColumn column)
        {
            // Gives the bare column name without quoting or table prefix, unlike QDBColumnName.
            return BxCoreUtility.DBColumnName(column);
        }
    }
}
