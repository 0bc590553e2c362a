/*
 * Wraps a DI API Items business object, which the generic base holds as myDIBO. Property setters
 * write to the wrapped object and then record the field name and value through SetUpdatedField.
 * Boolean properties map true and false to tYES and tNO. GetByKey loads an item and logs the
 * result. Add, Update and Remove run the DI call and hand its integer return code, a label and a
 * key to the base's AddRemoveUpdate.
 */
using System.Collections.Generic;
using SAPbobsCOM;


namespace BxPPSDALModules
{
    public class SBODIBOItems : SBODIBOBase<Items>
    {
        public SBODIBOItems(Company company)
            : base(company, BoObjectTypes.oItems)
        {

        }

        public SBODIBOItems(Company company, string xmlFilename)
            : base(company, BoObjectTypes.oItems, xmlFilename)
        {
        }

        protected Items Items
        {
            get { return myDIBO; }
        }

        /// <summary>
        /// Returns the DI result unchanged; when it is false the log reads, for example, "Item not
        /// found for GetByKey(A100)".
        /// </summary>
        public bool GetByKey(string itemCode)
        {
            bool result = Items.GetByKey(itemCode);

            Log("Item" + (result == false ? " not" : "") + " found for GetByKey(" + itemCode.ToString() + ")", false);

            return result;
        }

        /// <summary>
        /// Forwards the DI return code. The current ItemCode is passed as the key only when
        /// errorCode is 0; any other code passes an empty string, so a failed call is reported
        /// without reading the item's code.
        /// </summary>
        protected void AddRemoveUpdateInner(int errorCode, AddRemoveUpdateEnum command)
        {
            AddRemoveUpdate(errorCode, command, "Item", (errorCode == 0 ? Items.ItemCode : ""), "ItemCode");
        }


        public void Remove()
        {
            AddRemoveUpdateInner(Items.Remove(), AddRemoveUpdateEnum.Remove);
        }


        public string ItemCode
        {
            get { return Items.ItemCode; }
            // Each setter assigns the wrapped property first and then calls SetUpdatedField with
            // the field name and the new value; the other settable properties follow the same
            // order.
            set { Items.ItemCode = value; SetUpdatedField("ItemCode", value); }
        }


        /// <summary>
        /// Exposes the item's user-defined Fields collection to the base class through this
        /// override.
        /// </summary>
        protected override Fields UserFields
        {
            get { return Items.UserFields.Fields; }
        }

        public int ItemsGroupCode
        {
            get { return Items.ItemsGroupCode; }
            set { Items.ItemsGroupCode = value; SetUpdatedField("ItemsGroupCode", value); }
        }

        public string DefaultWarehouse
        {
            get { return Items.DefaultWarehouse; }
            set { Items.DefaultWarehouse = value; SetUpdatedField("DefaultWarehouse", value); }
        }


        public string ItemName
        {
            get { return Items.ItemName; }
            set { Items.ItemName = value; SetUpdatedField("ItemName", value); }
        }

        public string InventoryUOM
        {
            get { return Items.InventoryUOM; }
            set { Items.InventoryUOM = value; SetUpdatedField("InventoryUoM", value); }
        }


        public bool InventoryItem
        {
            // Converts the DI yes/no enum to bool, where only tYES reads as true.
            get { return Items.InventoryItem == BoYesNoEnum.tYES; }
            set { Items.InventoryItem = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; SetUpdatedField("InventoryItem", value); }
        }

        public bool SalesItem
        {
            get { return Items.SalesItem == BoYesNoEnum.tYES; }
            set { Items.SalesItem = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; SetUpdatedField("SalesItem", value); }
        }


        public bool AssetItem
        {
            get { return Items.AssetItem == BoYesNoEnum.tYES; }
            set { Items.AssetItem = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; SetUpdatedField("AssetItem", value); }
        }

        public SBODIVVBoInventorySystem CostAccountingMethod
        {
            get { return Items.CostAccountingMethod; }
            set { Items.CostAccountingMethod = value; SetUpdatedField("CostAccountingMethod", value); }
        }

        public bool PurchaseItem
        {
            get { return Items.PurchaseItem == BoYesNoEnum.tYES; }
            set { Items.PurchaseItem = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; SetUpdatedField("PurchaseItem", value); }
        }

        public SBODIVVItemTypeEnum ItemType
        {
            get { return Items.ItemType; }
            set { Items.ItemType = value; SetUpdatedField("ItemType", value); }
        }

        public int Series
        {
            get { return Items.Series; }
            set { Items.Series = value; SetUpdatedField("Series", value); }
        }

        /// <summary>
        /// Add, Update and Remove each pass the integer returned by the DI call straight into
        /// AddRemoveUpdateInner.
        /// </summary>
        public void Add()
        {
            AddRemoveUpdateInner(Items.Add(), AddRemoveUpdateEnum.Add);
        }


        public void Update()
        {
            AddRemoveUpdateInner(Items.Update(), AddRemoveUpdateEnum.Update);
        }


        public object GetUserFieldValue(string name)
        {
            return Items.UserFields.Fields.Item(name).Value;
        }


        /// <summary>
        /// Unlike GetUserFieldValue, this also records the user field's name through
        /// SetUpdatedField, so the change is tracked like the built-in properties.
        /// </summary>
        public void SetUserFieldValue(string name, object value)
        {
            Items.UserFields.Fields.Item(name).Value = value;
            SetUpdatedField(name, value);
        }


        /// <summary>
        /// Passes filename by reference to the DI SaveXML call, so any value that call writes back
        /// reaches the caller.
        /// </summary>
        public void SaveXML(ref string filename)
        {
            Items.SaveXML(ref filename);
        }

    }
}
