/*
 * Opens a SAP DI API company session and starts a DI transaction in the constructor, fills typed
 * DataTables from SQL run through DI Recordsets, and ends the transaction in Dispose. Queries need
 * the live Company, so they work only until Dispose runs. SetTransactionRollBackOnly only sets a
 * flag, and Dispose reads that flag to choose between rollback and commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BxDALInterfaces;
using BxLibCore;
using SAPbobsCOM;

namespace BxDALforSBODIAPI
{
    /// <summary>
    /// A transaction of SAP's DI API: a Company connected to the company and in a DI transaction.
    /// Its SQL runs on the Company's connection inside the DI transaction (SAPbobsCOM.Recordset).
    /// Dispose ends the DI transaction, committing unless SetTransactionRollBackOnly was called, and disconnects.
    /// </summary>
    public class BxSBODITransaction : BxISBODITransaction
    {
        #region Variables
        private BxDBConnectionParams myDBConnectionParams;
        private Company myCompany;
        private bool myRollBackOnly;
        #endregion

        public BxSBODITransaction(BxDBConnectionParams dbConnectionParams)
        {
            myDBConnectionParams = dbConnectionParams;
            myCompany = new Company();
            myCompany.Server = dbConnectionParams.Server;
            myCompany.CompanyDB = dbConnectionParams.CompanyDB;
            myCompany.UserName = dbConnectionParams.UserName;
            myCompany.Password = dbConnectionParams.Password;
            myCompany.DbUserName = dbConnectionParams.SAUser;
            myCompany.DbPassword = dbConnectionParams.SAPassword;
            // The trusted login is used only when it is requested and not forced off. For example,
            // UseTrusted true with ForceUnTrustedConnectionWithSBODI true gives false, so
            // DbUserName and DbPassword are used.
            myCompany.UseTrusted = dbConnectionParams.UseTrusted && !dbConnectionParams.ForceUnTrustedConnectionWithSBODI;
            myCompany.DbServerType = ServerTypeOf(dbConnectionParams.DbServerType);
            // A nonzero result from Connect is a failure, and the message carries the DI API's
            // last error code and description. The throw happens before StartTransaction, so there
            // is no open transaction to end.
            if (myCompany.Connect() != 0)
                throw new Exception("Could not connect to company " + dbConnectionParams.CompanyDB + ": " + myCompany.GetLastErrorCode() + " " + myCompany.GetLastErrorDescription());
            // A failing constructor leaves no object for Dispose to clean up, so the session is
            // disconnected here before the exception is rethrown.
            try
            {
                myCompany.StartTransaction();
            }
            catch
            {
                myCompany.Disconnect();
                throw;
            }
        }

        private static BoDataServerTypes ServerTypeOf(BxDBConnectionParams.DbServerTypeEnum type)
        {
            switch (type)
            {
                case BxDBConnectionParams.DbServerTypeEnum.Sql2005: return BoDataServerTypes.dst_MSSQL2005;
                case BxDBConnectionParams.DbServerTypeEnum.Sql2008: return BoDataServerTypes.dst_MSSQL2008;
                case BxDBConnectionParams.DbServerTypeEnum.HanaDB: return BoDataServerTypes.dst_HANADB;
                // Any server type not listed here maps to MSSQL 2012.
                default: return BoDataServerTypes.dst_MSSQL2012;
            }
        }

        public BxDBConnectionParams DBConnectionParams
        {
            get { return myDBConnectionParams; }
        }

        public Company Company
        {
            get { return myCompany; }
        }

        /// <summary>SaveXML writes objects in the export-import mode (true) or with all nodes (false).</summary>
        public bool ExportImportMode
        {
            set { myCompany.XmlExportType = value ? BoXmlExportTypes.xet_ExportImportMode : BoXmlExportTypes.xet_AllNodes; }
        }

        #region Queries
        public TxISQLRecordset GetRecordset(string sql)
        {
            return new BxDALSQLRecordset(this, sql);
        }

        public T QueryDataTable<T>(string sql) where T : DataTable, new()
        {
            T table = new T();
            Fill(table, sql);
            return table;
        }

        public T QueryDataTable<T>(string filter, string orderBy) where T : DataTable, new()
        {
            return QueryDataTable<T>(filter, orderBy, 0);
        }

        public T QueryDataTable<T>(string filter, string orderBy, int top) where T : DataTable, new()
        {
            T table = new T();
            // BxDataConvert.SelectSql builds the SELECT from the table's own schema, combined with
            // the filter, the order and the top count.
            Fill(table, BxDataConvert.SelectSql(table, filter, orderBy, top));
            return table;
        }

        /// <summary>
        /// Reads the column names once from the first Fields. It then copies each row's values by
        /// position into an object array, so each position in a record matches the name at the same
        /// position in names. It returns whatever BxDataConvert.LoadRows returns.
        /// </summary>
        private int Fill(DataTable table, string sql)
        {
            Recordset rs = (Recordset)myCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            Fields fields = rs.Fields;
            string[] names = new string[fields.Count];
            for (int i = 0; i < names.Length; i++) names[i] = fields.Item(i).Name;
            List<object[]> records = new List<object[]>();
            // The loop stops at EoF, so an empty result set leaves records empty.
            for (; !rs.EoF; rs.MoveNext())
            {
                fields = rs.Fields;
                object[] record = new object[names.Length];
                for (int i = 0; i < names.Length; i++) record[i] = fields.Item(i).Value;
                records.Add(record);
            }
            return BxDataConvert.LoadRows(table, names, records);
        }
        #endregion

        #region Transaction
        public void SetTransactionRollBackOnly()
        {
            // The flag can't be cleared, and it takes effect only when Dispose ends the
            // transaction.
            myRollBackOnly = true;
        }

        public void Dispose()
        {
            // The first Dispose sets myCompany to null, so a later Dispose returns here and does
            // nothing.
            if (myCompany == null) return;
            try
            {
                // The transaction is ended only if it is still open, and the choice of rollback or
                // commit follows the flag.
                if (myCompany.InTransaction) myCompany.EndTransaction(myRollBackOnly ? BoWfTransOpt.wf_RollBack : BoWfTransOpt.wf_Commit);
            }
            finally
            {
                // This runs in a finally block, so the session is disconnected even when
                // EndTransaction throws, and that exception still propagates.
                myCompany.Disconnect();
                myCompany = null;
            }
        }
        #endregion
    }
}
