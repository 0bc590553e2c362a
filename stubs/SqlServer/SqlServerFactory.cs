// Stands in for SQL Server, which can't be had here: this ADO.NET provider hands on to SQLite (Mono.Data.Sqlite).
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace SqlServerStandIn
{
    /// <summary>
    /// The provider factory that DbProviderFactories.GetFactory("System.Data.SqlClient") gives once Register has run,
    /// so that the company database is opened through the stand-in.
    /// </summary>
    public sealed class SqlServerFactory : DbProviderFactory
    {
        /// <summary>The instance that DbProviderFactories takes.</summary>
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        private const string InvariantName = "System.Data.SqlClient";

        private SqlServerFactory()
        {
        }

        /// <summary>
        /// Makes the invariant name System.Data.SqlClient give this factory. The host and the tests call it once at start:
        /// DbProviderFactories always lists the framework's own SqlClient first and drops an App.config entry of the same
        /// name, so it has to be changed in the provider table that DbProviderFactories keeps.
        /// </summary>
        public static void Register()
        {
            MethodInfo providerTable = typeof(DbProviderFactories).GetMethod("GetProviderTable", BindingFlags.Static | BindingFlags.NonPublic);
            if (providerTable == null) throw new NotSupportedException("DbProviderFactories keeps no provider table here.");
            DataTable table = (DataTable)providerTable.Invoke(null, null);
            lock (table)
            {
                DataRow framework = table.Rows.Find(InvariantName);
                if (framework != null) table.Rows.Remove(framework);
                DataRow row = table.NewRow();
                row["Name"] = "SQL Server";
                row["Description"] = "SQL Server stand-in";
                row["InvariantName"] = InvariantName;
                row["AssemblyQualifiedName"] = typeof(SqlServerFactory).AssemblyQualifiedName;
                table.Rows.Add(row);
            }
        }

        public override DbConnection CreateConnection()
        {
            return new SqlServerConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SqlServerParameter();
        }
    }
}
