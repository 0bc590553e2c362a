/*
 * Builds an in-memory DataSet holding one typed table, Configuration, whose columns and primary
 * key describe the database's key/value configuration table. Other code, such as
 * BxPPSBLLModule.SetBXConfigValue, reads table and column names from the single shared instance
 * behind Me.
 */
using System;
using System.Data;

namespace TxDataSets
{
    /// <summary>
    /// The framework's DataSet: the add-on's configuration table (a key/value store).
    /// </summary>
    public class TxDataSet : DataSet
    {
        #region Variables
        /// <summary>
        /// Created once, when the type is first used; all callers share this instance and its
        /// tables.
        /// </summary>
        private static readonly TxDataSet theMe = new TxDataSet();
        private ConfigurationDataTable myConfiguration;
        #endregion

        public TxDataSet()
        {
            DataSetName = "TxDataSet";
            myConfiguration = new ConfigurationDataTable();
            Tables.Add(myConfiguration);
        }

        /// <summary>The dataset whose tables describe the database.</summary>
        public static TxDataSet Me
        {
            get { return theMe; }
        }

        public ConfigurationDataTable Configuration
        {
            get { return myConfiguration; }
        }

        /// <summary>The database table Configuration: Code (key), Value, Description, UpdatedAt.</summary>
        public class ConfigurationDataTable : DataTable
        {
            public ConfigurationDataTable()
                : base("Configuration")
            {
                ExtendedProperties["DBTableName"] = "Configuration";
                CodeColumn = Columns.Add("Code", typeof(string));
                ValueColumn = Columns.Add("Value", typeof(string));
                DescriptionColumn = Columns.Add("Description", typeof(string));
                UpdatedAtColumn = Columns.Add("UpdatedAt", typeof(DateTime));
                // With Code as the primary key, the DataTable rejects a second row with the same
                // code and does not allow a null code.
                PrimaryKey = new[] { CodeColumn };
            }

            public DataColumn CodeColumn { get; private set; }
            public DataColumn ValueColumn { get; private set; }
            public DataColumn DescriptionColumn { get; private set; }
            public DataColumn UpdatedAtColumn { get; private set; }
        }
    }
}
