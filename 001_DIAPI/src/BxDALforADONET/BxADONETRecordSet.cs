using System;
using BxLibCore;

namespace BxDALforADONET
{
    /// <summary>
    /// A TxADONETRecordset that works in short transactions of its own: each statement runs on a new connection
    /// to the company and is committed at once (rolled back when it fails).
    /// </summary>
    public class BxADONETRecordSet : TxADONETRecordset
    {
        #region Variables
        private BxDBConnectionParams myDBConnectionParams;
        #endregion

        /// <summary>A non-null statement runs at once.</summary>
        public BxADONETRecordSet(BxDBConnectionParams dbConnectionParams, string sql)
        {
            myDBConnectionParams = dbConnectionParams;
            if (sql != null) DoQuery(sql);
        }

        protected override void Run(Action<BxADONETTransaction> work)
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDBConnectionParams))
            {
                try
                {
                    work(tx);
                }
                catch
                {
                    tx.SetTransactionRollBackOnly();
                    throw;
                }
            }
        }
    }
}
