using System;
using System.Data.Common;
using BxDALInterfaces;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// A SQL statement in an ADO.NET transaction. Parameters are written "@name" in the statement.
    /// </summary>
    public class BxSqlCommand : IDisposable
    {
        #region Variables
        private DbCommand myCommand;
        private BxSqlParameters myParameters;
        #endregion

        public BxSqlCommand(string sql, BxIADONETTransaction tx)
        {
            myCommand = ((BxADONETTransaction)tx).CreateCommand(sql);
            myParameters = new BxSqlParameters(myCommand);
        }

        public string CommandText
        {
            get { return myCommand.CommandText; }
            set { myCommand.CommandText = value; }
        }

        public BxSqlParameters Parameters
        {
            get { return myParameters; }
        }

        public int ExecuteNonQuery()
        {
            return myCommand.ExecuteNonQuery();
        }

        public DbDataReader ExecuteReader()
        {
            return myCommand.ExecuteReader();
        }

        /// <summary>The first field of the first record; null when there is none or it is NULL.</summary>
        public object ExecuteScalar()
        {
            return ExecuteScalar(true);
        }

        /// <summary>The first field of the first record; a NULL gives null, or DBNull.Value when nullForDBNull is false.</summary>
        public object ExecuteScalar(bool nullForDBNull)
        {
            object result = myCommand.ExecuteScalar();
            return nullForDBNull && result is DBNull ? null : result;
        }

        public void Dispose()
        {
            myCommand.Dispose();
        }
    }

    /// <summary>The parameters of a BxSqlCommand; values are passed as the database holds them (Y/N, HHMM, NULL).</summary>
    public class BxSqlParameters
    {
        #region Variables
        private DbCommand myCommand;
        #endregion

        internal BxSqlParameters(DbCommand command)
        {
            myCommand = command;
        }

        public void Clear()
        {
            myCommand.Parameters.Clear();
        }

        public DbParameter Add(string name, object value)
        {
            DbParameter parameter = myCommand.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = BxDataConvert.ToDBValue(value);
            myCommand.Parameters.Add(parameter);
            return parameter;
        }
    }
}
