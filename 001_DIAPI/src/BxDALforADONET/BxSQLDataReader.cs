/*
 * Wraps a caller's DbDataReader and reads fields of its current record. Every typed getter first
 * fetches the raw value through GetValueObject, which turns NULL into null, and then converts it
 * with a BxDataConvert As* method. Each name-based overload first maps the name to a position with
 * Ordinal. The caller still owns the reader, and moves and closes it.
 */
using System;
using System.Data.Common;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// Typed reading of the current record of a data reader, by field position or name (case ignored).
    /// A NULL gives null, 0, false or BxCoreUtility.NULL_Date.
    /// </summary>
    public class BxSQLDataReader
    {
        #region Variables
        private DbDataReader myReader;
        #endregion

        public BxSQLDataReader(DbDataReader reader)
        {
            myReader = reader;
        }

        public DbDataReader DataReader
        {
            get { return myReader; }
        }

        /// <summary>The value; null for a NULL.</summary>
        public object GetValueObject(int index)
        {
            // IsDBNull is checked first, so the As* conversions receive null rather than DBNull.
            return myReader.IsDBNull(index) ? null : myReader.GetValue(index);
        }

        public object GetValueObject(string name)
        {
            return GetValueObject(Ordinal(name));
        }

        /// <summary>
        /// Each typed getter reads one field of the record the reader currently stands on, so Read
        /// must have returned true first.
        /// </summary>
        public string GetValueString(int index) { return BxDataConvert.AsString(GetValueObject(index)); }
        public string GetValueString(string name) { return GetValueString(Ordinal(name)); }
        public int GetValueInt(int index) { return BxDataConvert.AsInt(GetValueObject(index)); }
        public int GetValueInt(string name) { return GetValueInt(Ordinal(name)); }
        public short GetValueShort(int index) { return BxDataConvert.AsShort(GetValueObject(index)); }
        public short GetValueShort(string name) { return GetValueShort(Ordinal(name)); }
        public decimal GetValueDecimal(int index) { return BxDataConvert.AsDecimal(GetValueObject(index)); }
        public decimal GetValueDecimal(string name) { return GetValueDecimal(Ordinal(name)); }
        public double GetValueDouble(int index) { return BxDataConvert.AsDouble(GetValueObject(index)); }
        public double GetValueDouble(string name) { return GetValueDouble(Ordinal(name)); }
        public bool GetValueBool(int index) { return BxDataConvert.AsBool(GetValueObject(index)); }
        public bool GetValueBool(string name) { return GetValueBool(Ordinal(name)); }
        public DateTime GetValueDate(int index) { return BxDataConvert.AsDate(GetValueObject(index)); }
        public DateTime GetValueDate(string name) { return GetValueDate(Ordinal(name)); }

        private int Ordinal(string name)
        {
            // The name is searched for again on every call, and the first field that matches wins;
            // positions are cheaper inside a loop.
            for (int i = 0; i < myReader.FieldCount; i++)
                if (string.Equals(myReader.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            // Unlike the recordset's ArgumentException, an unknown name here throws
            // IndexOutOfRangeException.
            throw new IndexOutOfRangeException("The reader has no field " + name + ".");
        }
    }
}
