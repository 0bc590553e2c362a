/*
 * Runs SQL through a DI API Recordset that the DI transaction's Company creates, and reads its
 * records through TxISQLRecordset. The constructor needs a BxSBODITransaction and runs a non-null
 * statement at once. The getters read the current record by field name and convert it with
 * BxDataConvert. Close, which Dispose calls, releases the COM object and clears the field, so no
 * read may follow it.
 */
using System;
using System.Runtime.InteropServices;
using BxDALInterfaces;
using BxLibCore;
using SAPbobsCOM;

namespace BxDALforSBODIAPI
{
    /// <summary>
    /// A SQL statement run through the DI API (SAPbobsCOM.Recordset) inside the DI transaction; a query or not.
    /// </summary>
    public class BxDALSQLRecordset : TxISQLRecordset
    {
        #region Variables
        private Recordset myRecordset;
        #endregion

        /// <summary>tx: a DI transaction; a non-null statement runs at once.</summary>
        public BxDALSQLRecordset(BxIDALTransaction tx, string sql)
        {
            BxSBODITransaction sboTx = tx as BxSBODITransaction;
            // `as` gives null for a null transaction or one of another kind, so both cases end in
            // this ArgumentException, which names the type passed.
            if (sboTx == null) throw new ArgumentException("A BxDALSQLRecordset runs in a DI transaction (BxSBODITransaction), not in " + (tx == null ? "null" : tx.GetType().Name) + ".", "tx");
            myRecordset = (Recordset)sboTx.Company.GetBusinessObject(BoObjectTypes.BoRecordset);
            if (sql != null) DoQuery(sql);
        }

        public void DoQuery(string sql)
        {
            myRecordset.DoQuery(sql);
        }

        public bool EoF
        {
            get { return myRecordset.EoF; }
        }

        public void MoveNext()
        {
            myRecordset.MoveNext();
        }

        public Fields Fields
        {
            get { return myRecordset.Fields; }
        }

        public void Close()
        {
            // ReleaseComObject throws on an object that is not COM, and the null check lets Close
            // run twice, as when Dispose follows Close.
            if (myRecordset != null && Marshal.IsComObject(myRecordset))
                Marshal.ReleaseComObject(myRecordset);
            myRecordset = null;
        }

        #region TxISQLRecordset
        public string GetFieldString(string name) { return BxDataConvert.AsString(Value(name)); }
        public int GetFieldInt(string name) { return BxDataConvert.AsInt(Value(name)); }
        public decimal GetFieldDecimal(string name) { return BxDataConvert.AsDecimal(Value(name)); }
        public double GetFieldDouble(string name) { return BxDataConvert.AsDouble(Value(name)); }
        public bool GetFieldBool(string name) { return BxDataConvert.AsBool(Value(name)); }
        public DateTime GetFieldDate(string name) { return BxDataConvert.AsDate(Value(name)); }
        public BxTime GetFieldTime(string name) { return BxDataConvert.AsTime(Value(name)); }

        private object Value(string name)
        {
            // The field is looked up in the current record of the COM recordset by the name the
            // statement gives it.
            return myRecordset.Fields.Item(name).Value;
        }

        public void Dispose()
        {
            Close();
        }
        #endregion
    }
}
