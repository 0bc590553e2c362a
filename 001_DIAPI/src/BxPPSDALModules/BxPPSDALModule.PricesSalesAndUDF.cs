/*
 * Reads and writes SBO company data for the production module: journal entry lines,
 * bill-of-material and production-order lines, item prices and currencies, company settings, sales
 * documents, manufacturing-operation records, items, and the user-defined-field category tables
 * CPRF, CUDC and ONNM. Every method takes the caller's transaction and runs its SQL or
 * business-object call inside it, and none of them commits, so the caller keeps control of commit
 * and rollback. Most statements are built from the BxCoreUtility/BxModuleBase clause helpers and
 * BxPPSDataSet column metadata. The UDF methods instead write table names directly and choose
 * quoted (HANA) or bracketed identifiers from BxCoreUtility.DBTYPE_HANA. Lookups that find nothing
 * return null, 0 or false rather than throwing.
 */
using System;
using BxDALInterfaces;
using BxLibCore;
using BxPPSDataSets;
using BxPPSLocalization;
using BxDALforADONET;
using System.Collections.Generic;
using SAPbobsCOM;
using BxDALforSBODIAPI;

namespace BxPPSDALModules
{
	public partial class BxPPSDALModule : BxModuleBase, IDisposable
	{
		#region BxPPSJournalEntryLinesModule .....................

		#region JournalEntryLines

		/// <summary>
		/// Returns journal entry lines for up to three source documents in one query, building a
		/// WHERE text of bracketed groups joined by OR, one group per doc entry that
		/// BxCoreUtility.IsEmpty does not treat as empty.
		/// </summary>
		public virtual BxPPSDataSet.JournalEntryLinesDataTable JournalEntryLinesQuery(BxISBODITransaction tx, int receiptFromProductionDocEntry, int goodsReceiptDocEntry, int goodsIssueDocEntry)
		{
			// Starts empty so the first group added needs no OR before it; each later group is
			// appended behind " OR ".
			string strFilter = "";

            // Receipt-from-production group: Origin equals the doc entry, TransType is 59 and
            // SourceKey is set, which tells these lines apart from goods-receipt lines that share
            // TransType 59.
            if (!BxCoreUtility.IsEmpty(receiptFromProductionDocEntry))
			{
                // Adds the separator only when an earlier group is already in the filter, so
                // passing just one doc entry yields a single bracketed group with no dangling OR.
                if (!BxCoreUtility.IsEmpty(strFilter)) strFilter += " OR ";

                strFilter +=   "("
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.OriginSBOColumn, receiptFromProductionDocEntry)
                             + " AND "
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.TransTypeSBOColumn, 59)
                             + " AND "
                             + BxCoreUtility.ClauseIsNotNull(BxPPSDataSet.Me.JournalEntryLines.SourceKeySBOColumn) // source key is not null => receipt from production
                             + ")";
			}

            // Goods-receipt group: same TransType 59 as above but SourceKey must be null. If both
            // doc entries are given, the filter becomes "(…59…NOT NULL) OR (…59…IS NULL)".
            if (!BxCoreUtility.IsEmpty(goodsReceiptDocEntry))
			{
                if (!BxCoreUtility.IsEmpty(strFilter)) strFilter += " OR ";

                strFilter +=   "("
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.OriginSBOColumn, goodsReceiptDocEntry)
                             + " AND "
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.TransTypeSBOColumn, 59)
                             + " AND "
                             + BxCoreUtility.ClauseIsNull(BxPPSDataSet.Me.JournalEntryLines.SourceKeySBOColumn) // source key is null => good receipt
                             + ")";
			}

            // Goods-issue group, using TransType 60 and a null SourceKey.
            if (!BxCoreUtility.IsEmpty(goodsIssueDocEntry))
			{
                if (!BxCoreUtility.IsEmpty(strFilter)) strFilter += " OR ";

                strFilter +=   "("
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.OriginSBOColumn, goodsIssueDocEntry)
                             + " AND "
                             + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.JournalEntryLines.TransTypeSBOColumn, 60)
                             + " AND "
                             + BxCoreUtility.ClauseIsNull(BxPPSDataSet.Me.JournalEntryLines.SourceKeySBOColumn) // source key is null => goods issue
                             + ")";
			}

			// When all three doc entries count as empty, the empty filter string is handed
			// unchanged to QueryDataTable; the second argument is passed as null.
			return tx.QueryDataTable<BxPPSDataSet.JournalEntryLinesDataTable>(strFilter, null);
		}

		#endregion

		#endregion

		#region ProductTrees ................................

		/// <summary>
		/// Sets RowImage to imageRelativePath on every bill-of-material line that holds itemCode as
		/// an item-type row, using one UPDATE run in the caller's ADO.NET transaction.
		/// </summary>
		public virtual void ProductTreesUpdateRowImages(BxIADONETTransaction tx, string itemCode, string imageRelativePath)
		{
			// The not-equal test on RowImage skips lines that already hold this path, so only rows
			// that actually change are touched. The row-type test limits the update to rows of
			// type Itm.
			string filterClause = BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductTrees_Lines.ItemCodeSBOColumn, itemCode)
								 + " AND " + BxCoreUtility.ClauseNE(BxPPSDataSet.Me.ProductTrees_Lines.RowImageColumn, imageRelativePath)
								 + " AND " + BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductTrees_Lines.RowTypeColumn, BxPPSDataSet.VVBOMRowType.ToInt(BxPPSDataSet.VVBOMRowTypeEnum.Itm));

			// The table name comes from the dataset metadata, not a literal, so it follows
			// whatever DBTableName maps ProductTrees_Lines to.
			string strCmd = "UPDATE " + BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductTrees_Lines) 
								+ " SET " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductTrees_Lines.RowImageColumn, imageRelativePath)
								+ " WHERE " + filterClause;

			// The recordset is created only to run the UPDATE; the empty using block disposes it
			// straight away, and no result is read.
			using(TxADONETRecordset rec = new TxADONETRecordset(tx, strCmd))
			{
			}
		}

		/// <summary>
		/// updates the issue to backflush flag for several lines of a form with a single sql statement.
		/// 
		/// Should be moved to the ppstreeline as soon as SBO is able to handle double tx structures correctly!!!!
		/// </summary>
		public virtual void ProductTreesUpdateIssueToBackflushForLines(BxIDALTransaction tx, string bomTreeCode, List<int> lineIDs)
		{
			string filterClause = BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductTrees_Lines.FatherColumn, bomTreeCode) 
									+ " AND " + BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductTrees_Lines.LineNumberSBOColumn, lineIDs);

			// One statement sets two columns at once: the issue method to the IssueToBackflush
			// string value and the milestone type to the Intermediate int value. The enum helpers
			// supply the stored representation of each.
			string strCmd = "UPDATE " + BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductTrees_Lines)
									+ " SET " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductTrees_Lines.IssueMethodSBOColumn, BxPPSDataSet.VVIssueMethod.ToString(BxPPSDataSet.VVIssueMethodEnum.IssueToBackflush))
									+ " , " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductTrees_Lines.MilestoneTypeColumn, BxPPSDataSet.VVMilestoneType.ToInt(BxPPSDataSet.VVMilestoneTypeEnum.Intermediate))
									+ " WHERE " + filterClause;

			// GetRecordset runs the statement; the using block only releases the returned object
			// again.
			using (tx.GetRecordset(strCmd))
			{
			}
		}

		#endregion

		#region ProductionOrders ................................

		/// <summary>
		/// updates the issue to backflush flag for several lines of a form with a single sql statement.
		/// 
		/// Should be moved to the ppstreeline as soon as SBO is able to handle double tx structures correctly!!!!
		/// </summary>
		public virtual void ProductionOrderUpdateIssueToBackflushForLines(BxIDALTransaction tx, int prodOrderAbsEntry, List<int> lineIDs)
		{
			// Same pattern as the bill-of-material version, but keyed by the production order's
			// DocEntry (prodOrderAbsEntry) instead of a tree code.
			string filterClause = BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocEntryColumn, prodOrderAbsEntry)
									+ " AND " + BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumberSBOColumn, lineIDs);

			// On production-order lines the issue method lives in
			// ProductionOrderIssueTypeSBOColumn; the milestone type is set to Intermediate in the
			// same UPDATE.
			string strCmd = "UPDATE " + BxCoreUtility.DBTableName(BxPPSDataSet.Me.ProductionOrders_Lines)
									+ " SET " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.ProductionOrderIssueTypeSBOColumn, BxPPSDataSet.VVIssueMethod.ToString(BxPPSDataSet.VVIssueMethodEnum.IssueToBackflush))
									+ " , " + BxCoreUtility.ClauseEQForUpdate(BxPPSDataSet.Me.ProductionOrders_Lines.MilestoneTypeColumn, BxPPSDataSet.VVMilestoneType.ToInt(BxPPSDataSet.VVMilestoneTypeEnum.Intermediate))
									+ " WHERE " + filterClause;

			// Runs the update in the caller's transaction and disposes the recordset at once.
			using (tx.GetRecordset(strCmd))
			{
			}
		}

		#endregion

		#region PriceList ....................................

		/// <summary>
		/// Returns the lowest price-list number in OPLN, or 0 when the table is empty.
		/// </summary>
		public virtual int PriceListGetDefault(BxIADONETTransaction tx)
		{
			int ret = 0;
            // TOP 1 with ORDER BY ListNum picks the smallest ListNum; for lists 1, 2 and 5 the
            // result is 1.
            string strCmd = "SELECT TOP 1 ListNum FROM OPLN ORDER BY ListNum";

            BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
            BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
			// Reads at most one row because of TOP 1. The value is read as a short and widened to
			// int on assignment.
			while (reader.DataReader.Read())
			{
				ret = reader.GetValueShort("ListNum");
			}
			// The reader is closed before returning so the transaction's connection is free for
			// the next command.
			reader.DataReader.Close();

			return ret;
		}

		/// <summary>
		/// Convenience overload that drops the manual-price flag and delegates to the next
		/// overload.
		/// </summary>
		public virtual bool ItemGetPriceAndCurrencyForPriceList(BxIADONETTransaction tx, string itemCode, int listNum, out decimal price, out string currency)
		{
			bool isManual;
			return ItemGetPriceAndCurrencyForPriceList(tx, itemCode, listNum, out price, out currency, out isManual);

		}

		/// <summary>
		/// Delegates with a null local currency, so the full overload looks the currency up in
		/// company details.
		/// </summary>
		public virtual bool ItemGetPriceAndCurrencyForPriceList(BxIADONETTransaction tx, string itemCode, int listNum, out decimal price, out string currency, out bool isManual)
		{
			return ItemGetPriceAndCurrencyForPriceList(tx, itemCode, listNum, out price, out currency, out isManual, null);
		}

        /// <summary>
        /// Looks up an item's price and currency for a price list. listNum -1 and -2 read from the
        /// item master, and any other value reads the matching ITM1 row. Returns true only when a
        /// row was found.
        /// </summary>
        public virtual bool ItemGetPriceAndCurrencyForPriceList(BxIADONETTransaction tx, string itemCode, int listNum, out decimal price, out string currency, out bool isManual, string localCurrency)
        {
            // Outputs are reset first, so on a false return the caller sees an empty currency,
            // price 0 and isManual false.
            currency = "";
            price = 0.0M;
            isManual = false;

            bool success = false;

            // Only the -2 branch uses localCurrency. When the caller passes none, it is read from
            // OADM through GetLocalCurrencyFromCompanyDetails.
            if (BxCoreUtility.IsEmpty(localCurrency)) localCurrency = GetLocalCurrencyFromCompanyDetails(tx);

            if (listNum == -1 || listNum == -2)   // -1 = last purchase prc, -2 = cost pric from item master data
			{
				string strCmd = "SELECT LstEvlPric, LastPurPrc, LastPurCur FROM OITM " +
                                "WHERE ItemCode = " + BxCoreUtility.ToSQLString(itemCode);

                BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
                BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
				if (reader.DataReader.Read())
				{
					decimal lstEvlPric = reader.GetValueDecimal("LstEvlPric");
					decimal lastPurPrc = reader.GetValueDecimal("LastPurPrc");
					string lastPurCur = reader.GetValueString("LastPurCur");

					// -1 returns the last purchase price together with its own purchase currency.
					// -2 returns LstEvlPric but labels it with the company's local currency,
					// because OITM holds no currency for that price. isManual stays false in both
					// cases.
					if (listNum == -1)
					{
						currency = lastPurCur;
						price = lastPurPrc;
					}
					else
					{
                        currency = localCurrency;
						price = lstEvlPric;
					}

					success = true;
				}

				reader.DataReader.Close();
			}
			else   // actual price list
			{
                // Reads the item's price for that list. For example, itemCode "X1" and listNum 3
                // yield Price, Currency and Ovrwritten of the ITM1 row where ItemCode is "X1" and
                // PriceList is 3.
                string strCmd = "SELECT Price, Currency, Ovrwritten FROM ITM1 " +
                                "WHERE ItemCode = " + BxCoreUtility.ToSQLString(itemCode) +
                                " AND PriceList = " + BxCoreUtility.ToSQLString(listNum);

                BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
                BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
				if (reader.DataReader.Read())
				{
					price = reader.GetValueDecimal("Price");
					currency = reader.GetValueString("Currency");
					// isManual reflects the Ovrwritten flag of that price row and is only set in
					// this branch.
					isManual = reader.GetValueBool("Ovrwritten");
					
					success = true;
				}

				reader.DataReader.Close();
			}

			// False means the item, or its price row for the list, was not found; the outputs then
			// keep their reset values.
			return success;
		}

        /// <summary>
        /// Returns the company's main currency from OADM, or null when no row is read.
        /// </summary>
        public virtual string GetLocalCurrencyFromCompanyDetails(BxIADONETTransaction tx)
        {
            string strCmd = "SELECT MainCurncy FROM OADM";
            BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
            BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());

            // Stays null unless a row is read, so callers such as the price lookup can receive
            // null.
            string currency = null;
            if (reader.DataReader.Read())
            {
                currency = reader.GetValueString("MainCurncy");
            }

            reader.DataReader.Close();

            return currency;
        }

        /// <summary>
        /// character indicating the perpentual inventory state from company details
        /// </summary>
        /// <returns>'N' = no perpentual</returns>
        public virtual string GetPerpentualInventoryState(BxIADONETTransaction tx)
        {
            // Reads ContInvnt from the first OADM row; returns null if OADM has no row.
            string strCmd = "SELECT ContInvnt FROM OADM";
            BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
            BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());

            string state = null;
            if (reader.DataReader.Read())
            {
                state = reader.GetValueString("ContInvnt");
            }

            reader.DataReader.Close();

            return state;
        }

		#endregion

        #region SalesQuotations / SalesOrders ......................................................

        /// <summary>
        /// Fills a fresh SalesOrders table filtered on DocEntry and returns its single row, or null
        /// when none matches.
        /// </summary>
        public virtual BxPPSDataSet.SalesOrdersRow SalesOrdersGetByDocEntry(BxIADONETTransaction tx, int docEntry)
        {
            string strFilter = BxModuleBase.ClauseEQ(BxPPSDataSet.Me.SalesOrders.DocEntrySBOColumn, docEntry);

            BxPPSDataSet.SalesOrdersDataTable dt = BxPPSDataSet.Me.NewSalesOrdersDataTable();

            // Fill returns the number of rows loaded into dt, and that count decides the result
            // below.
            int cnt = new BxDataTableAdapter(tx, dt, strFilter, null).Fill();

            // More than one row throws with a localized message that includes the filter text;
            // exactly one row returns dt[0]; zero rows return null.
            if (cnt>1) 
                throw new Exception(L.MoreThanOneSalesOrderLineFoundByFilterFormat(strFilter));
            else if (cnt == 1)
                return dt[0];
            else
                return null;
        }

        /// <summary>
        /// Same lookup as SalesOrdersGetByDocEntry, run against SalesQuotations and keyed by
        /// DocEntry.
        /// </summary>
        public virtual BxPPSDataSet.SalesQuotationsRow SalesQuotationsGetByDocEntry(BxIADONETTransaction tx, int docEntry)
        {
            string strFilter = BxModuleBase.ClauseEQ(BxPPSDataSet.Me.SalesQuotations.DocEntrySBOColumn, docEntry);

            BxPPSDataSet.SalesQuotationsDataTable dt = BxPPSDataSet.Me.NewSalesQuotationsDataTable();

            int cnt = new BxDataTableAdapter(tx, dt, strFilter, null).Fill();

            if (cnt > 1)
                throw new Exception(L.MoreThanOneSalesQuotationFoundByFilterFormat(strFilter));
            else if (cnt == 1)
                return dt[0];
            else
                return null;
        }

        /// <summary>
        /// Quotation lookup by document number. Null means no match, and duplicates throw instead
        /// of returning the first row.
        /// </summary>
        public virtual BxPPSDataSet.SalesQuotationsRow SalesQuotationsGetByDocNum(BxIADONETTransaction tx, int docNum)
        {
            string strFilter = BxModuleBase.ClauseEQ(BxPPSDataSet.Me.SalesQuotations.DocNumSBOColumn, docNum);

            BxPPSDataSet.SalesQuotationsDataTable dt = BxPPSDataSet.Me.NewSalesQuotationsDataTable();

            int cnt = new BxDataTableAdapter(tx, dt, strFilter, null).Fill();

            if (cnt > 1)
                throw new Exception(L.MoreThanOneSalesQuotationFoundByFilterFormat(strFilter));
            else if (cnt == 1)
                return dt[0];
            else
                return null;
        }

        /// <summary>
        /// Order lookup by DocNum. It reuses the sales-order message for the duplicate case.
        /// </summary>
        public virtual BxPPSDataSet.SalesOrdersRow SalesOrdersGetByDocNum(BxIADONETTransaction tx, int docNum)
        {
            string strFilter = BxModuleBase.ClauseEQ(BxPPSDataSet.Me.SalesOrders.DocNumSBOColumn, docNum);

            BxPPSDataSet.SalesOrdersDataTable dt = BxPPSDataSet.Me.NewSalesOrdersDataTable();

            int cnt = new BxDataTableAdapter(tx, dt, strFilter, null).Fill();

            if (cnt > 1)
                throw new Exception(L.MoreThanOneSalesOrderLineFoundByFilterFormat(strFilter));
            else if (cnt == 1)
                return dt[0];
            else
                return null;
        }

        #endregion

        #region ManufacturingOperation ......................................................

        /// <summary>
        /// removes a manufacturing operation from the database with help of the sbo bos
        /// </summary>
        public virtual void ManufacturingOperationRemoveSBO(BxISBODITransaction tx, string itemCode)
        {
            // Deletes every record tied to one operation code from six tables with plain SQL
            // DELETEs inside the caller's transaction. Each statement gets its own recordset,
            // which is closed before the next is created.
            string deleteStatement = "";

            // Resource requirements are removed first, matched on their OperationCode column.
            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.OperationResourceRequirements) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.OperationResourceRequirements.OperationCodeColumn, itemCode);
            BxDALSQLRecordset recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();

            // The operation itself is matched on its Name column, which holds the same code passed
            // as itemCode.
            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ManufacturingOperation) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.ManufacturingOperation.NameColumn, itemCode);
            recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();

            // Cost amounts reference the operation through a ManufacturingOperation column rather
            // than an operation-code column.
            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.MaCCCostAmount) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.MaCCCostAmount.ManufacturingOperationColumn, itemCode);
            recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();

            // Parameters of the operation, matched on OperationCode.
            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.ManufacturingOperationParameters) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.ManufacturingOperationParameters.OperationCodeColumn, itemCode);
            recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();

            // Quality-assurance journal lines are deleted before their heads; both are matched on
            // OperationCode.
            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.QualityAssuranceJournal) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.QualityAssuranceJournal.OperationCodeColumn, itemCode);
            recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();

            deleteStatement = "DELETE FROM " + QDBTableName(BxPPSDataSet.Me.QualityAssuranceJournalHead) +
                              " WHERE " + BxModuleBase.ClauseEQ(BxPPSDataSet.Me.QualityAssuranceJournalHead.OperationCodeColumn, itemCode);
            recordset = new BxDALSQLRecordset(tx, null);
            recordset.DoQuery(deleteStatement);
            recordset.Close();
        }

        #endregion

        #region ItemGroups ......................................................

        /// <summary>
        /// Removes an item master record through the DI API Items object. Returns false when the
        /// item is not found or removal fails; only the failure case fills errorMessage.
        /// </summary>
        public virtual bool ItemRemove(BxISBODITransaction tx, string itemCode, out string errorMessage)
        {
            errorMessage = null;
            // The interface is cast to the concrete BxSBODITransaction to reach its Company, so
            // any other implementation raises InvalidCastException here. The using block disposes
            // the business object on every path.
            using (SBODIBOItems bo = new SBODIBOItems(((BxSBODITransaction)tx).Company))
            {
                // A failed GetByKey returns false with errorMessage still null, which tells "not
                // found" apart from "removal refused".
                bool success = bo.GetByKey(itemCode);
                if (!success)
                    return false;

                try
                {
                    bo.Remove();
                }
                catch (SBODIBOException)
                {
                    // The description is read from the company's last DI error, which the failed
                    // Remove left behind.
                    errorMessage = ((BxSBODITransaction)tx).Company.GetLastErrorDescription();
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region UDF .........................................................

        /// <summary>
        /// Checks whether a CPRF row exists for this form, item, user and column -1. The stored
        /// FormID is the given formID prefixed with a minus sign, e.g. "150" becomes "-150".
        /// </summary>
        public virtual bool UDFCategoryIsAssignedToForm(BxIADONETTransaction tx, string formID, string itemID, int categoryCodeID, int visualIndex, int userSign)
        {
            string strCmd = "SELECT 1 FROM [CPRF] WHERE FormID = " + BxCoreUtility.ToSQLString("-" + formID) + " AND ItemID = " + BxCoreUtility.ToSQLString(itemID) + " AND ColID = " + BxCoreUtility.ToSQLString(-1) + " AND UserSign = " + BxCoreUtility.ToSQLString(userSign);
            // HANA needs double-quoted identifiers, while the other database type uses brackets;
            // the filter values are the same in both forms.
            if (BxCoreUtility.DBTYPE_HANA)
                strCmd = "SELECT 1 FROM \"CPRF\" WHERE \"FormID\" = " + BxCoreUtility.ToSQLString("-" + formID) + " AND \"ItemID\" = " + BxCoreUtility.ToSQLString(itemID) + " AND \"ColID\" = " + BxCoreUtility.ToSQLString(-1) + " AND \"UserSign\" = " + BxCoreUtility.ToSQLString(userSign);

            BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
            BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
		    // The first row read settles the answer; the reader is closed before each return so
		    // the connection stays usable.
		    while (reader.DataReader.Read()) 
			{
                reader.DataReader.Close();
                return true;
			}

            reader.DataReader.Close();
		    return false;
        }

        /// <summary>
        /// Updates the existing CPRF row with the same key as UDFCategoryIsAssignedToForm. The
        /// category code ID is written into the Width column and visualIndex into VisualIndx.
        /// </summary>
        public virtual void UDFCategoryAssignToFormUpdate(BxIADONETTransaction tx, string formID, string itemID, int categoryCodeID, int visualIndex, int userSign)
        {
            string strCmd;

            // Only identifier quoting differs between the two branches; the SET values and key
            // columns are identical.
            if (BxCoreUtility.DBTYPE_HANA)
            {
                strCmd =   "UPDATE \"CPRF\" "
                        + "SET \"Width\" = " + BxCoreUtility.ToSQLString(categoryCodeID) + ", "
                        + "\"VisualIndx\" = " + BxCoreUtility.ToSQLString(visualIndex) + " "
                        + "WHERE \"FormID\" = " + BxCoreUtility.ToSQLString("-" + formID) + " "
                        + "AND \"ItemID\" = " + BxCoreUtility.ToSQLString(itemID) + " "
                        + "AND \"ColID\" = " + BxCoreUtility.ToSQLString(-1) + " "
                        + "AND \"UserSign\" = " + BxCoreUtility.ToSQLString(userSign);
            }
            else
            {
                strCmd =   "UPDATE [CPRF] "
                            + "SET Width = " + BxCoreUtility.ToSQLString(categoryCodeID) + ", "
                            + "VisualIndx = " + BxCoreUtility.ToSQLString(visualIndex) + " "
                            + "WHERE FormID = " + BxCoreUtility.ToSQLString("-"+formID) + " "
                            + "AND ItemID = " + BxCoreUtility.ToSQLString(itemID) + " "
                            + "AND ColID = " + BxCoreUtility.ToSQLString(-1) + " "
                            + "AND UserSign = " + BxCoreUtility.ToSQLString(userSign);                    
            }

		    // Runs as a non-query in the caller's transaction; if no row has this key, nothing
		    // changes and no error is raised.
		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a new CPRF row for the same key that UDFCategoryIsAssignedToForm checks, storing
        /// the category code ID in Width.
        /// </summary>
        public virtual void UDFCategoryAssignToForm(BxIADONETTransaction tx, string formID, string itemID, int categoryCodeID, int visualIndex, int userSign)
        {
            string strCmd;

            if (BxCoreUtility.DBTYPE_HANA)
                strCmd = "INSERT INTO \"CPRF\" (\"FormID\", \"ItemID\", \"ColID\", \"Width\", \"VisInForm\", \"VisualIndx\", \"EditInForm\", \"VisInExpnd\", \"ExpandIndx\", \"EditInEXP\", \"Folded\", \"UserSign\", \"ExtDisable\", \"ExtInvsbl\") VALUES (";
            else
                strCmd = "INSERT INTO [CPRF] (FormID, ItemID, ColID, Width, VisInForm, VisualIndx, EditInForm, VisInExpnd, ExpandIndx, EditInEXP, Folded, UserSign, ExtDisable, ExtInvsbl) VALUES (";

            // Values follow the column list in order. The row is visible and editable in the form,
            // not visible or editable in the expanded view, not folded and not disabled or hidden,
            // and ExpandIndx is NULL.
            strCmd +=  "" + BxCoreUtility.ToSQLString("-" + formID) + ", "
                    + "" + BxCoreUtility.ToSQLString(itemID) + ", "
                    + "" + BxCoreUtility.ToSQLString(-1) + ", "
                    + "" + BxCoreUtility.ToSQLString(categoryCodeID) + ", "
                    + "" + BxCoreUtility.ToSQLString("Y") + ", "
                    + "" + BxCoreUtility.ToSQLString(visualIndex) + ", "
                    + "" + BxCoreUtility.ToSQLString("Y") + ", "
                    + "" + BxCoreUtility.ToSQLString("N") + ", NULL, "
                    + "" + BxCoreUtility.ToSQLString("N") + ", "
                    + "" + BxCoreUtility.ToSQLString("N") + ", "
                    + "" + BxCoreUtility.ToSQLString(userSign) + ", "
                    + "" + BxCoreUtility.ToSQLString("N") + ", "
                    + "" + BxCoreUtility.ToSQLString("N") + ")";

		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns true when CUDC already holds a row with this CodeID.
        /// </summary>
        public virtual bool UDFCategoryCodeIDExists(BxIADONETTransaction tx, int codeID)
        {
		    // Bracketed table and column names are used unless DBTYPE_HANA switches to the quoted
		    // form below.
		    string strCmd = "SELECT 1 FROM [CUDC] WHERE CodeID = " + BxCoreUtility.ToSQLString(codeID);
		    if (BxCoreUtility.DBTYPE_HANA)
		        strCmd = "SELECT 1 FROM \"CUDC\" WHERE \"CodeID\" = " + BxCoreUtility.ToSQLString(codeID);

		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
		    while (reader.DataReader.Read()) 
			{
                reader.DataReader.Close();
                return true;
			}

            reader.DataReader.Close();
		    return false;
        }

        /// <summary>
        /// Returns the CodeID of the first CUDC row with this NameID and minus-prefixed FormID, or
        /// 0 if none exists; formID is an int here but is stored as text such as "-150".
        /// </summary>
        public virtual int UDFCategoryGetCodeIDForNameIDAndFormID(BxIADONETTransaction tx, string nameID, int formID)
        {
		    string strCmd = "SELECT CodeID FROM [CUDC] WHERE NameID = " + BxCoreUtility.ToSQLString(nameID) + " AND FormID = " + BxCoreUtility.ToSQLString("-" + formID);
		    if (BxCoreUtility.DBTYPE_HANA)
		        strCmd = "SELECT \"CodeID\" FROM \"CUDC\" WHERE \"NameID\" = " + BxCoreUtility.ToSQLString(nameID) + " AND \"FormID\" = " + BxCoreUtility.ToSQLString("-" + formID);

		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
		    while (reader.DataReader.Read()) 
			{
                // The first row is returned at once, so duplicates for the same name and form are
                // not detected.
                int ret = reader.GetValueInt("CodeID");
                reader.DataReader.Close();
                return ret;
			}

            reader.DataReader.Close();
		    return 0;
        }

        /// <summary>
        /// returns the next number to be assigned to an new udf category
        /// </summary>
        public virtual int GetNextSBOUDFCategorySequenceNumber(BxIADONETTransaction tx)
        {
            string strCmd;

            // The increment runs first so the value read afterwards already belongs to this call.
            if (BxCoreUtility.DBTYPE_HANA)
            {
                strCmd = "UPDATE \"ONNM\" SET \"AutoKey\" = \"AutoKey\" + 1 "
                            + " WHERE \"ObjectCode\" = " + BxCoreUtility.ToSQLString(SBONUMBERINGOBJECTCODE_UDFCATEGORY);
            }
            else
            {
                strCmd = "UPDATE [ONNM] SET AutoKey = AutoKey + 1 "
                            + " WHERE ObjectCode = " + BxCoreUtility.ToSQLString(SBONUMBERINGOBJECTCODE_UDFCATEGORY);
                                    
            }

            BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
            cmd.ExecuteNonQuery();

            if (BxCoreUtility.DBTYPE_HANA)
            {
                strCmd = "SELECT \"AutoKey\" FROM \"ONNM\" WHERE \"ObjectCode\" = " + BxCoreUtility.ToSQLString(SBONUMBERINGOBJECTCODE_UDFCATEGORY);
            }
            else
            {
                strCmd = "SELECT AutoKey FROM [ONNM] WHERE ObjectCode = " + BxCoreUtility.ToSQLString(SBONUMBERINGOBJECTCODE_UDFCATEGORY);
            }

            cmd = new BxSqlCommand(strCmd, tx);
            BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
		    while (reader.DataReader.Read()) 
		    {
                int ret = reader.GetValueInt("AutoKey");
                // Worked example: AutoKey 7 becomes 8 after the UPDATE, 8 is read, and 7 is
                // returned.
                ret--;          // AutoKey stores the number for the next object

                reader.DataReader.Close();
                return ret;
		    }

            reader.DataReader.Close();
            // Zero is returned when ONNM has no row for the object code; the UPDATE then changed
            // nothing either.
            return 0;
        }

        /// <summary>
        /// Changes the CodeID of the CUDC row that matches name, minus-prefixed form and user.
        /// </summary>
        public virtual void UDFCategoryUpdate(BxIADONETTransaction tx, int codeID, string nameID, int formID, int userSign)
        {
            string strCmd;

            if (BxCoreUtility.DBTYPE_HANA)
            {
                strCmd = "UPDATE \"CUDC\" "
                            + "SET \"CodeID\" = " + BxCoreUtility.ToSQLString(codeID) + " "
                            + "WHERE \"NameID\" = " + BxCoreUtility.ToSQLString(nameID) + " "
                            + "AND \"FormID\" = " + BxCoreUtility.ToSQLString("-" + formID) + " "
                            + "AND \"UserSign\" = " + BxCoreUtility.ToSQLString(userSign);
            }
            else
            {
                strCmd = "UPDATE [CUDC] "
                            + "SET CodeID = " + BxCoreUtility.ToSQLString(codeID) + " "
                            + "WHERE NameID = " + BxCoreUtility.ToSQLString(nameID) + " "
                            + "AND FormID = " + BxCoreUtility.ToSQLString("-"+formID) + " "
                            + "AND UserSign = " + BxCoreUtility.ToSQLString(userSign);                    
            }

		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one CUDC row; FormID gets the same minus prefix that the lookup and update
        /// methods expect, so those methods find the new row.
        /// </summary>
        public virtual void UDFCategoryCreate(BxIADONETTransaction tx, int codeID, string nameID, int formID, int userSign)
        {
            string strCmd;

            if (BxCoreUtility.DBTYPE_HANA)
                strCmd = "INSERT INTO \"CUDC\" (\"CodeID\", \"NameID\", \"FormID\", \"UserSign\") VALUES (";
            else
                strCmd = "INSERT INTO [CUDC] (CodeID, NameID, FormID, UserSign) VALUES (";

		    strCmd +=   "" + BxCoreUtility.ToSQLString(codeID) + ", "
                        + "" + BxCoreUtility.ToSQLString(nameID) + ", "
                        + "" + BxCoreUtility.ToSQLString("-"+formID) + ", "
                        + "" + BxCoreUtility.ToSQLString(userSign) + ")";

		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes all CUDC rows whose NameID starts with nameIDLike, because a percent wildcard is
        /// appended; "ABC" removes "ABC", "ABC1" and "ABCX".
        /// </summary>
        public virtual void UDFCategoryDeleteLike(BxIADONETTransaction tx, string nameIDLike)
        {
            string strCmd;

            if (BxCoreUtility.DBTYPE_HANA)                
                strCmd = "DELETE FROM \"CUDC\" WHERE \"NameID\" LIKE " + BxCoreUtility.ToSQLString(nameIDLike+"%");
            else
                strCmd = "DELETE FROM [CUDC] WHERE NameID LIKE " + BxCoreUtility.ToSQLString(nameIDLike+"%");

		    // Executes in the caller's transaction; the number of deleted rows is not returned.
		    BxSqlCommand cmd = new BxSqlCommand(strCmd, tx);
		    cmd.ExecuteNonQuery();
        }

        #endregion
	}
}
