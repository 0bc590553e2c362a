using System;
using System.Data;
using BxDALInterfaces;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// Fills a typed table from its database table in an ADO.NET transaction.
    /// </summary>
    public class BxDataTableAdapter
    {
        #region Variables
        private BxIADONETTransaction myTransaction;
        private DataTable myTable;
        private string myFilter;
        private string myOrderBy;
        private int myTop;
        #endregion

        /// <summary>filter (WHERE) and orderBy may be null.</summary>
        public BxDataTableAdapter(BxIADONETTransaction tx, DataTable table, string filter, string orderBy)
            : this(tx, table, filter, orderBy, 0)
        {
        }

        /// <summary>At most top records (all when top &lt;= 0).</summary>
        public BxDataTableAdapter(BxIADONETTransaction tx, DataTable table, string filter, string orderBy, int top)
        {
            myTransaction = tx;
            myTable = table;
            myFilter = filter;
            myOrderBy = orderBy;
            myTop = top;
        }

        /// <summary>Loads the records into the table; returns their number.</summary>
        public int Fill()
        {
            return ((BxADONETTransaction)myTransaction).Fill(myTable, BxDataConvert.SelectSql(myTable, myFilter, myOrderBy, myTop));
        }

        /// <summary>
        /// The record with the code, as a row of the dataset's table whose rows are DR (in a new table of that type);
        /// null when there is none.
        /// </summary>
        public static DR GetByKey<DR>(DataSet ds, BxIADONETTransaction tx, string code) where DR : DataRow
        {
            foreach (DataTable template in ds.Tables)
            {
                if (!(template.NewRow() is DR)) continue;
                DataTable table = (DataTable)Activator.CreateInstance(template.GetType(), true);
                if (table.Columns.Count == 0) table = template.Clone();
                DataColumn key = BxDataConvert.KeyColumns(table)[0];
                new BxDataTableAdapter(tx, table, BxCoreUtility.ClauseEQ(key, code), null).Fill();
                return table.Rows.Count > 0 ? (DR)table.Rows[0] : null;
            }
            throw new ArgumentException("The dataset " + ds.DataSetName + " has no table of " + typeof(DR).Name + ".");
        }
    }
}
