// Stands in for SQL Server, which can't be had here: this ADO.NET provider hands on to SQLite (Mono.Data.Sqlite).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// A T-SQL statement (CommandType.Text) with @name parameters. Its text is adapted where SQLite lacks what
    /// the add-on sends (see SqlServerDialect) and run on the connection, inside the connection's transaction.
    /// It waits for another connection's writes up to the connection's busy timeout; CommandTimeout is kept but not used.
    /// </summary>
    public sealed class SqlServerCommand : DbCommand
    {
        #region Variables
        private SqlServerConnection myConnection;
        private SqlServerTransaction myTransaction;
        private SqlServerParameterCollection myParameters = new SqlServerParameterCollection();
        private string myCommandText = "";
        private int myCommandTimeout = 30;
        private CommandType myCommandType = CommandType.Text;
        #endregion

        #region Properties
        public override string CommandText
        {
            get { return myCommandText; }
            set { myCommandText = value ?? ""; }
        }

        public override int CommandTimeout
        {
            get { return myCommandTimeout; }
            set { myCommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return myCommandType; }
            set { myCommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return myConnection; }
            set { myConnection = (SqlServerConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return myTransaction; }
            set { myTransaction = (SqlServerTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return myParameters; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlServerParameter();
        }
        #endregion

        #region Execute
        public override int ExecuteNonQuery()
        {
            if (SwitchNoExec()) return -1;
            bool compileOnly;
            using (SqliteCommand command = CreateInner(out compileOnly))
            {
                int count = command.ExecuteNonQuery();
                return compileOnly ? -1 : count;
            }
        }

        /// <summary>The first field of the first record; null when there is no record.</summary>
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
                return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (SwitchNoExec()) return new DataTable().CreateDataReader();
            bool compileOnly;
            SqliteCommand command = CreateInner(out compileOnly);
            try
            {
                if (compileOnly)
                {
                    command.ExecuteNonQuery();
                    command.Dispose();
                    return new DataTable().CreateDataReader();
                }
                SqliteDataReader reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
                return new SqlServerDataReader(command, reader, (behavior & CommandBehavior.CloseConnection) != 0 ? myConnection : null);
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike SqlClient's SqlCommand, which prepares the statement
        /// on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        /// <summary>
        /// Does nothing in this stub, unlike SqlClient's SqlCommand, which tries to cancel a
        /// statement that is running.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>SET NOEXEC ON/OFF is kept by the connection; true when this command was one.</summary>
        private bool SwitchNoExec()
        {
            bool? noExec = SqlServerDialect.NoExecSwitch(myCommandText);
            if (noExec == null) return false;
            CheckConnection();
            myConnection.NoExec = noExec.Value;
            return true;
        }

        private void CheckConnection()
        {
            if (myConnection == null) throw new InvalidOperationException("The command's Connection property has not been initialized.");
            if (myConnection.State != ConnectionState.Open) throw new InvalidOperationException("The command requires an open and available Connection. The connection's current state is closed.");
            SqlServerTransaction given = myTransaction != null && myTransaction.IsActive ? myTransaction : null;
            if (given == myConnection.Transaction) return;
            if (given == null) throw new InvalidOperationException("The command requires a transaction when the connection assigned to the command is in a pending local transaction. The Transaction property of the command has not been initialized.");
            throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
        }

        /// <summary>The SQLite command for this one: adapted text, bound parameters. Under NOEXEC it only compiles the statement (EXPLAIN).</summary>
        private SqliteCommand CreateInner(out bool compileOnly)
        {
            CheckConnection();
            // A stored procedure, which SqlClient runs, gives NotSupportedException here.
            if (myCommandType != CommandType.Text) throw new NotSupportedException("The SQL Server stand-in runs CommandType.Text only.");
            bool writes;
            string sql = SqlServerDialect.Adapt(myCommandText, out writes);
            compileOnly = myConnection.NoExec;
            if (compileOnly) sql = "EXPLAIN " + sql;
            else if (writes && myConnection.Transaction != null) myConnection.Transaction.BeginWriting();

            SqliteCommand command = myConnection.Inner.CreateCommand();
            command.CommandText = sql;
            // Output and ReturnValue parameters are left out here and never receive a value,
            // whereas SqlClient fills them in after the statement runs.
            foreach (SqlServerParameter parameter in myParameters)
                if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                    command.Parameters.Add(new SqliteParameter(parameter.SqlName, parameter.StoredValue));
            return command;
        }
        #endregion
    }

    /// <summary>A parameter @name. Values are stored as SQL Server's client would send them; a DateTime as 'yyyy-MM-dd HH:mm:ss'.</summary>
    public sealed class SqlServerParameter : DbParameter
    {
        #region Variables
        private DbType? myDbType;
        private string myParameterName = "";
        private ParameterDirection myDirection = ParameterDirection.Input;
        private DataRowVersion mySourceVersion = DataRowVersion.Current;
        #endregion

        public override DbType DbType
        {
            get { return myDbType ?? InferDbType(Value); }
            set { myDbType = value; }
        }

        public override void ResetDbType()
        {
            myDbType = null;
        }

        public override ParameterDirection Direction
        {
            get { return myDirection; }
            set { myDirection = value; }
        }

        public override string ParameterName
        {
            get { return myParameterName; }
            set { myParameterName = value ?? ""; }
        }

        public override DataRowVersion SourceVersion
        {
            get { return mySourceVersion; }
            set { mySourceVersion = value; }
        }

        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        /// <summary>The name as written in the statement, with its @.</summary>
        internal string SqlName
        {
            get { return "@" + myParameterName.TrimStart('@'); }
        }

        /// <summary>The value as the database stores it: NULL, dates as text that compares with date literals, enums as numbers.</summary>
        internal object StoredValue
        {
            get
            {
                object value = Value;
                if (value == null) return DBNull.Value;
                // The fraction of a second is dropped here, while SqlClient sends a DateTime
                // parameter with its fraction.
                if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                if (value is Enum) return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
                if (value is char) return value.ToString();
                return value;
            }
        }

        private static DbType InferDbType(object value)
        {
            switch (value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                default: return value is byte[] ? DbType.Binary : value is Guid ? DbType.Guid : DbType.String;
            }
        }
    }

    /// <summary>The parameters of a SqlServerCommand; names are found with or without their @, case ignored.</summary>
    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        #region Variables
        private List<SqlServerParameter> myItems = new List<SqlServerParameter>();
        #endregion

        public override int Count
        {
            get { return myItems.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)myItems).SyncRoot; }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override int Add(object value)
        {
            // A null, or a parameter already held by another collection, is accepted here;
            // SqlClient throws an exception for either.
            myItems.Add((SqlServerParameter)value);
            return myItems.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values) Add(value);
        }

        public override void Clear()
        {
            myItems.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)myItems).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return myItems.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return myItems.IndexOf(value as SqlServerParameter);
        }

        public override int IndexOf(string parameterName)
        {
            string name = "@" + (parameterName ?? "").TrimStart('@');
            return myItems.FindIndex(p => string.Equals(p.SqlName, name, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            myItems.Insert(index, (SqlServerParameter)value);
        }

        public override void Remove(object value)
        {
            myItems.Remove((SqlServerParameter)value);
        }

        public override void RemoveAt(int index)
        {
            myItems.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            myItems.RemoveAt(Found(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return myItems[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return myItems[Found(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            myItems[index] = (SqlServerParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            myItems[Found(parameterName)] = (SqlServerParameter)value;
        }

        private int Found(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0) throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            return index;
        }
    }
}
