using System.Data;
using BxLibCore;

namespace BxDALforSBODIAPI
{
    /// <summary>
    /// Moves the values of a typed DataSet row into a DI API object.
    /// </summary>
    public static class BxDataTableSBODIAdapter
    {
        /// <summary>
        /// Copies the row's user-field columns (those whose column name starts with U_) into the object's user fields,
        /// and records each value copied in the trace. With ignoreNulls, a null value is left out.
        /// </summary>
        public static void SetFieldValuesFromDataTableRow(SAPbobsCOM.Fields userFields, DataTable dt, DataRow dr, BxDebugValueTrace trace, bool ignoreNulls)
        {
            foreach (DataColumn column in dt.Columns)
            {
                if (!column.ColumnName.StartsWith("U_")) continue;
                if (dr.IsNull(column) && ignoreNulls) continue;
                object value = dr.IsNull(column) ? null : dr[column];
                userFields.Item(column.ColumnName).Value = value;
                if (trace != null) trace.Add(column.ColumnName, value);
            }
        }
    }
}
