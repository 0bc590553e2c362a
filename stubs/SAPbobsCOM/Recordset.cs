// Stand-in for SAP Business One's DI API (SAPbobsCOM), not SAP's code: the Recordset, which runs SQL on its Company's
// connection (inside the Company's transaction) and reads the records one at a time. As in the DI API, a NULL field
// reads as the empty value of its type ("", 0, 1899-12-30), numbers as int or double.
using System;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public class Recordset
    {
        #region Variables
        private Company myCompany;
        private string[] myNames = new string[0];
        private Type[] myTypes = new Type[0];
        private List<object[]> myRecords = new List<object[]>();
        private int myPosition;
        #endregion

        internal Recordset(Company company)
        {
            myCompany = company;
        }

        /// <summary>Runs the SQL (a query or not) and makes the first record current.</summary>
        public void DoQuery(string queryStr)
        {
            myRecords = myCompany.Query(queryStr, out myNames, out myTypes);
            myPosition = 0;
        }

        public bool EoF
        {
            get { return myPosition >= myRecords.Count; }
        }

        public void MoveNext()
        {
            if (!EoF) myPosition++;
        }

        /// <summary>The fields of the current record (past the last record: empty values).</summary>
        public Fields Fields
        {
            get
            {
                Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < myNames.Length; i++)
                {
                    string name = row.ContainsKey(myNames[i]) ? myNames[i] + "_" + i : myNames[i];
                    row[name] = DIValue(EoF ? DBNull.Value : myRecords[myPosition][i], myTypes[i]);
                }
                return new Fields(row, false);
            }
        }

        private static object DIValue(object value, Type type)
        {
            if (value == null || value is DBNull)
            {
                if (type == typeof(DateTime)) return new DateTime(1899, 12, 30);
                if (type == typeof(decimal) || type == typeof(double) || type == typeof(float)) return 0d;
                if (type != null && type.IsPrimitive && type != typeof(bool) && type != typeof(char)) return 0;
                return "";
            }
            if (value is decimal || value is float) return Convert.ToDouble(value);
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
            if (value is short || value is byte) return Convert.ToInt32(value);
            return value;
        }
    }
}
