/*
 * Wraps a SAPbobsCOM ProductTrees business object, a bill of materials labelled "BoM" in log text,
 * that the base class holds, and exposes its header and line fields as properties. Each setter
 * writes the value into the DI object first. It then reports the change through SetUpdatedField
 * under a readable key. Line properties act on ProductTrees.Items, the DI lines collection, and
 * label their keys with a locally tracked line index. GetByKey loads a record before fields are
 * read or Update and Remove are called. Add, Update and Remove pass the DI return code to the base
 * AddRemoveUpdate, with the tree code as the key.
 */
using System.Collections.Generic;
using BxPPSLocalization;
using BxLibCore;
using BxDALInterfaces;
using BxDALforSBODIAPI;
using SAPbobsCOM;

namespace BxPPSDALModules
{
    public class SBODIBOProductTrees : SBODIBOBase<ProductTrees>
    {
        #region myfields
		/// <summary>
		/// Line index used only in the "ProductTree_Lines[n]" labels given to SetUpdatedField.
		/// Nothing here moves the Items cursor to match it. It is set to 0 after a successful
		/// GetByKey and to the last index by ProductTree_Lines_Add.
		/// </summary>
		private int myProductTree_Lines_CurrentLine;
        #endregion

        #region methods
        public SBODIBOProductTrees(SAPbobsCOM.Company company) :
            base(company, BoObjectTypes.oProductTrees)
        {
			
        }
		
        public SBODIBOProductTrees(SAPbobsCOM.Company company, string xmlFilename) :
            base(company, BoObjectTypes.oProductTrees, xmlFilename)
        {

        }

        /// <summary>
        /// Every member reaches the DI object through this typed alias of the base field myDIBO.
        /// </summary>
        protected ProductTrees ProductTrees
        {
            get
            {
                return myDIBO;
            }
        }

        public bool GetByKey(string treeCode)
        {
            //get the record from database

            bool result = ProductTrees.GetByKey(treeCode);
            // The label index is reset only on success. After a failed lookup it keeps its
            // previous value.
            if (result)
			    myProductTree_Lines_CurrentLine = 0;

            // Logged whether or not the record is found, for example "BoM not found for
            // GetByKey(X)".
            Log("BoM" + (result ? "" : " not") + " found for GetByKey(" + treeCode.ToString() + ")", false);

            return result;
        }

        /// <summary>
        /// The key passed to the base is the TreeCode only when errorCode is 0. On any other code
        /// an empty string is passed instead.
        /// </summary>
        protected void AddRemoveUpdateInner(int errorCode, AddRemoveUpdateEnum command)
        {

            AddRemoveUpdate( errorCode,
                            command,
                            "BoM",
                            errorCode == 0 ?
                                ProductTrees.TreeCode :
                                "",
                            "TreeCode"
                            );

        }

        /// <summary>
        /// Remove acts on the record the DI object currently holds, so GetByKey must come first.
        /// </summary>
        public void Remove()
        {
            AddRemoveUpdateInner(ProductTrees.Remove(), AddRemoveUpdateEnum.Remove);
        }

        #endregion

        #region ProductTrees fields

        public string TreeCode
        {
            get
            {
                return ProductTrees.TreeCode;
            }
            set
            {
                ProductTrees.TreeCode = value;
                // Every header setter follows this pattern: write the DI property, then record the
                // change under the property name.
                SetUpdatedField("TreeCode", value);
            }
        }

        /// <summary>
        /// Gives shared base code the header user fields of this object.
        /// </summary>
        protected override Fields UserFields
        {
            get
            {
                return myDIBO.UserFields.Fields;
            }
        }

        public double Quantity
        {
            get
            {
                return ProductTrees.Quantity;
            }
            set
            {
                ProductTrees.Quantity = value;
                SetUpdatedField("Quantity", value);
            }
        }

        public SBODIVVBoItemTreeTypes TreeType
        {
            get
            {
                return ProductTrees.TreeType;
            }
            set
            {
                ProductTrees.TreeType = value;
                SetUpdatedField("TreeType", value);
            }
        }

        public double PlanAvgProdSize
        {
            get
            {
                return ProductTrees.PlanAvgProdSize;
            }
            set
            {
                ProductTrees.PlanAvgProdSize = value;
                SetUpdatedField("PlanAvgProdSize", value);
            }
        }

        public string Warehouse
        {
            get
            {
                return ProductTrees.Warehouse;
            }
            set
            {
                ProductTrees.Warehouse = value;
                SetUpdatedField("Warehouse", value);
            }
        }

        public int PriceList
        {
            get
            {
                return ProductTrees.PriceList;
            }
            set
            {
                ProductTrees.PriceList = value;
                SetUpdatedField("PriceList", value);
            }
        }

        public string DistributionRule
        {
            get
            {
                return ProductTrees.DistributionRule;
            }
            set
            {
                ProductTrees.DistributionRule = value;
                SetUpdatedField("DistributionRule", value);
            }
        }

        public string Project
        {
            get
            {
                return ProductTrees.Project;
            }
            set
            {
                ProductTrees.Project = value;
                SetUpdatedField("Project", value);
            }
        }

        /// <summary>
        /// Reads a header user field directly from the DI object. Nothing is cached here.
        /// </summary>
        public object ProductTree_GetUserFieldValue(string name)
        {
            return ProductTrees.UserFields.Fields.Item(name).Value;
        }

        public void ProductTree_SetUserFieldValue(string name, object value)
        {
            ProductTrees.UserFields.Fields.Item(name).Value = value;
            // The "ProductTree." prefix keeps header user field keys apart from line keys, which
            // use the bracketed line label.
            SetUpdatedField("ProductTree." + name, value);
        }

        #endregion

        #region Actions / commands
        /// <summary>
        /// Add and Update pass the DI return code, 0 on success, down the same reporting path as
        /// Remove.
        /// </summary>
        public void Add()
        {
            AddRemoveUpdateInner(ProductTrees.Add(), AddRemoveUpdateEnum.Add);
        }

        public void Update()
        {
            AddRemoveUpdateInner(ProductTrees.Update(), AddRemoveUpdateEnum.Update);
        }
        #endregion

        #region Lines
        public void ProductTree_Lines_Add()
        {
            ProductTrees.Items.Add();
			// Count - 1 is the index of the line just appended. For example, with 3 lines already
			// present, Add makes Count 4 and the label index 3.
			myProductTree_Lines_CurrentLine = ProductTrees.Items.Count - 1;
        }

        public string ProductTree_Lines_ItemCode
        {
            get
            {
                return ProductTrees.Items.ItemCode;
            }
            set
            {
                ProductTrees.Items.ItemCode = value;
                // Line setters write to the current row of ProductTrees.Items and label the change
                // with the tracked index, for example "ProductTree_Lines[2].ItemCode".
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].ItemCode", value);
            }
        }

        public SBODIVVBOProductionItemTypes ProductTree_Lines_ItemType
        {
            get
            {
                return ProductTrees.Items.ItemType;
            }
            set
            {
                ProductTrees.Items.ItemType = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].ItemType", value);
            }
        }

        public double ProductTree_Lines_Quantity
        {
            get
            {
                return ProductTrees.Items.Quantity;
            }
            set
            {
                ProductTrees.Items.Quantity = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].Quantity", value);
            }
        }

        public SBODIVVBoIssueMethod ProductTree_Lines_IssueMethod
        {
            get
            {
                return ProductTrees.Items.IssueMethod;
            }
            set
            {
                ProductTrees.Items.IssueMethod = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].IssueMethod", value);
            }
        }

        public string ProductTree_Lines_Warehouse
        {
            get
            {
                return ProductTrees.Items.Warehouse;
            }
            set
            {
                ProductTrees.Items.Warehouse = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].Warehouse", value);
            }
        }

        public string ProductTree_Lines_DistributionRule
        {
            get
            {
                return ProductTrees.Items.DistributionRule;
            }
            set
            {
                ProductTrees.Items.DistributionRule = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].DistributionRule", value);
            }
        }

        public int ProductTree_Lines_PriceList
        {
            get
            {
                return ProductTrees.Items.PriceList;
            }
            set
            {
                ProductTrees.Items.PriceList = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].PriceList", value);
            }
        }

        public string ProductTree_Lines_Comment
        {
            get
            {
                return ProductTrees.Items.Comment;
            }
            set
            {
                ProductTrees.Items.Comment = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].Comment", value);
            }
        }

        public string ProductTree_Lines_WipAccount
        {
            get
            {
                return ProductTrees.Items.WipAccount;
            }
            set
            {
                ProductTrees.Items.WipAccount = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].WipAccount", value);
            }
        }

        public string ProductTree_Lines_LineText
        {
            get
            {
                return ProductTrees.Items.LineText;
            }
            set
            {
                ProductTrees.Items.LineText = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].LineText", value);
            }
        }

        /// <summary>
        /// Exposed as UnitPrice but backed by Items.Price, and logged under "Price".
        /// </summary>
        public double ProductTree_Lines_UnitPrice
        {
            get
            {
                return ProductTrees.Items.Price;
            }
            set
            {
                ProductTrees.Items.Price = value;
                SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "].Price", value);
            }
        }
        /// <summary>
        /// Line user fields are read from the DI cursor row, whatever the tracked label index says.
        /// </summary>
        public object ProductTree_Lines_GetUserFieldValue(string name)
        {
            return ProductTrees.Items.UserFields.Fields.Item(name).Value;
        }

        public void ProductTree_Lines_SetUserFieldValue(string name, object value)
        {
            ProductTrees.Items.UserFields.Fields.Item(name).Value = value;
            // Uses the same label format as the built-in line fields, with the user field name in
            // place of the property name.
            SetUpdatedField("ProductTree_Lines[" + myProductTree_Lines_CurrentLine + "]." + name, value);
        }

        /// <summary>
        /// Copies values from a DataRow into the line user fields through the adapter. Unlike the
        /// setters above, nothing is recorded with SetUpdatedField here.
        /// </summary>
        public void ProductTree_Lines_SetFieldValuesFromDataTableRow(System.Data.DataTable dt, System.Data.DataRow dr, BxDebugValueTrace trace, bool ignoreNulls)
        {
            BxDataTableSBODIAdapter.SetFieldValuesFromDataTableRow(ProductTrees.Items.UserFields.Fields, dt, dr, trace, ignoreNulls);
        }
        #endregion
        public void SaveXML(ref string filename)
        {
            // The ref filename is handed straight to the DI SaveXML call.
            ProductTrees.SaveXML(ref filename);
        }
    }
}
