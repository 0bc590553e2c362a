using System;
using System.Data;
using BxLibCore;

namespace BxDALInterfaces
{
    /// <summary>
    /// A transaction on the company database. Disposing it commits, unless SetTransactionRollBackOnly was called.
    /// </summary>
    public interface BxIDALTransaction : IDisposable
    {
        BxDBConnectionParams DBConnectionParams { get; }

        /// <summary>Runs the statement at once (a query or not) and gives its records.</summary>
        TxISQLRecordset GetRecordset(string sql);

        /// <summary>A table of type T filled by a complete SELECT statement.</summary>
        T QueryDataTable<T>(string sql) where T : DataTable, new();

        /// <summary>A table of type T filled from its database table; filter (WHERE) and orderBy may be null.</summary>
        T QueryDataTable<T>(string filter, string orderBy) where T : DataTable, new();

        /// <summary>As QueryDataTable(filter, orderBy), with at most top rows (all when top &lt;= 0).</summary>
        T QueryDataTable<T>(string filter, string orderBy, int top) where T : DataTable, new();

        /// <summary>Makes Dispose roll the transaction back.</summary>
        void SetTransactionRollBackOnly();
    }

    /// <summary>A transaction on an ADO.NET connection to the company database.</summary>
    public interface BxIADONETTransaction : BxIDALTransaction
    {
        /// <summary>Updates the row's record by its key, or inserts it when there is none.</summary>
        void UpdateDataRow(DataRow row);

        /// <summary>Inserts the table's added rows, updates its modified rows and deletes its deleted rows.</summary>
        void UpdateUserTable(DataTable table);
    }

    /// <summary>A transaction of SAP's DI API on the company.</summary>
    public interface BxISBODITransaction : BxIDALTransaction
    {
    }
}
