/*
 * Production order data here does not go through the DI object. GetByKey reads the header and its
 * lines through PPS DAL queries inside a given transaction. It copies every non-transient column
 * into dictionaries keyed by database column name. Two copies are kept: the current values, and
 * the values as loaded. Getters and setters work on the current copy. Update writes the key
 * columns, a few columns that are always written, and each changed column straight to the database
 * through BxADONETRecordSet, first for the header and then for each line. GetByKey must succeed
 * before the other members are used, because the dictionaries are only created there.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BxLibCore;
using BxPPSLocalization;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using BxDALInterfaces;
using BxDALforSBODIAPI;
using BxDALforADONET;
using SAPbobsCOM;

namespace BxPPSDALModules
{
    public class SBODIBOProductionOrders : SBODIBOBase<ProductionOrders>
    {
        #region myfields

        /// <summary>
        /// Connection settings for the record set that Update and ProductionOrders_Lines_Update
        /// each create.
        /// </summary>
        BxDBConnectionParams myDBConnectionParams;

        /// <summary>
        /// Header values keyed by DB column name. Update writes those that differ from the
        /// OldValues copy.
        /// </summary>
        protected BxDictionary<string, object> myProductionOrderHeaderFieldData;
        /// <summary>
        /// One dictionary per line, in the order the lines query returns them, indexed by position
        /// rather than by line number.
        /// </summary>
        protected List<BxDictionary<string, object>> myProductionOrderLinesFieldData;

        protected BxDictionary<string, object> myProductionOrderHeaderFieldDataOldValues;
        protected List<BxDictionary<string, object>> myProductionOrderLinesFieldDataOldValues;
        /// <summary>
        /// Set from the lines query result. It sizes both line lists and bounds the Update loop.
        /// </summary>
        protected int myProductionOrderLinesCount;

        protected int myProductionOrders_AbsoluteEntry;

        /// <summary>
        /// A position in the line lists, not an SBO line number. Only
        /// ProductionOrders_Lines_SetCurrentLine sets it.
        /// </summary>
        private int myProductionOrder_Lines_CurrentLine;
        #endregion



        #region methods


        public SBODIBOProductionOrders(SAPbobsCOM.Company company, BxDBConnectionParams dbConnectionParams)
            : base(company, BoObjectTypes.oProductionOrders)
        {
            myDBConnectionParams = dbConnectionParams;
        }

        /// <summary>
        /// Each query result is first copied into a fresh typed DataRow with
        /// SaveToDataRowWithAllProperties, so that SaveDataRowToHash can walk the dataset's
        /// columns.
        /// </summary>
        public bool GetByKey(int absEntry, BxPPSDALModule dalModule, BxIADONETTransaction tx)
        {
            //get the records from database
            var prodOrderRow = dalModule.ProdOrderQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders.AbsoluteEntrySBOColumn, absEntry), null);
            
            // Found means the header query returned a row. Null means no production order has this
            // absolute entry.
            bool result = prodOrderRow != null;
            // Set even when nothing is found. AbsoluteEntry then reports the requested number,
            // while the dictionaries and line count keep what an earlier successful call left, or
            // null and 0 before the first one.
            myProductionOrders_AbsoluteEntry = absEntry;

            if (result)
            {
                //fill HEADER records
                myProductionOrderHeaderFieldData = new BxDictionary<string, object>();
                myProductionOrderHeaderFieldDataOldValues = new BxDictionary<string, object>();
                var prodOrderDataRow = BxPPSDataSet.Me.NewProductionOrdersDataTable().NewProductionOrdersRow();
                prodOrderRow.SaveToDataRowWithAllProperties(prodOrderDataRow);
                SaveDataRowToHash(prodOrderDataRow, myProductionOrderHeaderFieldData);
                // Both copies come from the same row. Right after loading, every column compares
                // equal, so Update writes only its fixed columns.
                SaveDataRowToHash(prodOrderDataRow, myProductionOrderHeaderFieldDataOldValues);

                //get and fill LINE records
                var orderLinesRowsList = dalModule.ProdOrderLinesQuery(tx, BxCoreUtility.ClauseEQ(BxPPSDataSet.Me.ProductionOrders_Lines.DocEntryColumn, absEntry), 
                    BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumberSBOColumn));
                // Lines are sorted by the line number column, so lines numbered 0, 2 and 5 sit at
                // positions 0, 1 and 2.
                myProductionOrderLinesCount = orderLinesRowsList.Count;

                myProductionOrderLinesFieldData = new List<BxDictionary<string, object>>();
                // Both lists get one empty dictionary per line first, because the fill loop
                // indexes them by position. The two loops run the same count, since
                // ProductionOrders_Lines_Count was just set from the same list.
                myProductionOrderLinesFieldDataOldValues = new List<BxDictionary<string, object>>();
                //create empty Hashes first
                for (int i = 0; i < ProductionOrders_Lines_Count; i++)
                {
                    myProductionOrderLinesFieldData.Add(new BxDictionary<string, object>());
                    myProductionOrderLinesFieldDataOldValues.Add(new BxDictionary<string, object>());
                }
                var orderLinesTable = BxPPSDataSet.Me.NewProductionOrders_LinesDataTable();
                for (int i = 0; i < orderLinesRowsList.Count; i++)
                {
                    BxPPSDataSet.ProductionOrders_LinesRow row = orderLinesTable.NewProductionOrders_LinesRow();
                    orderLinesRowsList[i].SaveToDataRowWithAllProperties(row);
                    SaveDataRowToHash(row, myProductionOrderLinesFieldData[i]);
                    SaveDataRowToHash(row, myProductionOrderLinesFieldDataOldValues[i]);
                }
            }

            // Logs the outcome with the requested entry, for example "ProductionOrder not found
            // for GetByKey(17)".
            Log("ProductionOrder" + (result ? "" : " not") + " found for GetByKey(" + absEntry.ToString() + ")", false);

            return result;
        }

        /// <summary>
        /// Stores each non-transient column value under its DB name. A key that already exists is
        /// left alone, so the first value for a DB name wins. Null cells arrive as DBNull.Value
        /// from the DataRow indexer.
        /// </summary>
        private void SaveDataRowToHash(DataRow dataRow, BxDictionary<string, object> dataDict)
        {
            foreach (DataColumn col in dataRow.Table.Columns)
            {
                if (col.IsTransientColumn())
                    continue;
                string dbName = col.DBColumnName();
                if (!dataDict.ContainsKey(dbName))
                    dataDict.Add(dbName, dataRow[col]);

            }
        }

        /// <summary>
        /// Reports through the base AddRemoveUpdate, with AbsoluteEntry as the key on success and
        /// -1 otherwise.
        /// </summary>
        protected void AddRemoveUpdateInner(int errorCode, AddRemoveUpdateEnum command)
        {
            AddRemoveUpdate(errorCode,
                            command,
                            "ProductionOrder",
                            errorCode == 0 ?
                                AbsoluteEntry :
                                -1,
                            "AbsEntry"
                           );

        }
        #endregion

        #region parent object fields
        public int ProductionOrders_Lines_Count
        {
            get
            {
                return myProductionOrderLinesCount;
            }
        }
        public int AbsoluteEntry
        {
            get
            {
                return myProductionOrders_AbsoluteEntry;
            }

        }
        public DateTime DueDate
        {
            get
            {
                // Read from the loaded header dictionary and cast to DateTime. There is no setter;
                // a value stored under this DB column name, for example through SetUserFieldValue,
                // changes what is returned.
                return (System.DateTime)myProductionOrderHeaderFieldData[BxPPSDataSet.Me.ProductionOrders.DueDateSBOColumn.DBColumnName()];
            }
        }

        protected override Fields UserFields
        {
            get
            {
                // Always throws, so GetUserField and GetUserFieldValue for an uncached name throw
                // as well.
                throw new Exception("Get UserFields disabled because ProdOrder BO is bad (we might enable if it's specially needed)");
            }
        }
        public void Add()
        {
            // Always throws. New production orders cannot be created through this class.
            throw new Exception("ProductionOrder Add not supported yet in the new SQL/dictionary workaround");
        }
        /// <summary>
        /// Writes the header, filtered on DocEntry only, then every line in position order.
        /// </summary>
        public void Update()
        {

            List<string> fieldNames = new List<string>();
            ArrayList fieldValues = new ArrayList();
            List<string> filterFields = new List<string>();

            filterFields.Add(BxPPSDataSet.Me.ProductionOrders.DocEntryColumn.ColumnName);

            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders.DocEntryColumn.ColumnName);
            // DocEntry is both the filter and a written value, set to AbsoluteEntry. DueDate is
            // written whether or not it changed.
            fieldValues.Add(AbsoluteEntry);
            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders.DueDateColumn.ColumnName);
            fieldValues.Add(DueDate);
            // Adds only the header columns whose values differ from the loaded copy.
            CreateFieldNamesValuesForUpdate(fieldNames, fieldValues, BxPPSDataSet.Me.ProductionOrders.Columns, myProductionOrderHeaderFieldData, myProductionOrderHeaderFieldDataOldValues);

            BxADONETRecordSet ars = new BxADONETRecordSet(myDBConnectionParams, null);
            ars.UpdateOrInsertRecord(BxPPSDataSet.Me.ProductionOrders.DBTableName(), fieldNames, fieldValues, false, filterFields);


            // After the loop the current line is the last position, for example 2 for three lines.
            // With zero lines, no line is written.
            for (int i = 0; i < ProductionOrders_Lines_Count; i++)
            {
                ProductionOrders_Lines_SetCurrentLine(i);
                ProductionOrders_Lines_Update();
            }
            
        }

        /// <summary>
        /// Appends a name/value pair for each non-transient column whose DB name is a key in
        /// fieldsData and whose value differs from oldFieldsData. A name already in fieldNames is
        /// skipped, so entries the caller listed first keep their values. Keys in fieldsData that
        /// match no column are never written.
        /// </summary>
        private void CreateFieldNamesValuesForUpdate(List<string> fieldNames, ArrayList fieldValues, DataColumnCollection columns, BxDictionary<string, object> fieldsData, BxDictionary<string, object> oldFieldsData)
        {
            foreach (DataColumn col in columns)
            {
                if (col.IsTransientColumn())
                    continue;
                string dbName = col.DBColumnName();
                if (fieldNames.Contains(dbName))
                    continue;
                if (fieldsData.ContainsKey(dbName))
                {
                    // Values count as unchanged when both are null or both give the same ToString.
                    // Old "A" and new "A" is skipped. Old "A" and new "B", or old null and new
                    // "B", is written.
                    if (
                        (fieldsData[dbName] != null && oldFieldsData[dbName] != null && fieldsData[dbName].ToString() == oldFieldsData[dbName].ToString())
                        ||
                        (fieldsData[dbName] == null && oldFieldsData[dbName] == null)
                    )
                        continue;
                    object objValue = fieldsData[dbName];

                    fieldNames.Add(col.DBColumnName());
                    // Time columns are checked first and pass through unchanged. Date columns
                    // holding null or a value that BxCoreUtility.IsNullDate accepts are written as
                    // null. All other values pass through unchanged.
                    if (col.IsTimeColumn())
                    {
                        fieldValues.Add(objValue);
                    }
                    else if (col.IsDateColumn() && (objValue == null || BxCoreUtility.IsNullDate((DateTime)objValue)))
                    {
                        fieldValues.Add(null);
                    }
                    else
                    {
                        fieldValues.Add(objValue);
                    }
                }

            }
        }

        protected Field GetUserField(object index)
        {
            return UserFields.Item(index);
        }
        /// <summary>
        /// Returns the cached header value when the name is a key. Any other name reaches
        /// UserFields, whose getter throws, so only loaded or previously set names can be read.
        /// </summary>
        public object GetUserFieldValue(string name)
        {
            if (myProductionOrderHeaderFieldData.ContainsKey(name))
                return myProductionOrderHeaderFieldData[name];
            myProductionOrderHeaderFieldData.Add(name, UserFields.Item(name).Value);
            return myProductionOrderHeaderFieldData[name];
        }

        /// <summary>
        /// Stores the value and records the change. Update writes it only when the name matches a
        /// header column's DB name and the value differs from the loaded one.
        /// </summary>
        public void SetUserFieldValue(string name, object value)
        {
            if (!myProductionOrderHeaderFieldData.ContainsKey(name))
                myProductionOrderHeaderFieldData[name] = null;
            myProductionOrderHeaderFieldData[name] = value;
            SetUpdatedField("ProductionOrders." + name, value);
        }

        /// <summary>
        /// Pairs names and values by index, so fieldValues needs at least as many entries as
        /// fieldNames.
        /// </summary>
        public void SetUserFieldValues(List<string> fieldNames, ArrayList fieldValues)
        {
            for (int i = 0; i < fieldNames.Count; i++)
            {
                SetUserFieldValue(fieldNames[i], fieldValues[i]);
            }
        }

        #endregion

        #region Lines

        /// <summary>
        /// No range check here. An index at or past the line count fails later, in
        /// CurrentLineDataDict or ProductionOrders_Lines_Update.
        /// </summary>
        public void ProductionOrders_Lines_SetCurrentLine(int lineNo)
        {
            myProductionOrder_Lines_CurrentLine = lineNo;
        }

        protected BxDictionary<string, object> CurrentLineDataDict
        {
            get
            {
                // Rejects positions at or past the line count with a message that names the index.
                if (myProductionOrderLinesFieldData.Count <= myProductionOrder_Lines_CurrentLine)
                    throw new Exception("No line index in FieldData: " + myProductionOrder_Lines_CurrentLine);
                return myProductionOrderLinesFieldData[myProductionOrder_Lines_CurrentLine];
            }
        }

        protected object GetCurrentLineFieldData(DataColumn col)
        {
            return CurrentLineDataDict[col.DBColumnName()];
        }

        /// <summary>
        /// in current Line
        /// </summary>
        public int ProductionOrders_Lines_LineNumber
        {
            get
            {
                // The unboxing cast requires the stored value to be an int.
                return (int)GetCurrentLineFieldData(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumberSBOColumn);
            }
        }
        /// <summary>
        /// Unlike the header getter, there is no fallback: a name that was neither loaded nor set
        /// throws.
        /// </summary>
        public object ProductionOrders_Lines_GetUserFieldValue(string dbname)
        {
            if ( CurrentLineDataDict.ContainsKey( dbname ) )
            return CurrentLineDataDict[dbname];
            throw new Exception("ProdOrder Line Data somehow not loaded yet for field: " + dbname );
        }

        /// <summary>
        /// Adds the key if missing, then sets it. Unlike the BaseQuantity setter, this records
        /// nothing with SetUpdatedField.
        /// </summary>
        public void ProductionOrders_Lines_SetUserFieldValue(string dbname, object value)
        {
            if (!CurrentLineDataDict.ContainsKey(dbname))
                CurrentLineDataDict.Add(dbname, null);
            CurrentLineDataDict[dbname] = value;
        }

        public void ProductionOrders_Lines_SetUserFieldValues(List<string> fieldNames, ArrayList fieldValues)
        {
            for (int i = 0; i < fieldNames.Count; i++)
            {
                ProductionOrders_Lines_SetUserFieldValue(fieldNames[i], fieldValues[i]);
            }
        }
        

        /// <summary>
        /// in current Line
        /// </summary>
        public double ProductionOrders_Lines_BaseQuantity
        {
            get
            {
                object objValue = GetCurrentLineFieldData(BxPPSDataSet.Me.ProductionOrders_Lines.BaseQuantitySBOColumn);
                // A decimal is converted first, since the setter stores doubles. Any other
                // non-double value fails the cast.
                if (objValue is decimal)
                    objValue = ((decimal)objValue).DecimalToDouble();
                return (double)objValue;
            }
            set
            {
                CurrentLineDataDict[BxPPSDataSet.Me.ProductionOrders_Lines.BaseQuantitySBOColumn.DBColumnName()] = value;
                SetUpdatedField("ProductionOrders_Lines[" + myProductionOrder_Lines_CurrentLine + "].BaseQuantity", value);
            }
        }

        /// <summary>
        /// Writes the current line, filtered on DocEntry and LineNum. DocEntry, LineNum and BaseQty
        /// are always included; other columns only when changed.
        /// </summary>
        public void ProductionOrders_Lines_Update()
        {
            if (myProductionOrderLinesFieldData.Count <= myProductionOrder_Lines_CurrentLine)
                throw new Exception("No line index in FieldData: " + myProductionOrder_Lines_CurrentLine);


            List<string> fieldNames = new List<string>();
            ArrayList fieldValues = new ArrayList();
            List<string> filterFields = new List<string>();

            filterFields.Add(BxPPSDataSet.Me.ProductionOrders.DocEntryColumn.ColumnName);
            filterFields.Add(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumColumn.ColumnName);

            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders.DocEntryColumn.ColumnName);
            fieldValues.Add(AbsoluteEntry);
            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders_Lines.LineNumColumn.ColumnName);
            // LineNum comes from the loaded line number, not the position, so position 1 may write
            // line number 2.
            fieldValues.Add(ProductionOrders_Lines_LineNumber);

            fieldNames.Add(BxPPSDataSet.Me.ProductionOrders_Lines.BaseQtyColumn.ColumnName);
            fieldValues.Add(ProductionOrders_Lines_BaseQuantity);

            BxDictionary<string, object> fieldsData = myProductionOrderLinesFieldData[myProductionOrder_Lines_CurrentLine];
            BxDictionary<string, object> oldFieldsData = myProductionOrderLinesFieldDataOldValues[myProductionOrder_Lines_CurrentLine];
            CreateFieldNamesValuesForUpdate(fieldNames, fieldValues, BxPPSDataSet.Me.ProductionOrders_Lines.Columns, fieldsData, oldFieldsData);
            

            BxADONETRecordSet ars = new BxADONETRecordSet(myDBConnectionParams, null);
            ars.UpdateOrInsertRecord(BxPPSDataSet.Me.ProductionOrders_Lines.DBTableName(), fieldNames, fieldValues, false, filterFields);
        }
        #endregion


    }
}
