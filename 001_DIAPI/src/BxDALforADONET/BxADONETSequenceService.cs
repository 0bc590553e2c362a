/*
 * Hands out sequence codes from one counter per company database, stored as the text Value of the
 * TXSEQNUM Configuration record. GetNextNumber and GetBlock both go through Reserve, which adds to
 * the counter in a short ADO.NET transaction of its own, reads the new value back and works out
 * the first number of the range. A process-wide lock per server and company runs one Reserve at a
 * time for the same database. IncrementSequence, LongToSequence and SequenceToLong only convert
 * between text codes and numbers, and never touch the database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BxDALInterfaces;
using BxLibCore;
using TxDataSets;

namespace BxDALforADONET
{
    /// <summary>
    /// Sequence codes kept in the company database: the last code taken is the Value of the Configuration record
    /// TXSEQNUM (created on first use). Codes are taken in short transactions of their own, so they are never given twice
    /// and survive a restart. A code is the number written with at least eight digits ("00000042").
    /// </summary>
    public class BxADONETSequenceService : BxISequenceService
    {
        #region Variables
        private const string SEQUENCE_CONFIG_CODE = "TXSEQNUM";
        /// <summary>
        /// One lock object per "Server|CompanyDB" key, shared by every instance in the process;
        /// entries are created on demand and never removed.
        /// </summary>
        private static readonly Dictionary<string, object> theLocks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private BxDBConnectionParams myDBConnectionParams;
        #endregion

        public BxADONETSequenceService(BxDBConnectionParams dbConnectionParams)
        {
            myDBConnectionParams = dbConnectionParams;
        }

        public string GetNextNumber()
        {
            return LongToSequence(Reserve(1));
        }

        public void GetBlock(int count, out string first, out string last)
        {
            if (count < 1) throw new ArgumentOutOfRangeException("count", count, "A block has at least one code.");
            long start = Reserve(count);
            first = LongToSequence(start);
            // Example: if the stored counter is 40, Reserve(3) raises it to 43 and returns 41, so
            // first is "00000041" and last is "00000043".
            last = LongToSequence(start + count - 1);
        }

        public string IncrementSequence(ref string sequence)
        {
            return IncrementSequence(ref sequence, 1);
        }

        public string IncrementSequence(ref string sequence, long n)
        {
            // A null or blank code counts as -1, so adding 1 to it gives "00000000".
            sequence = LongToSequence(SequenceToLong(sequence) + n);
            return sequence;
        }

        /// <summary>At least eight digits; a negative number (-1: none) as is.</summary>
        public string LongToSequence(long sequence)
        {
            // "D8" pads only up to eight digits: 42 gives "00000042", while 123456789 keeps all
            // nine digits.
            return sequence < 0 ? sequence.ToString(CultureInfo.InvariantCulture) : sequence.ToString("D8", CultureInfo.InvariantCulture);
        }

        /// <summary>The number of a code; null or "" is -1 (none).</summary>
        public long SequenceToLong(string sequence)
        {
            if (string.IsNullOrEmpty(sequence) || sequence.Trim().Length == 0) return -1;
            // Any text that is not an integer makes long.Parse throw.
            return long.Parse(sequence.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>Takes count numbers from the counter; returns the first.</summary>
        private long Reserve(int count)
        {
            // The typed table supplies only the names of the table and its columns; no rows are
            // loaded from it.
            TxDataSet.ConfigurationDataTable config = TxDataSet.Me.Configuration;
            string where = " WHERE " + BxCoreUtility.ClauseEQForUpdate(config.CodeColumn, SEQUENCE_CONFIG_CODE);
            lock (LockOf(myDBConnectionParams))
            {
                // The loop runs at most two attempts: a first failure is rolled back and retried,
                // and a second failure is rethrown.
                for (int attempt = 0; ; attempt++)
                {
                    BxADONETTransaction tx = new BxADONETTransaction(myDBConnectionParams);
                    try
                    {
                        // the UPDATE comes first so that the transaction holds the record until it commits
                        string value = BxCoreUtility.QuoteName(config.ValueColumn.ColumnName);
                        // The counter is stored as text, so it is cast to BIGINT, raised by count,
                        // and written back as NVARCHAR(20), with UpdatedAt set to the current
                        // time.
                        int updated = tx.Execute("UPDATE " + config.QDBTableName() + " SET " + value + " = CAST(CAST(" + value + " AS BIGINT) + "
                            + count.ToString(CultureInfo.InvariantCulture) + " AS NVARCHAR(20)), "
                            + BxCoreUtility.ClauseEQForUpdate(config.UpdatedAtColumn, DateTime.Now) + where);
                        // No record was updated, so the counter does not exist yet. It is created
                        // holding count, and the block starts at 1. If this INSERT fails, the
                        // catch rolls back and the retry's UPDATE can find the record.
                        if (updated == 0)
                        {
                            tx.Execute("INSERT INTO " + config.QDBTableName() + " (" + BxCoreUtility.QuoteName(config.CodeColumn.ColumnName) + ", "
                                + value + ", " + BxCoreUtility.QuoteName(config.DescriptionColumn.ColumnName) + ", " + BxCoreUtility.QuoteName(config.UpdatedAtColumn.ColumnName)
                                + ") VALUES (" + BxCoreUtility.ToSQLString(SEQUENCE_CONFIG_CODE) + ", " + BxCoreUtility.ToSQLString(count) + ", "
                                + BxCoreUtility.ToSQLString("Last sequence code taken") + ", " + BxCoreUtility.SQLLiteral(DateTime.Now) + ")");
                            // Dispose commits here. If the commit throws, the catch calls Dispose
                            // again, which returns at once because the connection has already been
                            // cleared.
                            tx.Dispose();
                            return 1;
                        }
                        string[] names;
                        // The read-back runs in the same transaction as the UPDATE, so it sees the
                        // counter value this call wrote.
                        List<object[]> records = tx.Query("SELECT " + value + " FROM " + config.QDBTableName() + where, out names);
                        long last = long.Parse(Convert.ToString(records[0][0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        tx.Dispose();
                        // The counter now holds the last number reserved, so the first one is last
                        // - count + 1.
                        return last - count + 1;
                    }
                    catch
                    {
                        tx.SetTransactionRollBackOnly();
                        // Errors from the rollback are swallowed, so the retry or the rethrow
                        // deals with the original exception.
                        try { tx.Dispose(); } catch { }
                        if (attempt >= 1) throw;
                    }
                }
            }
        }

        private static object LockOf(BxDBConnectionParams dbConnectionParams)
        {
            // Two parameter objects that name the same server and company share one lock.
            string key = dbConnectionParams.Server + "|" + dbConnectionParams.CompanyDB;
            lock (theLocks)
            {
                object result;
                if (!theLocks.TryGetValue(key, out result)) theLocks[key] = result = new object();
                return result;
            }
        }
    }
}
