// Stand-in for SAP Business One's DI API (SAPbobsCOM), not SAP's code: the business objects that the wrappers use,
// with only the members that they call. Add, Update and Remove keep the object in its Company by key and return 0,
// or a non-zero code whose text GetLastErrorDescription gives; GetByKey loads a kept object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BxPPSDALModules;

namespace SAPbobsCOM
{
    public abstract class DIBusinessObject : DIRows
    {
        #region Variables
        internal Company myCompany;
        internal BoObjectTypes myObjectType;
        private string myKeyName;
        private bool myNumbered;
        #endregion

        /// <summary>keyName: the field that holds the key; numbered: the DI API gives the next number on Add.</summary>
        protected DIBusinessObject(string keyName, bool numbered)
        {
            myKeyName = keyName;
            myNumbered = numbered;
        }

        public UserFields UserFields
        {
            get { return Child<UserFields>(); }
        }

        /// <summary>The text of the DI API's error when the object can not be kept, else null.</summary>
        internal virtual string Refusal()
        {
            // The base refuses nothing, so an object whose class has no override, such as Items,
            // is kept with any values. The DI API checks mandatory fields and references on every
            // Add and Update.
            return null;
        }

        protected static string Missing(DIRows rows, string name, string what)
        {
            int line = rows.RowWithout(name);
            return line < 0 ? null : what + " is missing [" + rows.GetType().Name + "." + name + "][line: " + (line + 1) + "]";
        }

        protected bool Load(object key)
        {
            List<Dictionary<string, object>> rows;
            if (!myCompany.Objects(myObjectType).TryGetValue(key.ToString(), out rows)) return false;
            myRows = rows;
            myRows = CloneRows(); // a copy, so that changes stay out of the kept object until Update
            myCurrentLine = 0;
            return true;
        }

        public int Add()
        {
            Dictionary<string, List<Dictionary<string, object>>> kept = myCompany.Objects(myObjectType);
            string refusal = Refusal();
            if (refusal != null) return myCompany.SetError(-5002, refusal);
            if (myNumbered) CurrentRow[myKeyName] = kept.Count == 0 ? 1 : kept.Keys.Max(k => int.Parse(k)) + 1;
            string key = Convert.ToString(Get<object>(myKeyName));
            if (key == "") return myCompany.SetError(-5002, myKeyName + " is missing");
            if (kept.ContainsKey(key)) return myCompany.SetError(-2035, "This entry already exists in the following tables [" + myKeyName + " " + key + "]");
            kept[key] = CloneRows();
            myCompany.SetNewObjectKey(key);
            return 0;
        }

        public int Update()
        {
            string key = Convert.ToString(Get<object>(myKeyName));
            if (!myCompany.Objects(myObjectType).ContainsKey(key)) return myCompany.SetError(-2028, "No matching records found [" + myKeyName + " " + key + "]");
            string refusal = Refusal();
            if (refusal != null) return myCompany.SetError(-5002, refusal);
            myCompany.Objects(myObjectType)[key] = CloneRows();
            return 0;
        }

        public int Remove()
        {
            string key = Convert.ToString(Get<object>(myKeyName));
            if (!myCompany.Objects(myObjectType).Remove(key)) return myCompany.SetError(-2028, "No matching records found [" + myKeyName + " " + key + "]");
            return 0;
        }

        public void SaveXML(ref string fileName)
        {
            List<XElement> parts = new List<XElement> { new XElement("AdmInfo", new XElement("Object", myObjectType.ToString())) };
            parts.Insert(1, ToXml(parts));
            new XDocument(new XElement("BOM", new XElement("BO", parts))).Save(fileName);
        }
    }

    #region Documents
    public class Documents : DIBusinessObject
    {
        public Documents() : base("DocEntry", true) { }

        /// <summary>A line based on another document (BaseEntry, e.g. a production order) takes its item from there.</summary>
        internal override string Refusal()
        {
            // Every line needs an ItemCode or a BaseEntry here, whatever kind of document it is,
            // whereas in the DI API the lines of a service document carry an account instead of an
            // item.
            int line = Lines.myRows.FindIndex(r => (!r.ContainsKey("ItemCode") || "".Equals(r["ItemCode"] ?? "")) && !(r.ContainsKey("BaseEntry") && Convert.ToInt32(r["BaseEntry"]) > 0));
            return line < 0 ? null : "Item code is missing [Document_Lines.ItemCode][line: " + (line + 1) + "]";
        }

        public bool GetByKey(int docEntry) { return Load(docEntry); }
        /// <summary>
        /// DocNum here reads DocEntry. In the DI API, DocNum is the document number taken from its
        /// numbering series and can differ from DocEntry.
        /// </summary>
        public int DocNum { get { return Get<int>("DocEntry"); } }
        public BoYesNoEnum HandWritten { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public DateTime DocDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime TaxDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime DocDueDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime RequriedDate { get { return Get<DateTime>(); } set { Set(value); } }
        public string Reference2 { get { return Get<string>(); } set { Set(value); } }
        public string Comments { get { return Get<string>(); } set { Set(value); } }
        public string CardCode { get { return Get<string>(); } set { Set(value); } }
        public string JournalMemo { get { return Get<string>(); } set { Set(value); } }
        public string NumAtCard { get { return Get<string>(); } set { Set(value); } }
        public string Project { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Series is only stored and has no effect on numbering, since Add numbers by the highest
        /// kept key plus one. In the DI API the series decides the document number.
        /// </summary>
        public int Series { get { return Get<int>(); } set { Set(value); } }
        public Document_Lines Lines { get { return Child<Document_Lines>(); } }
    }

    public class Document_Lines : DILines
    {
        public int LineNum { get { return myCurrentLine; } }
        public string ItemCode { get { return Get<string>(); } set { Set(value); } }
        public string AccountCode { get { return Get<string>(); } set { Set(value); } }
        public string WarehouseCode { get { return Get<string>(); } set { Set(value); } }
        public string CostingCode { get { return Get<string>(); } set { Set(value); } }
        public string ProjectCode { get { return Get<string>(); } set { Set(value); } }
        public int BaseType { get { return Get<int>(); } set { Set(value); } }
        public int BaseEntry { get { return Get<int>(); } set { Set(value); } }
        public int BaseLine { get { return Get<int>(); } set { Set(value); } }
        public SBODIVVBoTransactionTypeEnum TransactionType { get { return Get<SBODIVVBoTransactionTypeEnum>(); } set { Set(value); } }
        public double UnitPrice { get { return Get<double>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public double InventoryQuantity { get { return Get<double>(); } set { Set(value); } }
        public double Factor1 { get { return Get<double>(); } set { Set(value); } }
        public double Factor2 { get { return Get<double>(); } set { Set(value); } }
        public UserFields UserFields { get { return Child<UserFields>(); } }
        public BatchNumbers BatchNumbers { get { return Child<BatchNumbers>(); } }
        public SerialNumbers SerialNumbers { get { return Child<SerialNumbers>(); } }
        public DocumentLinesBinAllocations BinAllocations { get { return Child<DocumentLinesBinAllocations>(); } }
    }

    public class BatchNumbers : DILines
    {
        public string BatchNumber { get { return Get<string>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public DateTime ManufacturingDate { get { return Get<DateTime>(); } set { Set(value); } }
    }

    public class SerialNumbers : DILines
    {
        public int SystemSerialNumber { get { return Get<int>(); } set { Set(value); } }
        public string InternalSerialNumber { get { return Get<string>(); } set { Set(value); } }
        public DateTime ManufactureDate { get { return Get<DateTime>(); } set { Set(value); } }
    }

    public class DocumentLinesBinAllocations : DILines
    {
        public int BinAbsEntry { get { return Get<int>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public int SerialAndBatchNumbersBaseLine { get { return Get<int>(); } set { Set(value); } }
    }
    #endregion

    #region StockTransfer
    public class StockTransfer : DIBusinessObject
    {
        public StockTransfer() : base("DocEntry", true) { }

        internal override string Refusal()
        {
            return Missing(Lines, "ItemCode", "Item code");
        }

        public bool GetByKey(int docEntry) { return Load(docEntry); }
        public int DocNum { get { return Get<int>("DocEntry"); } }
        public string Comments { get { return Get<string>(); } set { Set(value); } }
        public string FromWarehouse { get { return Get<string>(); } set { Set(value); } }
        public string CardCode { get { return Get<string>(); } set { Set(value); } }
        public StockTransfer_Lines Lines { get { return Child<StockTransfer_Lines>(); } }
    }

    public class StockTransfer_Lines : DILines
    {
        public int LineNum { get { return myCurrentLine; } }
        public string ItemCode { get { return Get<string>(); } set { Set(value); } }
        public string WarehouseCode { get { return Get<string>(); } set { Set(value); } }
        public string DistributionRule { get { return Get<string>(); } set { Set(value); } }
        public string ProjectCode { get { return Get<string>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public UserFields UserFields { get { return Child<UserFields>(); } }
        public BatchNumbers BatchNumbers { get { return Child<BatchNumbers>(); } }
        public SerialNumbers SerialNumbers { get { return Child<SerialNumbers>(); } }
    }
    #endregion

    #region JournalEntries
    public class JournalEntries : DIBusinessObject
    {
        public JournalEntries() : base("JdtNum", true) { }

        internal override string Refusal()
        {
            if (Lines.myRows.Sum(r => Value(r, "Debit")) != Lines.myRows.Sum(r => Value(r, "Credit"))) return "Unbalanced transaction";
            return Missing(Lines, "AccountCode", "Account code");
        }

        private static decimal Value(Dictionary<string, object> row, string name)
        {
            return row.ContainsKey(name) ? Convert.ToDecimal(row[name]) : 0;
        }

        public bool GetByKey(int transId) { return Load(transId); }
        public int JdtNum { get { return Get<int>(); } }
        public string Reference { get { return Get<string>(); } set { Set(value); } }
        public string Reference2 { get { return Get<string>(); } set { Set(value); } }
        public string Memo { get { return Get<string>(); } set { Set(value); } }
        public DateTime ReferenceDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime DueDate { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime TaxDate { get { return Get<DateTime>(); } set { Set(value); } }
        public JournalEntries_Lines Lines { get { return Child<JournalEntries_Lines>(); } }
    }

    public class JournalEntries_Lines : DILines
    {
        public string AccountCode { get { return Get<string>(); } set { Set(value); } }
        public string LineMemo { get { return Get<string>(); } set { Set(value); } }
        public string ContraAccount { get { return Get<string>(); } set { Set(value); } }
        public string Reference1 { get { return Get<string>(); } set { Set(value); } }
        public string Reference2 { get { return Get<string>(); } set { Set(value); } }
        public double Debit { get { return Get<double>(); } set { Set(value); } }
        public double Credit { get { return Get<double>(); } set { Set(value); } }
    }
    #endregion

    #region Items
    public class Items : DIBusinessObject
    {
        public Items() : base("ItemCode", false) { }

        public bool GetByKey(string itemCode) { return Load(itemCode); }
        public string ItemCode { get { return Get<string>(); } set { Set(value); } }
        public string ItemName { get { return Get<string>(); } set { Set(value); } }
        public string InventoryUOM { get { return Get<string>(); } set { Set(value); } }
        public string DefaultWarehouse { get { return Get<string>(); } set { Set(value); } }
        public int ItemsGroupCode { get { return Get<int>(); } set { Set(value); } }
        public int Series { get { return Get<int>(); } set { Set(value); } }
        public BoYesNoEnum InventoryItem { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public BoYesNoEnum SalesItem { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public BoYesNoEnum AssetItem { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public BoYesNoEnum PurchaseItem { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public SBODIVVBoInventorySystem CostAccountingMethod { get { return Get<SBODIVVBoInventorySystem>(); } set { Set(value); } }
        public SBODIVVItemTypeEnum ItemType { get { return Get<SBODIVVItemTypeEnum>(); } set { Set(value); } }
        public ItemWarehouseInfo WhsInfo { get { return Child<ItemWarehouseInfo>(); } }
    }

    public class ItemWarehouseInfo : DILines
    {
        public string WarehouseCode { get { return Get<string>(); } set { Set(value); } }
    }
    #endregion

    #region ProductTrees
    public class ProductTrees : DIBusinessObject
    {
        public ProductTrees() : base("TreeCode", false) { }

        internal override string Refusal()
        {
            return Missing(Items, "ItemCode", "Component item code");
        }

        public bool GetByKey(string treeCode) { return Load(treeCode); }
        public string TreeCode { get { return Get<string>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public SBODIVVBoItemTreeTypes TreeType { get { return Get<SBODIVVBoItemTreeTypes>(); } set { Set(value); } }
        public double PlanAvgProdSize { get { return Get<double>(); } set { Set(value); } }
        public string Warehouse { get { return Get<string>(); } set { Set(value); } }
        public string DistributionRule { get { return Get<string>(); } set { Set(value); } }
        public string Project { get { return Get<string>(); } set { Set(value); } }
        public int PriceList { get { return Get<int>(); } set { Set(value); } }
        public ProductTrees_Lines Items { get { return Child<ProductTrees_Lines>(); } }
    }

    public class ProductTrees_Lines : DILines
    {
        public string ItemCode { get { return Get<string>(); } set { Set(value); } }
        public string Warehouse { get { return Get<string>(); } set { Set(value); } }
        public string DistributionRule { get { return Get<string>(); } set { Set(value); } }
        public string Comment { get { return Get<string>(); } set { Set(value); } }
        public string WipAccount { get { return Get<string>(); } set { Set(value); } }
        public string LineText { get { return Get<string>(); } set { Set(value); } }
        public double Quantity { get { return Get<double>(); } set { Set(value); } }
        public double Price { get { return Get<double>(); } set { Set(value); } }
        public int PriceList { get { return Get<int>(); } set { Set(value); } }
        public SBODIVVBoIssueMethod IssueMethod { get { return Get<SBODIVVBoIssueMethod>(); } set { Set(value); } }
        public SBODIVVBOProductionItemTypes ItemType { get { return Get<SBODIVVBOProductionItemTypes>(); } set { Set(value); } }
        public UserFields UserFields { get { return Child<UserFields>(); } }
    }
    #endregion

    /// <summary>Created and released by SBODIBOProductionOrders, which reads and writes its orders by SQL.</summary>
    public class ProductionOrders : DIBusinessObject
    {
        /// <summary>
        /// Only the key field and the base's Add, Update, Remove and SaveXML are given here, with
        /// no GetByKey and none of the DI API's production order properties.
        /// </summary>
        public ProductionOrders() : base("AbsoluteEntry", true) { }
    }

    #region Queries
    public class QueryCategories : DIBusinessObject
    {
        public QueryCategories() : base("Code", true) { }

        internal override string Refusal()
        {
            return Missing(this, "Name", "Name");
        }

        public bool GetByKey(int code) { return Load(code); }
        public int Code { get { return Get<int>(); } }
        public string Name { get { return Get<string>(); } set { Set(value); } }
    }

    public class UserQueries : DIBusinessObject
    {
        public UserQueries() : base("InternalKey", true) { }

        internal override string Refusal()
        {
            return Missing(this, "Query", "Query") ?? Missing(this, "QueryDescription", "Query description");
        }

        /// <summary>The query with this internal key, when it stands in the given category.</summary>
        public bool GetByKey(int internalKey, int queryCategory)
        {
            return Load(internalKey) && QueryCategory == queryCategory;
        }

        public string Query { get { return Get<string>(); } set { Set(value); } }
        public int QueryCategory { get { return Get<int>(); } set { Set(value); } }
        public string QueryDescription { get { return Get<string>(); } set { Set(value); } }
    }

    public class FormattedSearches : DIBusinessObject
    {
        public FormattedSearches() : base("Index", true) { }

        internal override string Refusal()
        {
            return Missing(this, "FormID", "Form ID") ?? Missing(this, "ItemID", "Item ID");
        }

        public bool GetByKey(int index) { return Load(index); }
        public int Index { get { return Get<int>(); } }
        public SBODIVVBoFormattedSearchActionEnum Action { get { return Get<SBODIVVBoFormattedSearchActionEnum>(); } set { Set(value); } }
        public BoYesNoEnum ByField { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public BoYesNoEnum ForceRefresh { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public BoYesNoEnum Refresh { get { return Get<BoYesNoEnum>(); } set { Set(value); } }
        public string ColumnID { get { return Get<string>(); } set { Set(value); } }
        public string FieldID { get { return Get<string>(); } set { Set(value); } }
        public string FormID { get { return Get<string>(); } set { Set(value); } }
        public string ItemID { get { return Get<string>(); } set { Set(value); } }
        public int QueryID { get { return Get<int>(); } set { Set(value); } }
    }
    #endregion
}
