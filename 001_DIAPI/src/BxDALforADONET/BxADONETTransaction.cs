/*
 * Wraps one ADO.NET connection and one ReadCommitted transaction, both opened in the constructor,
 * and runs every statement on that transaction through CreateCommand. Query reads a whole result
 * into lists of values; Fill and QueryDataTable load those values into typed tables, and
 * GetRecordset hands them out one record at a time. The write methods turn DataRows into (column,
 * value) lists and pass Execute to BxSqlWriter. Dispose ends the transaction and the connection,
 * so the instance must be disposed exactly once after its work; any later call fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using BxDALInterfaces;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// A transaction on its own ADO.NET connection to the company database, opened through
    /// DbProviderFactories.GetFactory: System.Data.SqlClient for the MSSQL server types, System.Data.Odbc for HANA.
    /// Dispose commits, unless SetTransactionRollBackOnly was called, and closes the connection.
    /// </summary>
    public class BxADONETTransaction : BxIADONETTransaction
    {
        #region Variables
        private BxDBConnectionParams myDBConnectionParams;
        private DbConnection myConnection;
        private DbTransaction myTransaction;
        /// <summary>
        /// Set by SetTransactionRollBackOnly and read only by Dispose, to choose between rollback
        /// and commit.
        /// </summary>
        private bool myRollBackOnly;
        #endregion

        public BxADONETTransaction(BxDBConnectionParams dbConnectionParams)
        {
            myDBConnectionParams = dbConnectionParams;
            myConnection = DbProviderFactories.GetFactory(dbConnectionParams.ProviderInvariantName).CreateConnection();
            try
            {
                myConnection.ConnectionString = dbConnectionParams.ConnectionString;
                myConnection.Open();
                // If opening the connection or beginning the transaction fails, the connection is
                // disposed and the exception is rethrown, so no half-open object is returned.
                myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            }
            catch
            {
                myConnection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Prepares the audit and sequence services of a company: DBTYPE_HANA follows its server type, and its
        /// ADO.NET provider must be registered. The sequence counter is created in the database on first use.
        /// </summary>
        public static void AuditSequenceServiceInitialize(BxDBConnectionParams dbConnectionParams)
        {
            // The flag is assigned on BxCoreUtility itself, so it holds for all SQL built in the
            // process, and the last call wins.
            BxCoreUtility.DBTYPE_HANA = dbConnectionParams.DbServerType == BxDBConnectionParams.DbServerTypeEnum.HanaDB;
            // The factory is discarded; the call only makes a missing provider registration throw
            // here, before any connection is tried.
            DbProviderFactories.GetFactory(dbConnectionParams.ProviderInvariantName);
        }

        public BxDBConnectionParams DBConnectionParams
        {
            get { return myDBConnectionParams; }
        }

        public DbConnection Connection
        {
            get { return myConnection; }
        }

        #region Statements
        internal DbCommand CreateCommand(string sql)
        {
            DbCommand command = myConnection.CreateCommand();
            // Every command is given the transaction, because ADO.NET providers such as SqlClient
            // refuse to run a command on a connection that has a pending transaction unless the
            // command is enlisted in it.
            command.Transaction = myTransaction;
            command.CommandText = sql;
            return command;
        }

        internal int Execute(string sql)
        {
            using (DbCommand command = CreateCommand(sql))
                return command.ExecuteNonQuery();
        }

        /// <summary>Runs the statement and reads all its records into memory.</summary>
        internal List<object[]> Query(string sql, out string[] names)
        {
            List<object[]> records = new List<object[]>();
            using (DbCommand command = CreateCommand(sql))
            using (DbDataReader reader = command.ExecuteReader())
            {
                // Field names come from the reader even when there are no records, so a recordset
                // built from an empty result still knows its fields.
                names = new string[reader.FieldCount];
                for (int i = 0; i < names.Length; i++) names[i] = reader.GetName(i);
                while (reader.Read())
                {
                    object[] record = new object[names.Length];
                    // GetValues leaves NULLs as DBNull.Value; the As* conversions turn them into
                    // the empty values.
                    reader.GetValues(record);
                    records.Add(record);
                }
            }
            // The reader is closed before returning, so further commands can run on the same
            // connection.
            return records;
        }

        public TxISQLRecordset GetRecordset(string sql)
        {
            return new TxADONETRecordset(this, sql);
        }
        #endregion

        #region Queries
        public T QueryDataTable<T>(string sql) where T : DataTable, new()
        {
            T table = new T();
            Fill(table, sql);
            return table;
        }

        public T QueryDataTable<T>(string filter, string orderBy) where T : DataTable, new()
        {
            // A top of 0 means no row limit.
            return QueryDataTable<T>(filter, orderBy, 0);
        }

        public T QueryDataTable<T>(string filter, string orderBy, int top) where T : DataTable, new()
        {
            T table = new T();
            Fill(table, BxDataConvert.SelectSql(table, filter, orderBy, top));
            return table;
        }

        internal int Fill(DataTable table, string sql)
        {
            string[] names;
            List<object[]> records = Query(sql, out names);
            return BxDataConvert.LoadRows(table, names, records);
        }
        #endregion

        #region Writes
        public void UpdateDataRow(DataRow row)
        {
            // The Default version serves both as the values and as the key, so the record is
            // looked up by the row's current key.
            BxSqlWriter.UpdateOrInsert(Execute, row.Table.DBTableName(), Fields(row, DataRowVersion.Default), KeyNames(row.Table), false);
        }

        public void UpdateUserTable(DataTable table)
        {
            string dbTableName = table.DBTableName();
            List<string> keyNames = KeyNames(table);
            // Only Added, Modified and Deleted rows are written. AcceptChanges is not called, so
            // the row states stay as they were.
            foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
            {
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        BxSqlWriter.Insert(Execute, dbTableName, Fields(row, DataRowVersion.Current), false);
                        break;
                    case DataRowState.Modified:
                        // The WHERE clause takes the Original values, so a row whose key was
                        // changed still finds its old record.
                        BxSqlWriter.Update(Execute, dbTableName, Fields(row, DataRowVersion.Current), keyNames, false, Fields(row, DataRowVersion.Original));
                        break;
                    case DataRowState.Deleted:
                        // A deleted row holds only its Original version, which is why it is used
                        // here.
                        BxSqlWriter.Delete(Execute, dbTableName, keyNames, Fields(row, DataRowVersion.Original));
                        break;
                }
            }
        }

        private static List<string> KeyNames(DataTable table)
        {
            return BxDataConvert.KeyColumns(table).Select(c => c.ColumnName).ToList();
        }

        /// <summary>The stored columns of the row with their values.</summary>
        private static List<KeyValuePair<string, object>> Fields(DataRow row, DataRowVersion version)
        {
            List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
            foreach (DataColumn column in row.Table.Columns)
                if (!column.IsTransientColumn() && column.Expression.Length == 0)
                    fields.Add(new KeyValuePair<string, object>(column.ColumnName, row[column, version]));
            return fields;
        }
        #endregion

        #region Transaction
        public void SetTransactionRollBackOnly()
        {
            myRollBackOnly = true;
        }

        public void Dispose()
        {
            // A second Dispose returns here, because the first one cleared the connection.
            if (myConnection == null) return;
            try
            {
                if (myRollBackOnly) myTransaction.Rollback();
                else myTransaction.Commit();
            }
            finally
            {
                // The finally block closes the transaction and the connection even when Commit or
                // Rollback throws, and that exception still reaches the caller.
                myTransaction.Dispose();
                myConnection.Dispose();
                myTransaction = null;
                myConnection = null;
            }
        }
        #endregion
    }
}
