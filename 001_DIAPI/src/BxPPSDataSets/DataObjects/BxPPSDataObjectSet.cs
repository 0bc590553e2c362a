/*
 * Copies the rows of typed tables into plain objects and back by reflection. Each BxObjectRow
 * subclass pairs its public instance properties with the typed row's public instance properties of
 * the same name and exactly the same type, leaving out those declared on DataRow itself. Loading
 * sets every paired object property that has a setter; saving sets every paired row property that
 * has a setter. BxObjectList fills itself from a typed table with one new object per non-deleted
 * row, in table order, after discarding what it held. A property with no partner on the row is
 * never touched by loading or saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BxLibCore;

namespace BxPPSDataSets.DataObjects
{
    /// <summary>
    /// Plain objects that carry the rows of some BxPPSDataSet tables outside the dataset: an ObjectRow has one property
    /// for each column of its typed row (same name, same type) and the list is loaded from the typed table.
    /// </summary>
    public class BxPPSDataObjectSet
    {
        #region Plumbing
        /// <summary>An object that copies its properties from and to the same-named properties of a typed row.</summary>
        public abstract class BxObjectRow<TRow> where TRow : DataRow
        {
            /// <summary>
            /// The pairing cache is static in BxObjectRow&lt;TRow&gt;, so it is shared by every
            /// instance built over the same TRow and is computed once, from the runtime type of the
            /// first instance that asks for it.
            /// </summary>
            private static KeyValuePair<PropertyInfo, PropertyInfo>[] theProperties;

            /// <summary>
            /// Builds the pairs lazily on first use. The object side comes from GetType(), the
            /// concrete subclass, so its own properties are seen. A row property is paired only
            /// when its type matches exactly: a decimal object property does not pair with a double
            /// row property, and an enum property pairs only with a row property of that same enum.
            /// Pairs whose row property is declared on DataRow are dropped, so DataRow's own public
            /// properties are never copied.
            /// </summary>
            private KeyValuePair<PropertyInfo, PropertyInfo>[] Properties
            {
                get
                {
                    if (theProperties == null)
                    {
                        var pairs = new List<KeyValuePair<PropertyInfo, PropertyInfo>>();
                        foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        {
                            PropertyInfo r = typeof(TRow).GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                            if (r != null && r.PropertyType == p.PropertyType && r.DeclaringType != typeof(DataRow)) pairs.Add(new KeyValuePair<PropertyInfo, PropertyInfo>(p, r));
                        }
                        theProperties = pairs.ToArray();
                    }
                    return theProperties;
                }
            }

            /// <summary>
            /// Reads each paired row property through its getter and stores the value in the
            /// object. Object properties without a setter are skipped, and unpaired ones keep
            /// whatever the constructor gave them.
            /// </summary>
            public void LoadFromDataRowWithAllProperties(TRow row)
            {
                foreach (var pair in Properties)
                    if (pair.Key.CanWrite) pair.Key.SetValue(this, pair.Value.GetValue(row, null), null);
            }

            /// <summary>
            /// The reverse copy. Only row properties with a setter are written, each through the
            /// typed row's own setter. The method is protected, so a subclass must expose it, as
            /// the SaveToDataRowWithAllProperties methods below do for their row type.
            /// </summary>
            protected void SaveToDataRow(TRow row)
            {
                foreach (var pair in Properties)
                    if (pair.Value.CanWrite) pair.Value.SetValue(row, pair.Key.GetValue(this, null), null);
            }
        }

        /// <summary>A list of objects loaded from the rows of a typed table.</summary>
        public abstract class BxObjectList<TObject, TRow> : IEnumerable<TObject> where TObject : BxObjectRow<TRow>, new() where TRow : DataRow
        {
            /// <summary>
            /// Protected so that a subclass can add to the list directly, as
            /// ProductionOrders_LinesObjectList.Add does.
            /// </summary>
            protected readonly List<TObject> myRows = new List<TObject>();

            public int Count
            {
                get { return myRows.Count; }
            }

            public TObject this[int index]
            {
                get { return myRows[index]; }
            }

            /// <summary>
            /// Clears the list first, so calling this twice gives one copy of the table and not
            /// two. Deleted rows are skipped because reading a deleted row's current values throws.
            /// As a result, list indexes need not match table indexes: with three rows and the
            /// middle one deleted, the list holds two objects and the third row is at index 1.
            /// </summary>
            public void LoadFromDataTableWithAllProperties(BxTypedDataTable<TRow> table)
            {
                myRows.Clear();
                foreach (TRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    TObject item = new TObject();
                    item.LoadFromDataRowWithAllProperties(row);
                    myRows.Add(item);
                }
            }

            /// <summary>
            /// Hands out the list's own enumerator, so adding to the list while enumerating it
            /// throws.
            /// </summary>
            public IEnumerator<TObject> GetEnumerator()
            {
                return myRows.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
        #endregion

        #region ProductionOrders
        /// <summary>
        /// The empty list classes only close the generic types so that callers have a concrete type
        /// to create and load.
        /// </summary>
        public class ProductionOrdersObjectList : BxObjectList<ProductionOrdersObjectRow, BxPPSDataSet.ProductionOrdersRow>
        {
        }

        public class ProductionOrdersObjectRow : BxObjectRow<BxPPSDataSet.ProductionOrdersRow>
        {
            /// <summary>
            /// Starts with an empty lines list so that ProductionOrders_Lines is not null on a new
            /// object. Loading replaces it only if the row has a property of the same name and
            /// type.
            /// </summary>
            public ProductionOrdersObjectRow()
            {
                ProductionOrders_Lines = new ProductionOrders_LinesObjectList();
            }

            public int AbsoluteEntrySBO { get; set; }
            public int DocumentNumberSBO { get; set; }
            public string ItemNoSBO { get; set; }
            public string ProductionOrderStatusSBO { get; set; }
            public decimal PlannedQty { get; set; }
            public DateTime OrderDateSBO { get; set; }
            public DateTime DueDateSBO { get; set; }
            public string DistributionRuleSBO { get; set; }
            public string WarehouseSBO { get; set; }
            public DateTime BeginDate { get; set; }
            public BxTime BeginTime { get; set; }
            public decimal CompletedOutsourcedQuantity { get; set; }
            public decimal RejectedOutsourcedQuantity { get; set; }

            public ProductionOrders_LinesObjectList ProductionOrders_Lines { get; set; }
            public string ItemNameTrans { get; set; }
            public bool IsDueAndBeginDatesInvalidated { get; set; }

            /// <summary>
            /// Makes the protected SaveToDataRow callable for this row type.
            /// </summary>
            public void SaveToDataRowWithAllProperties(BxPPSDataSet.ProductionOrdersRow row) { SaveToDataRow(row); }
        }

        public class ProductionOrders_LinesObjectList : BxObjectList<ProductionOrders_LinesObjectRow, BxPPSDataSet.ProductionOrders_LinesRow>
        {
            /// <summary>
            /// Appends without checking for an existing BxID, so duplicates can be added.
            /// </summary>
            public void Add(ProductionOrders_LinesObjectRow row)
            {
                myRows.Add(row);
            }

            /// <summary>
            /// Returns the first object whose BxID equals the argument by ordinal string equality,
            /// or null when none matches. With two lines added under "A1", the earlier one is
            /// returned; a null argument matches a line whose BxID is null.
            /// </summary>
            public ProductionOrders_LinesObjectRow FindRowByBxID(string bxID)
            {
                return myRows.Find(r => r.BxID == bxID);
            }
        }

        public class ProductionOrders_LinesObjectRow : BxObjectRow<BxPPSDataSet.ProductionOrders_LinesRow>
        {
            public int DocumentAbsoluteEntrySBO { get; set; }
            public int LineNumberSBO { get; set; }
            public int VisualOrderSBO { get; set; }
            public int ItemTypeSBO { get; set; }
            public string ItemNoSBO { get; set; }
            public decimal BaseQuantitySBO { get; set; }
            public decimal PlannedQuantitySBO { get; set; }
            public decimal IssuedQuantitySBO { get; set; }
            public BxPPSDataSet.VVIssueMethodEnum ProductionOrderIssueTypeSBO { get; set; }
            public string WarehouseSBO { get; set; }
            public string BxID { get; set; }
            public string OperationReference { get; set; }
            public int RowType { get; set; }
            public string RowImage { get; set; }
            public BxPPSDataSet.VVMilestoneTypeEnum MilestoneType { get; set; }
            public DateTime DueDate { get; set; }
            public BxTime DueTime { get; set; }
            public decimal CompletedQuantity { get; set; }
            public decimal CompletedOutsourcedQuantity { get; set; }
            public decimal RejectedQuantity { get; set; }
            public decimal RejectedOutsourcedQuantity { get; set; }
            public string WorkCenterListTrans { get; set; }

            public ProductionOrderOperationObjectRow ProductionOrdersOperation { get; set; }
            public string MainProductCodeTrans { get; set; }
            public string MainProductNameTrans { get; set; }
            public int DocNumberTrans { get; set; }
            public string ItemNameTrans { get; set; }
            public string WarehouseNameTrans { get; set; }
            public string InventoryUoMTrans { get; set; }
            public string OperationCodeTrans { get; set; }
            public string OperationNameTrans { get; set; }
            public string WorkCenterTrans { get; set; }

            public void SaveToDataRowWithAllProperties(BxPPSDataSet.ProductionOrders_LinesRow row) { SaveToDataRow(row); }
        }
        #endregion

        #region ProductionOrderOperation
        public class ProductionOrderOperationObjectList : BxObjectList<ProductionOrderOperationObjectRow, BxPPSDataSet.ProductionOrderOperationRow>
        {
        }

        /// <summary>
        /// Loading and saving are both public for this type, because it exposes
        /// SaveToDataRowWithAllProperties.
        /// </summary>
        public class ProductionOrderOperationObjectRow : BxObjectRow<BxPPSDataSet.ProductionOrderOperationRow>
        {
            public string Code { get; set; }
            public int ProductionOrderDocEntry { get; set; }
            public int ProductionOrderDocNum { get; set; }
            public string MainProductCode { get; set; }
            public string OperationCode { get; set; }
            public string OperationName { get; set; }
            public decimal InHouseQuantity { get; set; }
            public DateTime BeginDate { get; set; }
            public BxTime BeginTime { get; set; }

            public void SaveToDataRowWithAllProperties(BxPPSDataSet.ProductionOrderOperationRow row) { SaveToDataRow(row); }
        }

        public class ProductionOrderOperationResourceRequirementsObjectList
            : BxObjectList<ProductionOrderOperationResourceRequirementsObjectRow, BxPPSDataSet.ProductionOrderOperationResourceRequirementsRow>
        {
        }

        /// <summary>
        /// This type, like the other row classes below it, has no public save method, so outside
        /// code can only load it from a row.
        /// </summary>
        public class ProductionOrderOperationResourceRequirementsObjectRow : BxObjectRow<BxPPSDataSet.ProductionOrderOperationResourceRequirementsRow>
        {
            public string Code { get; set; }
            public string ProductionOrderOperationID { get; set; }
            public string OperationCode { get; set; }
            public int ResourceType { get; set; }
            public string Feature { get; set; }
        }

        public class ProductionOrderOperationSuppliersObjectList
            : BxObjectList<ProductionOrderOperationSuppliersObjectRow, BxPPSDataSet.ProductionOrderOperationSuppliersRow>
        {
        }

        public class ProductionOrderOperationSuppliersObjectRow : BxObjectRow<BxPPSDataSet.ProductionOrderOperationSuppliersRow>
        {
            public string Code { get; set; }
            public string ProductionOrderOperationID { get; set; }
            public string OperationCode { get; set; }
            public string SupplierCode { get; set; }
            public decimal PlannedQuantity { get; set; }

            /// <summary>
            /// Copied from the row only if the typed row declares a string SupplierNameTrans;
            /// otherwise it stays null after loading.
            /// </summary>
            public string SupplierNameTrans { get; set; }
        }
        #endregion

        #region ProductTrees
        public class ProductTreesObjectList : BxObjectList<ProductTreesObjectRow, BxPPSDataSet.ProductTreesRow>
        {
        }

        public class ProductTreesObjectRow : BxObjectRow<BxPPSDataSet.ProductTreesRow>
        {
            public string TreeCodeSBO { get; set; }
            public BxPPSDataSet.VVTreeTypesEnum TreeTypeSBO { get; set; }
            public decimal QuantitySBO { get; set; }
            public int PriceListSBO { get; set; }
        }

        public class ProductTrees_LinesObjectList : BxObjectList<ProductTrees_LinesObjectRow, BxPPSDataSet.ProductTrees_LinesRow>
        {
        }

        public class ProductTrees_LinesObjectRow : BxObjectRow<BxPPSDataSet.ProductTrees_LinesRow>
        {
            public string ParentItemSBO { get; set; }
            public int LineNumberSBO { get; set; }
            public string ItemCodeSBO { get; set; }
            public decimal QuantitySBO { get; set; }
            public BxPPSDataSet.VVIssueMethodEnum IssueMethodSBO { get; set; }
            public string WarehouseSBO { get; set; }
            public int TypeSBO { get; set; }
            public int RowType { get; set; }
            public string RowImage { get; set; }
            public int MilestoneType { get; set; }
        }

        /// <summary>
        /// No list class is declared for this row type, so it is loaded one row at a time through
        /// LoadFromDataRowWithAllProperties.
        /// </summary>
        public class ProductTreeOperationObjectRow : BxObjectRow<BxPPSDataSet.ProductTreeOperationRow>
        {
            public string Code { get; set; }
        }

        public class ProductTreeOperationResourceRequirementsObjectList
            : BxObjectList<ProductTreeOperationResourceRequirementsObjectRow, BxPPSDataSet.ProductTreeOperationResourceRequirementsRow>
        {
        }

        public class ProductTreeOperationResourceRequirementsObjectRow : BxObjectRow<BxPPSDataSet.ProductTreeOperationResourceRequirementsRow>
        {
            /// <summary>
            /// The single pairable property, so loading copies ProductTreeOperationID and nothing
            /// else.
            /// </summary>
            public string ProductTreeOperationID { get; set; }
        }

        public class ProductTreeOperationSuppliersObjectList
            : BxObjectList<ProductTreeOperationSuppliersObjectRow, BxPPSDataSet.ProductTreeOperationSuppliersRow>
        {
        }

        public class ProductTreeOperationSuppliersObjectRow : BxObjectRow<BxPPSDataSet.ProductTreeOperationSuppliersRow>
        {
            public string ProductTreeOperationID { get; set; }
        }
        #endregion
    }
}
