// Stands in for SQL Server, which can't be had here: this ADO.NET provider hands on to SQLite (Mono.Data.Sqlite).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// A connection to a company database: "Data Source=folder;Initial Catalog=CompanyDB;User ID=..;Password=.."
    /// opens the file folder/CompanyDB.sqlite (created when missing). User and password are not checked.
    /// The file is kept in WAL mode with a busy timeout, so that two connections can each hold a transaction:
    /// one reads while the other writes.
    /// </summary>
    public sealed class SqlServerConnection : DbConnection
    {
        #region Variables
        /// <summary>How long a statement waits for another connection's write transaction.</summary>
        private const int BusyTimeoutSeconds = 5;

        private string myConnectionString = "";
        private string myDataSource = "";
        private string myDatabase = "";
        private SqliteConnection myConnection;
        private SqlServerTransaction myTransaction;
        private bool myNoExec;
        #endregion

        #region Properties
        public override string ConnectionString
        {
            get { return myConnectionString; }
            set
            {
                if (myConnection != null) throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                myConnectionString = value ?? "";
                myDataSource = Entry(builder, "Data Source", "Server", "Address", "Addr", "Network Address");
                myDatabase = Entry(builder, "Initial Catalog", "Database");
            }
        }

        public override string Database
        {
            get { return myDatabase; }
        }

        public override string DataSource
        {
            get { return myDataSource; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return myConnection == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return SqlServerFactory.Instance; }
        }
        #endregion

        #region Open and close
        public override void Open()
        {
            if (myConnection != null) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            if (myDatabase.Length == 0) throw new InvalidOperationException("The connection string names no Initial Catalog (the company database).");
            // Mono.Data.Sqlite sets the journal mode named here (else DELETE) on every Open, and retries a statement
            // that finds the database busy until its commands' timeout (Default Timeout) has passed.
            SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(myDataSource, myDatabase + ".sqlite")
                + ";Journal Mode=WAL;Default Timeout=" + BusyTimeoutSeconds);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            myConnection = connection;
        }

        /// <summary>Closes the connection; a transaction still open is rolled back.</summary>
        public override void Close()
        {
            if (myConnection == null) return;
            try
            {
                if (myTransaction != null) myTransaction.Rollback();
            }
            finally
            {
                myConnection.Dispose();
                myConnection = null;
                myTransaction = null;
                myNoExec = false;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            bool open = myConnection != null;
            Close();
            myDatabase = databaseName ?? "";
            if (open) Open();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
        #endregion

        #region Commands and transactions
        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand { Connection = this };
        }

        /// <summary>One transaction at a time, as SQL Server's client allows.</summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (myConnection == null) throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
            if (myTransaction != null) throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            myTransaction = new SqlServerTransaction(this, isolationLevel);
            return myTransaction;
        }

        internal SqlServerTransaction Transaction
        {
            get { return myTransaction; }
        }

        internal void TransactionEnded(SqlServerTransaction transaction)
        {
            if (myTransaction == transaction) myTransaction = null;
        }

        /// <summary>SET NOEXEC ON: statements are compiled, and their errors raised, but not run.</summary>
        internal bool NoExec
        {
            get { return myNoExec; }
            set { myNoExec = value; }
        }

        internal SqliteConnection Inner
        {
            get
            {
                if (myConnection == null) throw new InvalidOperationException("The connection's current state is closed.");
                return myConnection;
            }
        }

        internal void Execute(string sql)
        {
            using (SqliteCommand command = Inner.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string Entry(DbConnectionStringBuilder builder, params string[] keys)
        {
            object value;
            foreach (string key in keys)
                if (builder.TryGetValue(key, out value) && value != null) return value.ToString().Trim();
            return "";
        }
        #endregion
    }

    /// <summary>
    /// A transaction on a SqlServerConnection. As on SQL Server (READ COMMITTED), each read sees what other connections
    /// have committed, until this transaction writes: its first writing statement begins the database transaction
    /// (BEGIN IMMEDIATE, which waits for another connection's writes up to the busy timeout). Commit and Rollback end it.
    /// </summary>
    public sealed class SqlServerTransaction : DbTransaction
    {
        #region Variables
        private SqlServerConnection myConnection;
        private IsolationLevel myIsolationLevel;
        private bool myWriting;
        #endregion

        internal SqlServerTransaction(SqlServerConnection connection, IsolationLevel isolationLevel)
        {
            myConnection = connection;
            myIsolationLevel = isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel;
        }

        /// <summary>The connection; null once the transaction has ended.</summary>
        protected override DbConnection DbConnection
        {
            get { return myConnection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return myIsolationLevel; }
        }

        internal bool IsActive
        {
            get { return myConnection != null; }
        }

        /// <summary>Called before a writing statement runs.</summary>
        internal void BeginWriting()
        {
            if (myWriting) return;
            myConnection.Execute("BEGIN IMMEDIATE");
            myWriting = true;
        }

        public override void Commit()
        {
            End(true);
        }

        public override void Rollback()
        {
            End(false);
        }

        private void End(bool commit)
        {
            if (myConnection == null) throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
            SqlServerConnection connection = myConnection;
            myConnection = null;
            connection.TransactionEnded(this);
            if (!myWriting) return;
            myWriting = false;
            try
            {
                connection.Execute(commit ? "COMMIT" : "ROLLBACK");
            }
            catch (SqliteException)
            {
                // A failed COMMIT leaves nothing open; a ROLLBACK finds nothing to undo when the database already has.
                try { connection.Execute("ROLLBACK"); } catch (SqliteException) { }
                if (commit) throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && myConnection != null) Rollback();
            base.Dispose(disposing);
        }
    }
}
