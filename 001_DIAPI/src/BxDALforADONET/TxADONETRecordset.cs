using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BxDALInterfaces;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// The records of a statement run at once in an ADO.NET transaction (a query or not; a null statement runs nothing),
    /// read one at a time.
    /// </summary>
    public class TxADONETRecordset : TxISQLRecordset
    {
        #region Variables
        private BxIADONETTransaction myTransaction;
        private string[] myNames = new string[0];
        private List<object[]> myRecords = new List<object[]>();
        private int myPosition;
        #endregion

        protected TxADONETRecordset()
        {
        }

        public TxADONETRecordset(BxIADONETTransaction tx, string sql)
        {
            myTransaction = tx;
            if (sql != null) DoQuery(sql);
        }

        /// <summary>Does the work in the transaction of this recordset.</summary>
        protected virtual void Run(Action<BxADONETTransaction> work)
        {
            work((BxADONETTransaction)myTransaction);
        }

        protected void DoQuery(string sql)
        {
            string[] names = null;
            List<object[]> records = null;
            Run(tx => records = tx.Query(sql, out names));
            myNames = names;
            myRecords = records;
            myPosition = 0;
        }

        #region Reading
        public bool EoF
        {
            get { return myPosition >= myRecords.Count; }
        }

        public void MoveNext()
        {
            if (!EoF) myPosition++;
        }

        public string GetFieldString(string name)
        {
            return BxDataConvert.AsString(Value(name));
        }

        public int GetFieldInt(string name)
        {
            return BxDataConvert.AsInt(Value(name));
        }

        public decimal GetFieldDecimal(string name)
        {
            return BxDataConvert.AsDecimal(Value(name));
        }

        public double GetFieldDouble(string name)
        {
            return BxDataConvert.AsDouble(Value(name));
        }

        public bool GetFieldBool(string name)
        {
            return BxDataConvert.AsBool(Value(name));
        }

        public DateTime GetFieldDate(string name)
        {
            return BxDataConvert.AsDate(Value(name));
        }

        public BxTime GetFieldTime(string name)
        {
            return BxDataConvert.AsTime(Value(name));
        }

        private object Value(string name)
        {
            int index = Array.FindIndex(myNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("The recordset has no field " + name + ".", "name");
            return EoF ? DBNull.Value : myRecords[myPosition][index];
        }

        /// <summary>Copies the current record into the row's stored columns of the same names.</summary>
        public void LoadDataToDataRow(DataRow row)
        {
            if (EoF) throw new InvalidOperationException("The recordset has no current record.");
            for (int i = 0; i < myNames.Length; i++)
            {
                if (!row.Table.Columns.Contains(myNames[i])) continue;
                DataColumn column = row.Table.Columns[myNames[i]];
                if (!column.IsTransientColumn()) row[column] = BxDataConvert.FromDBValue(myRecords[myPosition][i], column.DataType);
            }
        }
        #endregion

        /// <summary>
        /// Updates the record of the database table whose key fields have the given values, or inserts it when there is none.
        /// Values are written as the database holds them (bool as Y/N, BxTime as HHMM, null values as NULL);
        /// with ignoreNulls the fields whose value is null are left out.
        /// </summary>
        public void UpdateOrInsertRecord(string dbTableName, List<string> fieldNames, ArrayList values, bool ignoreNulls, List<string> keyFieldNames)
        {
            if (fieldNames.Count != values.Count) throw new ArgumentException("There are " + fieldNames.Count + " field names and " + values.Count + " values.");
            List<KeyValuePair<string, object>> fields = fieldNames.Select((n, i) => new KeyValuePair<string, object>(n, values[i])).ToList();
            Run(tx => BxSqlWriter.UpdateOrInsert(tx.Execute, dbTableName, fields, keyFieldNames, ignoreNulls));
        }

        public void Dispose()
        {
            myRecords = new List<object[]>();
            myPosition = 0;
        }
    }
}
