/*
 * Wraps SQL access to the company database and the creation of SAP Business One DI API documents.
 * The utility members run SQL through an ADO.NET transaction wrapper: they read catalog tables,
 * execute script files or count duplicate values. The inventory members turn rows of typed request
 * DataTables into DI documents. Each one first calls DoDummyUpdateToAvoidConcurrencyProblemsForDI,
 * fills the document line by line, calls Add and reads the new key from the company object. Shared
 * helpers attach serial, batch and bin-location rows to the current document line by matching
 * request-code columns, while myLastInfoMessage collects server messages during
 * ValidateFKConstraints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDataSets;
using TxDataSets;
using SAPbobsCOM;
using BxPPSLocalization;

namespace BxPPSDALModules
{
    public partial class BxPPSDALModule : BxModuleBase, IDisposable
    {
        /// <summary>
        /// Holds the text of server info messages. ValidateFKConstraints empties it before running
        /// its script and returns it afterwards, and the two handlers below append to it in
        /// between.
        /// </summary>
        protected string myLastInfoMessage;
        protected const int ITEMLASTPURCHASEPRICE_LISTNUM = -1;
        protected const int ITEMLASTEVALPRICE_LISTNUM = -2;
        protected const string SBONUMBERINGOBJECTCODE_UDFCATEGORY = "114";

        /// <summary>
        /// The body is empty, so disposing an instance releases nothing and a using block around
        /// the module only marks its scope.
        /// </summary>
        public void Dispose()
        {
        }

        // Util
        #region "Util

        public virtual List<string> GetUserDefinedColumnsForTable(BxIADONETTransaction tx, string tableName)
        {
            // Collects the names of columns starting with "U_" in every catalog object whose name
            // begins with tableName, reading the SQL Server syscolumns and sysobjects views; the
            // [_] escape makes the underscore literal instead of a LIKE wildcard.
            List<string> mylist = new List<string>();
            // Quotes in the prefix are doubled, and null becomes an empty prefix that matches
            // every object. Because matching is by prefix, "ABC" also picks up columns of an
            // object named "ABCD", so the same column name can appear more than once in the list.
            string sql = "select name from syscolumns where name like 'U[_]%' and id in (select id from sysobjects where name like '" + (tableName ?? "").Replace("'", "''") + "%')";
            BxSqlCommand mycmd = new BxSqlCommand(sql, tx);
            BxSQLDataReader reader = new BxSQLDataReader(mycmd.ExecuteReader());

            while (reader.DataReader.Read())
            {
                // Reads the "name" column of the current catalog row.
                string cname = reader.GetValueString("name");
                mylist.Add(cname);
            }

            // The reader is closed after the last row so the transaction's connection can execute
            // the next command.
            reader.DataReader.Close();

            return mylist;
        }

        public virtual string GetTempDirectory()
        {
            // The folder is BX\Tmp under the current user's roaming application-data folder.
            string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BX\\Tmp");
            // Path.Combine keeps the literal backslash inside "BX\Tmp", so it is swapped for the
            // platform separator: on Windows nothing changes, on Unix the tail becomes BX/Tmp.
            tempDir = tempDir.Replace('\\', Path.DirectorySeparatorChar);
            // The folder is created on first use; later calls find it and just return the path,
            // and CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);

            return tempDir;
        }

        public virtual DR GetUserTableRow<DR>(BxIADONETTransaction tx, string code) where DR : DataRow
        {
            // Delegates the key lookup to BxDataTableAdapter on the shared BxPPSDataSet.Me
            // instance; DR selects the table and code is the key value.
            return BxDataTableAdapter.GetByKey<DR>(BxPPSDataSet.Me, tx, code);
        }

        public virtual int SetupFKConstraints(BxIADONETTransaction tx)
        {
            // The relative path is resolved against the process's current working directory, three
            // levels up; if the file is absent, the StreamReader constructor throws before the try
            // is entered.
            string fileName = "..\\..\\..\\BxPPSCore\\DataBaseCheck\\fkconstraints.sql";
            StreamReader fs = new StreamReader(fileName);
            try
            {
                string sql = fs.ReadToEnd();
                BxSqlCommand cmd = new BxSqlCommand(sql, tx);
                // The whole script is sent as one command, and the method returns whatever the
                // command's ExecuteNonQuery reports.
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                // The reader is closed even when execution throws.
                fs.Close();
            }            
        }

        protected void OnInfoMessage_ODBC(object sender, OdbcInfoMessageEventArgs args)
        {
            // Each error in the event is appended without a separator, so messages "a" and "b"
            // become "ab".
            foreach (OdbcError error in args.Errors)
            {
                myLastInfoMessage += error.Message;
            }
        }

        /// <summary>
        /// SQL Server counterpart of OnInfoMessage_ODBC; it appends each error message to the same
        /// field.
        /// </summary>
        protected void OnInfoMessage(object sender, SqlInfoMessageEventArgs args)
        {
            foreach (SqlError error in args.Errors)
            {
                myLastInfoMessage += error.Message;
            }
        }

        public virtual string ValidateFKConstraints(BxIADONETTransaction tx)
        {
            // Both script names are relative, so the files are looked up in the current working
            // directory. The variant is chosen from the global HANA flag, not from the connection
            // type.
            string fileName = BxCoreUtility.DBTYPE_HANA ? "HANA_foreignkeyvalidator_execute.sql" : "foreignkeyvalidator.sql";
            StreamReader fs = new StreamReader(fileName);
            try
            {
                string sql = fs.ReadToEnd();
                // On SQL Server, FireInfoMessageEventOnUserErrors makes SqlClient raise errors of
                // severity up to 16 as InfoMessage events instead of exceptions, so messages the
                // script raises are collected rather than aborting the command.
                if (BxCoreUtility.DBTYPE_HANA)
                {
                    // The HANA script carries a schema placeholder that is filled with the company
                    // database name. The transaction's connection is then treated as an ODBC
                    // connection, and its info messages are routed to the ODBC handler.
                    sql = sql.Replace("#SCHEMANAME#", tx.DBConnectionParams.CompanyDB);
                    (((BxADONETTransaction)tx).Connection as OdbcConnection).InfoMessage += new OdbcInfoMessageEventHandler(OnInfoMessage_ODBC);
                }
                else
                {
                    (((BxADONETTransaction)tx).Connection as SqlConnection).InfoMessage += new SqlInfoMessageEventHandler(OnInfoMessage);
                    (((BxADONETTransaction)tx).Connection as SqlConnection).FireInfoMessageEventOnUserErrors = true;
                }
                BxSqlCommand cmd = new BxSqlCommand(sql, tx);
                // The field is cleared right before execution so the returned text holds only this
                // run's messages.
                myLastInfoMessage = "";
                cmd.ExecuteNonQuery();
                // Returns the concatenated messages, or an empty string when the script reported
                // nothing.
                return myLastInfoMessage;
            }
            finally
            {
                fs.Close();
                // The handlers are detached in finally so repeated calls do not stack handlers and
                // append each message several times. A new delegate instance removes the old one
                // because delegates compare by target and method.
                if (BxCoreUtility.DBTYPE_HANA)
                    (((BxADONETTransaction)tx).Connection as OdbcConnection).InfoMessage -= new OdbcInfoMessageEventHandler(OnInfoMessage_ODBC);
                else
                    (((BxADONETTransaction)tx).Connection as SqlConnection).InfoMessage -= new SqlInfoMessageEventHandler(OnInfoMessage);
            }            
        }

         /// <summary>
        /// Validate BxID column. Return the number of duplicates
        /// </summary>
        public virtual int ValidateBxIDColumn(BxIADONETTransaction tx, string tableName)
        {
            // The inner query groups non-null BxID values, and the outer query counts groups with
            // more than one row. Example: values A, A, B, C, C, C give groups A=2, B=1, C=3, so
            // the result is 2; NULLs never count.
            string sql = "SELECT COUNT(*) AS RESULT FROM (SELECT COUNT(*) AS C, U_BXPBxID FROM " + tableName + " WHERE U_BXPBxID IS NOT NULL GROUP BY U_BXPBxID) X where X.C > 1";
            BxSqlCommand cmd = new BxSqlCommand(sql, tx);
            int result = 0;
            try
            {
                result = BxCoreUtility.ToInt(cmd.ExecuteScalar());
            }
            catch(Exception)
            {
                // Any failure, such as a table lacking the U_BXPBxID column, maps to -1, which
                // keeps it apart from a valid count of 0.
                result = -1;
            }
            return result;
        }
        #endregion "Util

        // Inventory
        #region "Inventory

        public virtual string JournalEntryCreate(BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.JournalEntryLinesDataTable lines, DateTime postingDate, DateTime dueDate, DateTime docDate, string ref1, string ref2, string remarks, bool throwExceptionOnError, out string errorMessage)
        {
            // JournalEntry
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);

            // Builds one journal entry from the lines table, sets the header dates and references,
            // and adds it through the DI API. The wrapper is disposed when the block ends, whether
            // Add succeeds or throws.
            using (SBODIJournalEntryDocument documentAPI = new SBODIJournalEntryDocument(((BxSBODITransaction)tx).Company))
            {
                int lineNum = 1;

                foreach (BxPPSDataSet.JournalEntryLinesRow line in lines)
                {
                    // Debit and credit are written on every line as given; the decimal amounts are
                    // converted because the DI properties are double.
                    documentAPI.Document_Lines_AccountCode = line.AccountCodeSBO;
                    documentAPI.Document_Lines_Debit = BxCoreUtility.DecimalToDouble(line.DebitAmountSBO);
                    documentAPI.Document_Lines_Credit = BxCoreUtility.DecimalToDouble(line.CreditAmountSBO);
                    
                    // Optional texts are set only when non-empty, so the DI defaults remain for
                    // blank values.
                    if (!BxCoreUtility.IsEmpty(line.OffsetAccountSBO))
                        documentAPI.Document_Lines_ContraAccount = line.OffsetAccountSBO;

                    if (!BxCoreUtility.IsEmpty(line.RowDetailsSBO))
                        documentAPI.Document_Lines_LineMemo = line.RowDetailsSBO;

                    if (!BxCoreUtility.IsEmpty(line.Reference1SBO))
                        documentAPI.Document_Lines_Reference1 = line.Reference1SBO;

                    if (!BxCoreUtility.IsEmpty(line.Reference2SBO))
                        documentAPI.Document_Lines_Reference2 = line.Reference2SBO;

                    // A DI document starts with one open line, so Document_Lines_Add is called
                    // only between lines and no empty trailing line is left. With three rows, Add
                    // runs after the first and second; with one row it never runs; with an empty
                    // table, no line is filled before Add.
                    if (lineNum != lines.Count)
                        documentAPI.Document_Lines_Add();
                    lineNum++;
                }

                // The posting date maps to ReferenceDate, the document date to TaxDate, and
                // dueDate to DueDate.
                documentAPI.ReferenceDate = postingDate;
                documentAPI.DueDate = dueDate;
                documentAPI.TaxDate = docDate;
                if (!BxCoreUtility.IsEmpty(ref1))
                    documentAPI.Reference = ref1;
                if (!BxCoreUtility.IsEmpty(ref2))
                    documentAPI.Reference2 = ref2;
                if (!BxCoreUtility.IsEmpty(remarks))
                    documentAPI.Memo = remarks;

                // Add returns null on success and otherwise the error text, unless
                // throwExceptionOnError makes it throw instead.
                errorMessage = documentAPI.Add(throwExceptionOnError);
                // On failure the caller gets null as the key and reads the reason from
                // errorMessage.
                if (errorMessage != null) return null;

                // The new entry's key is read from the company right after Add, so no other DI add
                // may run in between.
                return ((BxSBODITransaction)tx).Company.GetNewObjectKey();
            }
        }

        public virtual int StockTransfer(BxIADONETTransaction adoTx, BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.StockTransferLineRequestDataTable lines, string fromWarehouse, string supplier, int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage)
        {
            // Convenience overload with no serial or batch rows and PDC transaction type None.
            return StockTransfer(adoTx, tx, lines, null, fromWarehouse, supplier, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError, out errorMessage, BxPPSDataSet.VVPDCTransactionTypeEnum.None);
        }
        
        public virtual int StockTransfer(BxIADONETTransaction adoTx, BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.StockTransferLineRequestDataTable lines, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable batches, string fromWarehouse, string supplier, int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, BxPPSDataSet.VVPDCTransactionTypeEnum pdcTransactionType)
        {
            // Runs before the DI object is created, as in the other DI document methods here.
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);

            using (SBODIBOStockTransfer documentAPI = new SBODIBOStockTransfer(((BxSBODITransaction)tx).Company))
            {
                // The source warehouse is set once on the header, while each line carries its own
                // target warehouse.
                documentAPI.FromWarehouse = fromWarehouse;
                if (!BxCoreUtility.IsEmpty(comments))
                    documentAPI.Comments = comments;
                // The supplier is checked only against null, so an empty string is still assigned.
                if (supplier != null)
                {
                    documentAPI.CardCode = supplier;
                }

                int lineNum = 1;

                foreach (BxPPSDataSet.StockTransferLineRequestRow line in lines)
                {
                    // A non-positive quantity throws in the middle of the build; the transfer is
                    // never added, and the using block disposes the wrapper.
                    if (line.QuantityTrans <= 0.0M)
                        throw new Exception(L.QuantityMustBeGreaterThanZero);
                    documentAPI.StockTransfer_Lines_ItemCode = line.ItemCodeTrans;
                    documentAPI.StockTransfer_Lines_Quantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    documentAPI.StockTransfer_Lines_WarehouseCode = line.ToWarehouseTrans;
                    if (!BxCoreUtility.IsEmpty(line.DistributionRuleTrans))
                        documentAPI.StockTransfer_Lines_DistributionRule = line.DistributionRuleTrans;

                    // A batch row belongs to this line when its StockTransferLineReqCodeTrans
                    // equals the line's Code. The first match fills the batch slot the line
                    // already has, and each further match first calls
                    // StockTransfer_Lines_BatchNumbers_Add, so two matching rows cause one Add.
                    if (batches != null)
                    {
                        bool first = true;
                        foreach (BxPPSDataSet.IssueReceiptLineSerialBatchRequestRow batch in batches)
                        {
                            if (batch.StockTransferLineReqCodeTrans == line.Code)
                            {
                                if (!first)
                                {
                                    documentAPI.StockTransfer_Lines_BatchNumbers_Add();
                                }
                                else
                                    first = false;

                                documentAPI.StockTransfer_Lines_BatchNumbers_BatchNumber = batch.SerialBatchNoTrans;
                                // The batch quantity is assigned as stored, and every batch gets
                                // docDate as its manufacturing date.
                                documentAPI.StockTransfer_Lines_BatchNumbers_Quantity = batch.QuantityTrans;
                                documentAPI.StockTransfer_Lines_BatchNumbers_ManufacturingDate = docDate;
                            }
                        }
                    }

                    // The U_PMX_ user fields are written only when IsPmxTransactionTrans is set,
                    // and each one only when its value is non-empty.
                    if (line.IsPmxTransactionTrans)
                    {
                        if (!BxCoreUtility.IsEmpty(line.PmxStorageLocationCodeTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_LOCO", line.PmxStorageLocationCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQualityStatusCodeTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_QYSC", line.PmxQualityStatusCodeTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQuantityTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_QUAN", line.PmxQuantityTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatchTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_BATC", line.PmxBatchTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBatch2Trans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_BAT2", line.PmxBatch2Trans);
                        if (!BxCoreUtility.IsEmpty(line.PmxBestBeforeDateTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_BBDT", line.PmxBestBeforeDateTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxLUIDTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_LUID", line.PmxLUIDTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxSSCCTrans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_SSCC", line.PmxSSCCTrans);
                        if (!BxCoreUtility.IsEmpty(line.PmxQuantityUom2Trans))
                            documentAPI.StockTransfer_Lines_SetUserFieldValue("U_PMX_PQY2", line.PmxQuantityUom2Trans);
                    }

                    // Same between-lines Add rule as in JournalEntryCreate.
                    if (lineNum != lines.Count)
                        documentAPI.StockTransfer_Lines_Add();
                    lineNum++;
                }
                // The purchase-order number goes into a header user field named after the
                // InventoryTransfer column, and only when IsEmpty does not treat it as empty.
                if (!BxCoreUtility.IsEmpty(puODocNum))
                    documentAPI.StockTransfer_SetUserFieldValue(BxCoreUtility.DBColumnName(BxPPSDataSet.Me.InventoryTransfer.OutsourcingPuODocNumberColumn), puODocNum);

                // The PDC type is always written, None included, under the column name taken from
                // the GoodsIssue table.
                documentAPI.StockTransfer_SetUserFieldValue(BxCoreUtility.DBColumnName(BxPPSDataSet.Me.GoodsIssue.PDCTransactionTypeColumn), pdcTransactionType);

                errorMessage = documentAPI.Add(throwExceptionOnError);
                // On failure the method returns BxCoreUtility.NULL_Int, and errorMessage holds the
                // reason.
                if (errorMessage != null) return BxCoreUtility.NULL_Int;
                
                string newKey = ((BxSBODITransaction)tx).Company.GetNewObjectKey();
                // The key is parsed to int, unlike the string keys returned by JournalEntryCreate
                // and GoodsIssue.
                return BxCoreUtility.IntParse(newKey);
            }
        }

        public virtual string GoodsIssue(BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.GoodsIssueLineRequestDataTable lines, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, DateTime postingDate, int documentNumberingSeries)
        {
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);

            // Builds a goods issue with one DI line per request row, attaches serial, batch and
            // bin allocations, sets the header fields and adds it. It returns the new key as a
            // string, or null on failure.
            using (SBODIBOInventoryGenExit documentAPI = new SBODIBOInventoryGenExit(((BxSBODITransaction)tx).Company))
            {
                int lineNum = 1;
                foreach (BxPPSDataSet.GoodsIssueLineRequestRow line in lines)
                {
                    if (line.QuantityTrans <= 0.0M)
                        throw new Exception(L.QuantityMustBeGreaterThanZero);
                    // The Undefined base type makes each line standalone rather than copied from
                    // another document.
                    documentAPI.Document_Lines_BaseType = SBODIBODocuments.Document_Lines_BaseTypeEnum.Undefined;
                    documentAPI.Document_Lines_ItemCode = line.ItemCodeTrans;
                    // Quantity and InventoryQuantity both receive the requested amount.
                    documentAPI.Document_Lines_Quantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    documentAPI.Document_Lines_InventoryQuantity = BxCoreUtility.DecimalToDouble(line.QuantityTrans);
                    if (!BxCoreUtility.IsEmpty(line.UnitPriceTrans))
                        documentAPI.Document_Lines_UnitPrice = BxCoreUtility.DecimalToDouble(line.UnitPriceTrans);
                    if (!BxCoreUtility.IsEmpty(line.AccountCodeTrans))
                        documentAPI.Document_Lines_AccountCode = line.AccountCodeTrans;
                    if (!BxCoreUtility.IsEmpty(line.WarehouseTrans))
                        documentAPI.Document_Lines_WarehouseCode = line.WarehouseTrans;

                    // Serial and batch rows are tried first; that helper attaches bin allocations
                    // per serial or batch. The plain bin-location pass runs only when no serial or
                    // batch row matched the line, and because it passes binLocation 0, it uses
                    // only the rows in binLocations.
                    bool addedSB = false;
                    if (serialsBatches != null && serialsBatches.Count > 0)
                    {
                        // isIncoming is false, so serials are resolved to the system serial
                        // numbers of existing stock.
                        addedSB = AddSerialOrBatchNumbersWithBinLocationsToDocLine(line, serialsBatches, binLocations, documentAPI, tx, false, postingDate);
                    }
                    if (!addedSB && binLocations != null && binLocations.Count > 0)
                        AddBinLocationsToDocLine(line, binLocations, line.WarehouseTrans, 0, line.QuantityTrans, documentAPI, tx, false, postingDate);

                    if (lineNum != lines.Count)
                        documentAPI.Document_Lines_Add();
                    lineNum++;
                }

                // The series is set only when positive; otherwise the DI default numbering
                // applies.
                if (documentNumberingSeries > 0)
                    documentAPI.Series = documentNumberingSeries;
                documentAPI.DocDate = docDate;
                // The header texts are checked only against null, so empty strings are still
                // written.
                if (ref2 != null)
                    documentAPI.Reference2 = ref2;
                if (comments != null)
                    documentAPI.Comments = comments;

                if (journalMemo != null)
                {
                    documentAPI.JournalMemo = journalMemo;
                }

                errorMessage = documentAPI.Add(throwExceptionOnError);
                if (errorMessage != null) return null;

                return ((BxSBODITransaction)tx).Company.GetNewObjectKey();
            }
        }

        public virtual string GoodsIssue(BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.GoodsIssueLineRequestDataTable lines, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, int documentNumberingSeries)
        {
            // This overload uses the transaction's current date and time as postingDate, which
            // becomes the manufacturing date of serials and batches.
            return GoodsIssue(tx, lines, serialsBatches, binLocations, docDate, ref2, comments, journalMemo, throwExceptionOnError, out errorMessage, tx.DBConnectionParams.GetDateTimeNow(), documentNumberingSeries);
        }

        public virtual int GoodsReceiptPOGetDocEntryForBxID(BxISBODITransaction tx, string bxID)
        {
            // Looks up the goods receipt whose BxID user field equals bxID. The column name comes
            // from the PurchaseOrders table, and ToSQLString turns the value into a literal.
            string sql = "SELECT DocEntry FROM [OPDN] WHERE " + BxPPSDataSet.Me.PurchaseOrders.BxIDColumn.ColumnName + " = " + bxID.ToSQLString();

            BxDALSQLRecordset rs = new BxDALSQLRecordset(tx, sql);
            string ret;
            // Only the first row is read; without a match, "-1" is kept.
            if (!rs.EoF)
            {
                ret = (rs.Fields.Item(0).Value).ToString();
            }
            else
            {
                ret = "-1";
            }
            rs.Close();

            sql = "SELECT DocEntry,U_BXPBxID FROM [OPDN]";

            rs = new BxDALSQLRecordset(tx, sql);
            while (!rs.EoF)
            {
                string retk = (rs.Fields.Item(0).Value).ToString(); 
                string retv = (rs.Fields.Item(1).Value).ToString(); 

                rs.MoveNext();
            }
            rs.Close();

            // Returns the DocEntry as an int, or -1 when no receipt carries the BxID.
            return BxCoreUtility.IntParse(ret);
        }

        public virtual void GoodsReceiptPOCreate(BxISBODITransaction tx, string supplierCode, int puOrderDocEntry, int puOrderDocLine, string itemCode, double quantity, string bxID, DateTime docDate, string ref2, string comments, string journalMemo, string vendorRefNo, bool throwExceptionOnError, out string errorMessage)
        {
            DoDummyUpdateToAvoidConcurrencyProblemsForDI(tx);

            // Creates a one-line goods receipt based on a purchase order line; docDate also fills
            // the due date and the tax date.
            using (SBODIBOPurchaseDeliveryNotes documentAPI = new SBODIBOPurchaseDeliveryNotes(((BxSBODITransaction)tx).Company))
            {
                documentAPI.CardCode = supplierCode;
                documentAPI.DocDate = docDate;
                documentAPI.DocDueDate = docDate;
                if (!BxCoreUtility.IsEmpty(ref2))
                    documentAPI.Reference2 = ref2;
                if (!BxCoreUtility.IsEmpty(comments))
                    documentAPI.Comments = comments;
                if (!BxCoreUtility.IsEmpty(journalMemo))
                    documentAPI.JournalMemo = journalMemo;
                if (!BxCoreUtility.IsEmpty(vendorRefNo))
                    documentAPI.NumAtCard = vendorRefNo;
                documentAPI.TaxDate = docDate;

                // The base type, entry and line link the single receipt line to the given purchase
                // order line.
                documentAPI.Document_Lines_BaseType = SBODIBODocuments.Document_Lines_BaseTypeEnum.bodt_PurchaseOrder;
                documentAPI.Document_Lines_BaseEntry = puOrderDocEntry;
                documentAPI.Document_Lines_BaseLine = puOrderDocLine;
                documentAPI.Document_Lines_ItemCode = itemCode;
                documentAPI.Document_Lines_Quantity = quantity;
        
                // The BxID user field uses the same column name that
                // GoodsReceiptPOGetDocEntryForBxID queries, so a caller can find the new receipt
                // by bxID, since no key is returned.
                documentAPI.Document_SetUserFieldValue(BxPPSDataSet.Me.PurchaseOrders.BxIDColumn.ColumnName, bxID);
                // The outcome is reported only through errorMessage; null means success.
                errorMessage = documentAPI.Add(throwExceptionOnError);
            }
        }

        public virtual void GoodsReceiptPOTextLineCreate(BxISBODITransaction tx, int docEntry, int lineSeq, string lineText)
        {
            // Inserts a text row straight into PDN10 rather than through the DI API, passing every
            // value through ToSQLString. OrderNum is lineSeq + 1, so lineSeq 0 gives OrderNum 1;
            // AftLineNum and LogInstanc are 0, and LineType is "T".
            string sql = "INSERT INTO [PDN10] (DocEntry, LineSeq, AftLineNum, OrderNum, LineType, LineText, LogInstanc, ObjType) VALUES (" + BxCoreUtility.ToSQLString(docEntry) + ", " + BxCoreUtility.ToSQLString(lineSeq) + ", " + BxCoreUtility.ToSQLString(0) + ", " + BxCoreUtility.ToSQLString(lineSeq + 1) + ", " + BxCoreUtility.ToSQLString("T") + ", " + BxCoreUtility.ToSQLString(lineText) + ", " + BxCoreUtility.ToSQLString(0) + ", " + BxCoreUtility.ToSQLString(20) + ")";
            BxDALSQLRecordset rs = new BxDALSQLRecordset(tx, sql);
            // The recordset exists only to run the statement and is closed at once.
            rs.Close();
        }

        protected bool IsSerialBatchReqRowForLine(BxLibCore.BxIDataRow line, BxPPSDataSet.IssueReceiptLineSerialBatchRequestRow sbRow)
        {
            // Picks the request-code column of the serial/batch row that matches the runtime type
            // of line and compares it with line.Code. Other row types throw, so callers must pass
            // one of the listed types.
            if(line is BxPPSDataSet.ReceiptFromProductionLineRequestRow)
            {
                return sbRow.ReceiveFromProductionLineReqCodeTrans == line.Code;
            }
            else if(line is BxPPSDataSet.ReceiptFromProductionLineRequestRow)
            {
                return sbRow.ReceiveFromProductionLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.GoodsIssueLineRequestRow)
            {
                return sbRow.GoodsIssueLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.GoodsReceiptPORequestRow)
            {
                return sbRow.GoodsReceiptLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.IssueForProductionLineRequestRow)
            {
                return sbRow.IssueForProductionLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.StockTransferLineRequestRow)
            {
                return sbRow.StockTransferLineReqCodeTrans == line.Code;
            }
            else
                throw new Exception("Unsupported data type: " + line.GetType());
        }

        protected bool IsBinLocationReqRowForLine(BxLibCore.BxIDataRow line, BxPPSDataSet.IssueReceiptLineBinLocationRequestRow blRow)
        {
            // Same type dispatch as IsSerialBatchReqRowForLine, applied to bin-location rows.
            if (line is BxPPSDataSet.ReceiptFromProductionLineRequestRow)
            {
                return blRow.ReceiveFromProductionLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.ReceiptFromProductionLineRequestRow)
            {
                return blRow.ReceiveFromProductionLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.GoodsIssueLineRequestRow)
            {
                return blRow.GoodsIssueLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.GoodsReceiptPORequestRow)
            {
                return blRow.GoodsReceiptLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.IssueForProductionLineRequestRow)
            {
                return blRow.IssueForProductionLineReqCodeTrans == line.Code;
            }
            else if (line is BxPPSDataSet.StockTransferLineRequestRow)
            {
                return blRow.StockTransferLineReqCodeTrans == line.Code;
            }
            else
                throw new Exception("Unsupported data type: " + line.GetType());
        }

        public bool AddSerialOrBatchNumbersWithBinLocationsToDocLine(BxLibCore.BxIDataRow line, BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, SBODIBODocuments doc, BxISBODITransaction tx, bool isIncoming, DateTime postingDate)
        {
            // Becomes true as soon as one serial or batch row matches the line.
            bool res = false;

            bool first = true;
            bool firstBL = true;
            // The key is the serial or batch number. The tuple holds Item1 the serial flag, Item2
            // the item code, Item3 the summed quantity, Item4 the warehouse, and Item5 a list of
            // (bin AbsEntry, quantity).
            var findserials = new Dictionary<string, Tuple<bool, string, decimal, string, List<Tuple<int, decimal>>>>();
            foreach (BxPPSDataSet.IssueReceiptLineSerialBatchRequestRow batch in serialsBatches)
            {
                if (IsSerialBatchReqRowForLine(line, batch))
                {
                    res = true;

                    Tuple<bool, string, decimal, string, List<Tuple<int, decimal>>> serialBatch = null;
                    // The flag, item and warehouse come from the first row with a given number;
                    // later rows with that number only add quantity and bins.
                    if (!findserials.TryGetValue(batch.SerialBatchNoTrans, out serialBatch))
                    {
                        serialBatch = new Tuple<bool, string, decimal, string, List<Tuple<int, decimal>>>(batch.IsSerialNumberTrans, batch.ItemCodeTrans, 0.0M, batch.WarehouseCodeTrans, new List<Tuple<int, decimal>>());
                        findserials.Add(batch.SerialBatchNoTrans, serialBatch);
                    }

                    // A serial row always counts 1, whatever its QuantityTrans; a batch row counts
                    // its own quantity.
                    Decimal qnt = batch.IsSerialNumberTrans ? 1.0M : batch.QuantityTrans;

                    // Rows with a bin of 0 or less add quantity but no bin allocation.
                    if(batch.BinLocationTrans > 0)
                    {
                        serialBatch.Item5.Add(new Tuple<int, decimal>(batch.BinLocationTrans, qnt));
                    }

                    // Tuples are immutable, so the entry is replaced by one holding the new sum.
                    // The bin list is the same object, so the allocation added above is kept.
                    // Example: batch B1 rows (2, bin 5) and (3, bin 7) give a total of 5 and bins
                    // [(5,2),(7,3)].
                    findserials[batch.SerialBatchNoTrans] = new Tuple<bool, string, decimal, string, List<Tuple<int, decimal>>>(serialBatch.Item1, serialBatch.Item2, serialBatch.Item3 + qnt, serialBatch.Item4, serialBatch.Item5);
                }
            }

            if (res)
            {
                foreach (var serial in findserials)
                {
                    // The line already has one serial slot and one batch slot. The first entry
                    // fills a slot, and each later entry first adds a slot to the serial or batch
                    // collection chosen by its own flag.
                    if (!first)
                    {
                        if (serial.Value.Item1)
                            doc.Document_Lines_SerialNumbers_Add();
                        else
                            doc.Document_Lines_BatchNumbers_Add();
                    }
                    else
                        first = false;

                    if (serial.Value.Item1)
                    {
                        // Incoming documents name serials by their internal number. Outgoing ones
                        // need the system serial of existing stock, looked up by number and item
                        // code, and a result of 0 throws.
                        if (isIncoming)
                        {
                            doc.Document_Lines_SerialNumbers_InternalSerialNumber = serial.Key;
                        }
                        else
                        {
                            int ss = SerialNumberGetSystemSerialByNumberAndItemCode(tx, serial.Key, serial.Value.Item2);
                            if (ss == 0) throw new Exception("Cannot get SystemSerial for ItemCode: " + serial.Value.Item2 + " IntrSerial: " + serial.Key);
                            doc.Document_Lines_SerialNumbers_SystemSerialNumber = ss;
                        }
                        // Serials and batches both take postingDate as their manufacture date.
                        doc.Document_Lines_SerialNumbers_ManufactureDate = postingDate;
                    }
                    else
                    {
                        doc.Document_Lines_BatchNumbers_BatchNumber = serial.Key;
                        // A batch gets the total summed over all its rows for this line.
                        doc.Document_Lines_BatchNumbers_Quantity = serial.Value.Item3;
                        doc.Document_Lines_BatchNumbers_ManufacturingDate = postingDate;
                    }

                    if(serial.Value.Item5.Count > 0)
                    {
                        foreach (var binloc in serial.Value.Item5)
                        {
                            // firstBL spans all entries, so the line's warehouse is set once, from
                            // the first entry that has bins, and every later allocation opens a
                            // new bin slot.
                            if (!firstBL)
                            {
                                doc.Document_Lines_BinLocations_Add();
                            }
                            else
                            {
                                doc.Document_Lines_WarehouseCode = serial.Value.Item4;
                                firstBL = false;
                            }

                            doc.Document_Lines_BinLocations_BinAbsEntry = binloc.Item1;
                            doc.Document_Lines_BinLocations_Quantity = binloc.Item2;
                            // Each allocation is tied to the serial or batch slot just filled,
                            // through the wrapper's current serial or batch index.
                            doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine =
                                    serial.Value.Item1
                                    ? doc.DocLineSerialIndex
                                    : doc.DocLineBatchIndex;
                        }                        
                    }
                }
            }

            // Returns true even when no entry carried bins.
            return res;
        }

        public bool AddBinLocationsToDocLine(BxLibCore.BxIDataRow line, BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, string warehouse, int binLocation, decimal quantity, SBODIBODocuments doc, BxISBODITransaction tx, bool isIncoming, DateTime postingDate)
        {
            bool res = false;

            bool first = true;

            // Each matching bin row becomes one allocation; the warehouse comes from the first
            // matching row, and later rows add new slots.
            if (binLocations != null && binLocations.Count > 0)
            {
                foreach (BxPPSDataSet.IssueReceiptLineBinLocationRequestRow binLocationRow in binLocations)
                {
                    // Matching uses the request-code column for the line's row type, as decided in
                    // IsBinLocationReqRowForLine.
                    if (IsBinLocationReqRowForLine(line, binLocationRow))
                    {
                        res = true;

                        if (!first)
                        {
                            doc.Document_Lines_BinLocations_Add();
                        }
                        else
                        {
                            doc.Document_Lines_WarehouseCode = binLocationRow.WarehouseCodeTrans;
                            first = false;
                        }

                        doc.Document_Lines_BinLocations_BinAbsEntry = binLocationRow.BinLocationTrans;
                        doc.Document_Lines_BinLocations_Quantity = binLocationRow.QuantityTrans;
                    }
                }
            }

            // The fallback allocation runs only when no table row matched and binLocation is
            // positive; GoodsIssue passes 0, so it never runs there.
            if (!res && binLocation > 0) // !res kezeli a ket inteface egyszerre valo hasznalatat
            {
                res = true;

                // This branch is reached only when no row matched, so first is still true, and the
                // given warehouse is set before the single allocation of quantity.
                if (!first)
                {
                    doc.Document_Lines_BinLocations_Add();
                }
                else
                {
                    doc.Document_Lines_WarehouseCode = warehouse;
                    first = false;
                }

                doc.Document_Lines_BinLocations_BinAbsEntry = binLocation;
                doc.Document_Lines_BinLocations_Quantity = quantity;
            }

            // True if any allocation was added to the line.
            return res;
        }

        public virtual void ReceiptFromProductionMainProduct(BxISBODITransaction tx, BxPPSDataSets.BxPPSDataSet.ReceiptFromProductionLineRequestDataTable lines, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineSerialBatchRequestDataTable serialsBatches, BxPPSDataSets.BxPPSDataSet.IssueReceiptLineBinLocationRequestDataTable binLocations, 
            int puODocNum, DateTime docDate, string ref2, string comments, string journalMemo, bool throwExceptionOnError, out string errorMessage, DateTime postingDate, int documentNumberingSeries)
        {
            // Forwards the call with PDC transaction type None to the overload that takes that
            // parameter.
            ReceiptFromProductionMainProduct(tx, lines, serialsBatches, binLocations, puODocNum, docDate, ref2, comments, journalMemo, throwExceptionOnError, out errorMessage, postingDate, documentNumberingSeries, BxPPSDataSet.VVPDCTransactionTypeEnum.None);
        }
        #endregion "Inventory"
    }
}
