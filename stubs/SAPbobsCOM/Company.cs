// Stand-in for SAP Business One's DI API (SAPbobsCOM), not SAP's code: the company, which hands out the business
// objects and keeps what they add in memory, per object type and key, with the last error of a refused call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SAPbobsCOM
{
    public enum BoObjectTypes
    {
        oItems, oInventoryGenExit, oInventoryGenEntry, oPurchaseDeliveryNotes, oPurchaseOrders, oPurchaseQuotation,
        oStockTransfer, oJournalEntries, oProductTrees, oProductionOrders, oQueryCategories, oUserQueries, oFormattedSearches
    }

    public enum BoYesNoEnum { tNO = 0, tYES = 1 }

    public enum BoFormattedSearchActionEnum { bofsaNone = 0, bofsaValidValues, bofsaQuery }

    public interface ICompany
    {
        object GetBusinessObject(BoObjectTypes type);
        int GetLastErrorCode();
        string GetLastErrorDescription();
    }

    public class Company : ICompany
    {
        #region Variables
        private Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>> myObjects = new Dictionary<BoObjectTypes, Dictionary<string, List<Dictionary<string, object>>>>();
        private int myLastErrorCode;
        private string myLastErrorDescription = "";
        private string myNewObjectKey = "";
        #endregion

        public object GetBusinessObject(BoObjectTypes type)
        {
            DIBusinessObject bo;
            switch (type)
            {
                case BoObjectTypes.oItems: bo = new Items(); break;
                case BoObjectTypes.oStockTransfer: bo = new StockTransfer(); break;
                case BoObjectTypes.oJournalEntries: bo = new JournalEntries(); break;
                case BoObjectTypes.oProductTrees: bo = new ProductTrees(); break;
                case BoObjectTypes.oProductionOrders: bo = new ProductionOrders(); break;
                case BoObjectTypes.oQueryCategories: bo = new QueryCategories(); break;
                case BoObjectTypes.oUserQueries: bo = new UserQueries(); break;
                case BoObjectTypes.oFormattedSearches: bo = new FormattedSearches(); break;
                default: bo = new Documents(); break;
            }
            bo.myCompany = this;
            bo.myObjectType = type;
            return bo;
        }

        /// <summary>Reads an object that SaveXML wrote: &lt;BOM&gt;&lt;BO&gt;&lt;AdmInfo&gt;&lt;Object&gt;type&lt;/Object&gt;&lt;/AdmInfo&gt;…</summary>
        public object GetBusinessObjectFromXML(string fileName, int index)
        {
            XElement bo = XDocument.Load(fileName).Root.Elements("BO").ElementAt(index);
            DIBusinessObject result = (DIBusinessObject)GetBusinessObject((BoObjectTypes)Enum.Parse(typeof(BoObjectTypes), bo.Element("AdmInfo").Element("Object").Value));
            List<XElement> parts = bo.Elements().Where(e => e.Name != "AdmInfo").ToList();
            result.FromXml(parts[0], parts.Skip(1));
            return result;
        }

        public int GetLastErrorCode()
        {
            return myLastErrorCode;
        }

        public string GetLastErrorDescription()
        {
            return myLastErrorDescription;
        }

        public string GetNewObjectKey()
        {
            return myNewObjectKey;
        }

        #region Stand-in internals
        internal Dictionary<string, List<Dictionary<string, object>>> Objects(BoObjectTypes type)
        {
            if (!myObjects.ContainsKey(type)) myObjects[type] = new Dictionary<string, List<Dictionary<string, object>>>();
            return myObjects[type];
        }

        internal int SetError(int code, string description)
        {
            myLastErrorCode = code;
            myLastErrorDescription = description;
            return code;
        }

        internal void SetNewObjectKey(string key)
        {
            myNewObjectKey = key;
        }
        #endregion
    }
}
