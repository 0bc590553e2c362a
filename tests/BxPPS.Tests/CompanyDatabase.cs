using System;
using System.Data.Common;
using System.IO;
using BxLibCore;
using SqlServerStandIn;

namespace BxPPS.Tests
{
    /// <summary>A fresh company database, made from stubs/SqlServer/company.sql, for one test class.</summary>
    public class CompanyDatabase : IDisposable
    {
        private readonly string myFolder = Path.Combine(Path.GetTempPath(), "BxPPS.Tests." + Guid.NewGuid().ToString("N"));

        static CompanyDatabase()
        {
            SqlServerFactory.Register();
        }

        public CompanyDatabase()
        {
            Directory.CreateDirectory(myFolder);
            Params = new BxDBConnectionParams(myFolder, "SBO" + Guid.NewGuid().ToString("N"), "manager", "manager", "ln_English", "sa", "");
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "company.sql")));
        }

        public BxDBConnectionParams Params { get; private set; }

        public void Execute(string sql)
        {
            // Each call opens and disposes its own connection, so nothing stays open between calls
            // and Dispose can delete the whole folder.
            using (DbConnection connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + myFolder + ";Initial Catalog=" + Params.CompanyDB;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(myFolder, true);
        }
    }
}
