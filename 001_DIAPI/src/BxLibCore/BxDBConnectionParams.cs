using System;
using System.Data.Common;

namespace BxLibCore
{
    /// <summary>
    /// How to reach one company: its server and database, SAP's user, the database user, the language.
    /// </summary>
    public class BxDBConnectionParams
    {
        public enum DbServerTypeEnum
        {
            Sql2005,
            Sql2008,
            Sql2012,
            HanaDB
        }

        #region Variables
        private BxLoggingFacility myLogger = new BxLoggingFacility();
        #endregion

        /// <summary>server: host (host:port for HANA); userName/password: SAP's user; saUser/saPassword: the database user.</summary>
        public BxDBConnectionParams(string server, string companyDB, string userName, string password, string language, string saUser, string saPassword)
            : this(server, companyDB, userName, password, language, saUser, saPassword, false)
        {
        }

        /// <summary>useTrusted: connect with the Windows account instead of the database user.</summary>
        public BxDBConnectionParams(string server, string companyDB, string userName, string password, string language, string saUser, string saPassword, bool useTrusted)
        {
            Server = server;
            CompanyDB = companyDB;
            UserName = userName;
            Password = password;
            Language = language;
            SAUser = saUser;
            SAPassword = saPassword;
            UseTrusted = useTrusted;
            // Every instance starts as SQL Server 2012; a HANA caller sets DbServerType
            // afterwards, which switches both ProviderInvariantName and ConnectionString.
            DbServerType = DbServerTypeEnum.Sql2012;
        }

        public string Server { get; private set; }
        public string CompanyDB { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string Language { get; private set; }
        public string SAUser { get; private set; }
        public string SAPassword { get; private set; }
        public bool UseTrusted { get; private set; }
        /// <summary>
        /// Unlike the other settings this one stays writable after construction.
        /// </summary>
        public DbServerTypeEnum DbServerType { get; set; }

        /// <summary>The DI API connects with the database user even when UseTrusted is set.</summary>
        public bool ForceUnTrustedConnectionWithSBODI { get; set; }

        public string SBOMainVersion { get; set; }

        public BxLoggingFacility Logger
        {
            get { return myLogger; }
        }

        /// <summary>Now, on the local clock.</summary>
        public DateTime GetDateTimeNow()
        {
            return DateTime.Now;
        }

        #region Connection
        /// <summary>The ADO.NET provider: SQL Server for the MSSQL server types, ODBC for HANA.</summary>
        internal string ProviderInvariantName
        {
            // SQL Server 2005, 2008 and 2012 all share the SqlClient provider; only HanaDB
            // differs.
            get { return DbServerType == DbServerTypeEnum.HanaDB ? "System.Data.Odbc" : "System.Data.SqlClient"; }
        }

        internal string ConnectionString
        {
            get
            {
                // The builder uses ODBC quoting rules. ServerNode takes Server as given
                // (host:port). The company database name is wrapped in double quotes before it
                // goes to CS.
                if (DbServerType == DbServerTypeEnum.HanaDB)
                    return new DbConnectionStringBuilder(true) { { "Driver", "{HDBODBC}" }, { "ServerNode", Server }, { "UID", SAUser }, { "PWD", SAPassword }, { "CS", "\"" + CompanyDB + "\"" } }.ConnectionString;
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { { "Data Source", Server }, { "Initial Catalog", CompanyDB } };
                // With UseTrusted the database user and password are not written at all.
                if (UseTrusted) builder.Add("Integrated Security", "True");
                else { builder.Add("User ID", SAUser); builder.Add("Password", SAPassword); }
                return builder.ConnectionString;
            }
        }
        #endregion
    }
}
