// Stand-in for SAP Business One's DI API (SAPbobsCOM), not SAP's code: the company, which hands out the business
// objects and keeps what they add in memory, per object type and key, with the last error of a refused call. Companies
// connected to the same company database share what they keep, for the life of the process.
// Connect opens the company database (Server is its folder for the SQL Server stand-in) through the ADO.NET provider
// System.Data.SqlClient (System.Data.Odbc for HANA); StartTransaction/EndTransaction make a database transaction of it, and a rollback also
// restores the objects kept since StartTransaction. Recordsets run their SQL on this connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace SAPbobsCOM
{
    public enum BoObjectTypes
    {
        /// <summary>
        /// In this stub these members are numbered from 0 in the order listed. In the DI API each
        /// member carries its SAP object type number instead (oItems is 4 there), so a type cast
        /// from such a number gives a different member here. Only BoRecordset keeps its value of
        /// 300.
        /// </summary>
        oItems, oInventoryGenExit, oInventoryGenEntry, oPurchaseDeliveryNotes, oPurchaseOrders, oPurchaseQuotation,
        oStockTransfer, oJournalEntries, oProductTrees, oProductionOrders, oQueryCategories, oUserQueries, oFormattedSearches,
        BoRecordset = 300
    }

    public enum BoYesNoEnum { tNO = 0, tYES = 1 }

    public enum BoFormattedSearchActionEnum { bofsaNone = 0, bofsaValidValues, bofsaQuery }

    /// <summary>
    /// This enum has no members in this stub, unlike the DI API, which defines table types such as
    /// bott_NoObject, bott_Document and bott_MasterData.
    /// </summary>
    public enum BoUTBTableType { }

    public enum BoDataServerTypes { dst_MSSQL2005 = 4, dst_MSSQL2008 = 6, dst_MSSQL2012 = 7, dst_HANADB = 9 }

    public enum BoWfTransOpt { wf_RollBack = 0, wf_Commit = 1 }

    /// <summary>
    /// This stub has only two export types. The DI API also has xet_ValidNodesOnly and
    /// xet_NodesAsProperties.
    /// </summary>
    public enum BoXmlExportTypes { xet_AllNodes = 0, xet_ExportImportMode = 3 }

    public interface ICompany
    {
        object GetBusinessObject(BoObjectTypes type);
        int GetLastErrorCode();
        string GetLastErrorDescription();
    }

    public class Company : ICompany
    {
        #region Variables
        private Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>> myObjects = new Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>>();
        private int myLastErrorCode;
        private string myLastErrorDescription = "";
        private string myNewObjectKey = "";
        private DbConnection myConnection;
        private DbTransaction myTransaction;
        private Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>> myObjectsAtStart;
        private static readonly Dictionary<string, Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>>> theObjectsByDatabase = new Dictionary<string, Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>>>();
        #endregion

        #region Connection
        public string Server { get; set; } = "";
        public string CompanyDB { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string DbUserName { get; set; } = "";
        public string DbPassword { get; set; } = "";
        public bool UseTrusted { get; set; }
        public BoDataServerTypes DbServerType { get; set; } = BoDataServerTypes.dst_MSSQL2012;
        public BoXmlExportTypes XmlExportType { get; set; }

        /// <summary>Opens the company database; 0, or an error code with GetLastErrorDescription when it can not be opened
        /// or is not a company (it has no OADM).</summary>
        public int Connect()
        {
            if (myConnection != null) return 0;
            DbConnection connection = null;
            try
            {
                bool hana = DbServerType == BoDataServerTypes.dst_HANADB;
                connection = DbProviderFactories.GetFactory(hana ? "System.Data.Odbc" : "System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = hana
                    ? "Driver={HDBODBC};ServerNode=" + Server + ";UID=" + DbUserName + ";PWD=" + DbPassword + ";CS=\"" + CompanyDB + "\""
                    : "Data Source=" + Server + ";Initial Catalog=" + CompanyDB + ";" + (UseTrusted ? "Integrated Security=True" : "User ID=" + DbUserName + ";Password=" + DbPassword);
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM OADM";
                    command.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                if (connection != null) connection.Dispose();
                return SetError(-4008, "Failed to connect to company " + CompanyDB + " on " + Server + ": " + e.Message);
            }
            myConnection = connection;
            lock (theObjectsByDatabase)
            {
                if (!theObjectsByDatabase.TryGetValue(Server + "|" + CompanyDB, out myObjects)) theObjectsByDatabase[Server + "|" + CompanyDB] = myObjects = new Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>>();
            }
            SetError(0, "");
            return 0;
        }

        public void Disconnect()
        {
            if (myTransaction != null) EndTransaction(BoWfTransOpt.wf_RollBack);
            if (myConnection != null) myConnection.Dispose();
            myConnection = null;
        }

        public bool InTransaction
        {
            get { return myTransaction != null; }
        }

        public void StartTransaction()
        {
            if (myConnection == null) throw new COMException("Not connected to a company", -1101);
            if (myTransaction != null) throw new COMException("A transaction is already active", -1102);
            myTransaction = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            myObjectsAtStart = myObjects.ToDictionary(kv => kv.Key, kv => new Dictionary<string, List<Dictionary<string, object>>>(kv.Value));
        }

        /// <summary>Commits or rolls back the database transaction; a rollback also restores the objects kept at StartTransaction.</summary>
        public void EndTransaction(BoWfTransOpt endType)
        {
            if (myTransaction == null) throw new COMException("No active transaction", -1103);
            try
            {
                if (endType == BoWfTransOpt.wf_Commit) myTransaction.Commit();
                else
                {
                    myTransaction.Rollback();
                    myObjects.Clear();
                    foreach (var kept in myObjectsAtStart) myObjects.Add(kept.Key, kept.Value);
                }
            }
            finally
            {
                myTransaction.Dispose();
                myTransaction = null;
                myObjectsAtStart = null;
            }
        }
        #endregion

        public object GetBusinessObject(BoObjectTypes type)
        {
            if (type == BoObjectTypes.BoRecordset) return new Recordset(this);
            DIBusinessObject bo;
            switch (type)
            {
                case BoObjectTypes.oItems: bo = new Items(); break;
                case BoObjectTypes.oStockTransfer: bo = new StockTransfer(); break;
                case BoObjectTypes.oJournalEntries: bo = new JournalEntries(); break;
                case BoObjectTypes.oProductTrees: bo = new ProductTrees(); break;
                case BoObjectTypes.oProductionOrders: bo = new ProductionOrders(); break;
                case BoObjectTypes.oQueryCategories: bo = new QueryCategories(); break;
                case BoObjectTypes.oUserQueries: bo = new UserQueries(); break;
                case BoObjectTypes.oFormattedSearches: bo = new FormattedSearches(); break;
                default: bo = new Documents(); break;
            }
            bo.myCompany = this;
            bo.myObjectType = type;
            return bo;
        }

        /// <summary>Reads an object that SaveXML wrote: &lt;BOM&gt;&lt;BO&gt;&lt;AdmInfo&gt;&lt;Object&gt;type&lt;/Object&gt;&lt;/AdmInfo&gt;…</summary>
        public object GetBusinessObjectFromXML(string fileName, int index)
        {
            XElement bo = XDocument.Load(fileName).Root.Elements("BO").ElementAt(index);
            DIBusinessObject result = (DIBusinessObject)GetBusinessObject((BoObjectTypes)Enum.Parse(typeof(BoObjectTypes), bo.Element("AdmInfo").Element("Object").Value));
            List<XElement> parts = bo.Elements().Where(e => e.Name != "AdmInfo").ToList();
            result.FromXml(parts[0], parts.Skip(1));
            return result;
        }

        public int GetLastErrorCode()
        {
            return myLastErrorCode;
        }

        public string GetLastErrorDescription()
        {
            return myLastErrorDescription;
        }

        public string GetNewObjectKey()
        {
            return myNewObjectKey;
        }

        #region Stand-in internals
        internal Dictionary<string, List<Dictionary<string, object>>> Objects(BoObjectTypes type)
        {
            if (!myObjects.ContainsKey(type)) myObjects[type] = new Dictionary<string, List<Dictionary<string, object>>>();
            return myObjects[type];
        }

        internal int SetError(int code, string description)
        {
            myLastErrorCode = code;
            myLastErrorDescription = description;
            return code;
        }

        internal void SetNewObjectKey(string key)
        {
            myNewObjectKey = key;
        }

        /// <summary>Runs the SQL on the company's connection, inside its transaction; the records are read into memory.</summary>
        internal List<object[]> Query(string sql, out string[] names, out Type[] types)
        {
            if (myConnection == null) throw new COMException("Not connected to a company", -1101);
            try
            {
                using (DbCommand command = myConnection.CreateCommand())
                {
                    command.Transaction = myTransaction;
                    command.CommandText = sql;
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        names = new string[reader.FieldCount];
                        types = new Type[reader.FieldCount];
                        for (int i = 0; i < names.Length; i++)
                        {
                            names[i] = reader.GetName(i);
                            types[i] = reader.GetFieldType(i);
                        }
                        List<object[]> records = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] record = new object[names.Length];
                            reader.GetValues(record);
                            records.Add(record);
                        }
                        return records;
                    }
                }
            }
            catch (DbException e)
            {
                SetError(-1, e.Message);
                throw new COMException(e.Message, e);
            }
        }
        #endregion
    }
}
