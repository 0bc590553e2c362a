/*
 * Reads production-planning data for outsourced manufacturing and material demand, and inserts
 * purchase text lines, all through the caller's transaction. Operation resource requirements are
 * queried first, then their work center and feature names are filled in from two lookup queries
 * limited to the codes found. The outsourced overview is built as raw SQL: a UNION of two branch
 * queries, plus a grouped totals query. The totals run first into dictionaries keyed by
 * supplier-plan code and are then laid over overview rows as those rows are copied into a new
 * table. The text-line inserts build one parameterized INSERT from the table's columns and run it
 * once per row.
 */
namespace BxPPSDALModules {
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq;

	using BxLibCore;
	using BxDALInterfaces;
	using BxDALforADONET;
	using BxPPSDataSets;
	using BxPPSLocalization;
	using BxPPSDataSets.DataObjects;

	public partial class BxPPSDALModule : BxModuleBase, IDisposable {
		#region Operation Resource Requirements

		/// <summary>
		/// Runs the caller's filter and order on the requirements table, then fills
		/// PreferredResourceNameTrans and FeatureNameTrans from two batched lookups. The lookups
		/// cost two queries however many rows there are, instead of one query per row.
		/// </summary>
		public BxPPSDataSet.OperationResourceRequirementsDataTable OperationResourceRequirementsQuery(BxIDALTransaction tx, string filterText, string orderBy) {
			// The distinct codes collected here become IN lists, and the Contains checks keep each
			// code once. Example: rows with work centers A, B, A give the list [A, B].
			List<string> workCenters = new List<string>();
			List<string> features = new List<string>();
			BxPPSDataSet.OperationResourceRequirementsDataTable t_operation_resource_requirements = tx.QueryDataTable<BxPPSDataSet.OperationResourceRequirementsDataTable>(filterText, orderBy);
			foreach (BxPPSDataSet.OperationResourceRequirementsRow v_row in t_operation_resource_requirements) {
				// Codes are gathered without checking for empty values or resource type, so the
				// second loop is where those conditions are applied.
				if (!workCenters.Contains(v_row.PreferredWorkCenter)) {
					workCenters.Add(v_row.PreferredWorkCenter);
				}
				if (!features.Contains(v_row.Feature)) {
					features.Add(v_row.Feature);
				}
			}

			// get the WorkCenters and Resources that have been defined for the operation resource requirements
			BxPPSDataSet.WorkCenterDataTable t_work_centers = BxPPSDataSet.Me.NewWorkCenterDataTable();
			// When the first query returns no rows, the lists stay empty and the lookup is
			// skipped, leaving the empty table created above, so no IN clause without values is
			// built.
			if (workCenters.Count > 0) {
				t_work_centers = tx.QueryDataTable<BxPPSDataSet.WorkCenterDataTable>(BxCoreUtility.ClauseIN(BxPPSDataSet.Me.WorkCenter.CodeColumn, workCenters), null);
			}
			BxPPSDataSet.ResourceFeatureDataTable t_resource_features = BxPPSDataSet.Me.NewResourceFeatureDataTable();
			if (features.Count > 0) {
				t_resource_features = tx.QueryDataTable<BxPPSDataSet.ResourceFeatureDataTable>(BxCoreUtility.ClauseIN(BxPPSDataSet.Me.ResourceFeature.CodeColumn, features), null);
			}

			foreach (BxPPSDataSet.OperationResourceRequirementsRow v_row in t_operation_resource_requirements) {
				// Only rows with a non-empty work center whose resource type is WorkCenter get a
				// resource name; other rows keep the value the query gave them.
				if (!BxCoreUtility.IsEmpty(v_row.PreferredWorkCenter) && v_row.ResourceType == BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter) {
					BxPPSDataSet.WorkCenterRow t_ref_work_center = t_work_centers.FindRowByCode(v_row.PreferredWorkCenter);
					v_row.PreferredResourceNameTrans = t_ref_work_center.Name;
				}

				// A feature name is looked up for any row with a non-empty feature, whatever its
				// resource type.
				if (!BxCoreUtility.IsEmpty(v_row.Feature)) {
					BxPPSDataSet.ResourceFeatureRow t_ref_feature = t_resource_features.FindRowByCode(v_row.Feature);
					v_row.FeatureNameTrans = t_ref_feature.Name;
				}

			}
			// The lookup tables are released once their names have been copied; the requirements
			// table is returned and passes to the caller.
			BxPPSDataSet.ClearDisposeNullDataTable(t_work_centers);
			BxPPSDataSet.ClearDisposeNullDataTable(t_resource_features);

			// Runs on the enriched rows just before they are returned.
			InitNullDataRowsValues(t_operation_resource_requirements);
			return t_operation_resource_requirements;
		}
		#endregion

		/// <summary>
		/// Builds the outsourced-manufacturing overview. The first branch lists purchase-order line
		/// extensions already linked to a purchase order. The second lists supplier plans whose
		/// planned or ordered quantity is above zero. Per-plan totals then overwrite the ordered
		/// and received quantities on second-branch rows, and every row gets a sequential Code and
		/// Name.
		/// </summary>
		public BxPPSDataSet.PurchaseOrderLineExtensionDataTable PurchaseOrderLineExtensionQueryOutsorcedManufacturingOverview(BxIADONETTransaction tx) {
			// These typed tables supply only table and column names for the SQL text; results go
			// into a new table at the end.
			BxPPSDataSet.PurchaseOrderLineExtensionDataTable t_peleidt = BxPPSDataSet.Me.PurchaseOrderLineExtension;
			BxPPSDataSet.BusinessPartnersDataTable t_businesspartnersdt = BxPPSDataSet.Me.BusinessPartners;
			BxPPSDataSet.ProductionOrderOperationSuppliersDataTable t_poolsdt = BxPPSDataSet.Me.ProductionOrderOperationSuppliers;
			BxPPSDataSet.ProductionOrderOperationDataTable t_poodt = BxPPSDataSet.Me.ProductionOrderOperation;
			BxPPSDataSet.ProductionOrders_LinesDataTable t_popldt = BxPPSDataSet.Me.ProductionOrders_Lines;
			BxPPSDataSet.ProductionOrdersDataTable t_podt = BxPPSDataSet.Me.ProductionOrders;
			BxPPSDataSet.PurchaseOrders_LinesDataTable t_pldt = BxPPSDataSet.Me.PurchaseOrders_Lines;
			BxPPSDataSet.PurchaseOrdersDataTable t_pdt = BxPPSDataSet.Me.PurchaseOrders;
			BxPPSDataSet.ItemsDataTable t_itemdt = BxPPSDataSet.Me.Items;
			// Both variables name the same Items table. The second is joined under the alias
			// POItems, so items can be matched twice: once for the main product and once for the
			// item matching the operation code.
			BxPPSDataSet.ItemsDataTable t_poitemdt = BxPPSDataSet.Me.Items;
			#region String syntax
			#region Outsourced Manufacturing Query

			string from;
			from = " FROM " + QDBTableName(t_peleidt);
			from += ", " + QDBTableName(t_poodt);
			from += ", " + QDBTableName(t_businesspartnersdt);
			from += ", " + QDBTableName(t_popldt);
			from += ", " + QDBTableName(t_podt);
			from += ", " + QDBTableName(t_itemdt);
			from += ", " + QDBTableName(t_poitemdt) + " POItems";
			from += ", " + QDBTableName(t_pldt);
			from += ", " + QDBTableName(t_pdt);

			// Joins are written as WHERE equalities over a comma-separated FROM, so a row appears
			// only if every table matches. Production orders in planned or closed status are
			// excluded.
			string where;
			where = " WHERE " + base.ClauseEQ(t_peleidt.ProductionOrderOperationLineIDColumn, t_poodt.CodeColumn);
			where += " AND " + base.ClauseNE(t_podt.StatusColumn, BxPPSDataSet.VVProductionOrderStatus.ToString(BxPPSDataSet.VVProductionOrderStatusEnum.plannedProductionOrder));
			where += " AND " + base.ClauseNE(t_podt.StatusColumn, BxPPSDataSet.VVProductionOrderStatus.ToString(BxPPSDataSet.VVProductionOrderStatusEnum.closedProductionOrder));
			where += " AND " + base.ClauseEQ(t_peleidt.SupplierColumn, t_businesspartnersdt.CardCodeColumn);
			where += " AND " + base.ClauseEQ(t_peleidt.ProductionOrderOperationLineIDColumn, t_popldt.BxIDColumn);
			where += " AND " + base.ClauseEQ(t_peleidt.ProductionOrderDocEntryColumn, t_podt.DocEntryColumn);
			where += " AND " + base.ClauseEQ(t_peleidt.MainProductCodeColumn, t_itemdt.ItemCodeSBOColumn);
			where += " AND " + base.QDBColumnName(t_peleidt.OperationCodeColumn) + " = POItems." + base.DBColumnName(t_itemdt.ItemCodeSBOColumn);
			where += " AND " + base.ClauseEQ(t_pldt.BxIDColumn, t_peleidt.CodeColumn);
			where += " AND " + base.ClauseEQ(t_peleidt.PurchaseOrderDocEntryColumn, t_pdt.BxIDColumn);

			// Each column is aliased to a PurchaseOrderLineExtension column name so the reader
			// loop can copy values by field name. The Trans columns carry display values from the
			// joined tables.
			string select;
			select = "SELECT " + base.QDBColumnName(t_peleidt.MainProductCodeColumn) + " as " + t_peleidt.MainProductCodeColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_itemdt.ItemNameColumn) + " as " + t_peleidt.MainProductNameTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.ProductionOrderDocEntryColumn) + " as " + t_peleidt.ProductionOrderDocEntryColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.ProductionOrderDocNumColumn) + " as " + t_peleidt.ProductionOrderDocNumColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_podt.PlannedQtyColumn) + " as " + t_peleidt.MainProductQuantityTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_podt.DueDateColumn) + " as " + t_peleidt.ProductionOrderDueDateTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_popldt.LineNumColumn) + " as " + t_peleidt.ProductionOrderDocLineColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.OperationCodeColumn) + " as " + t_peleidt.OperationCodeColumn.ColumnName;
			select += ", POItems." + base.DBColumnName(t_itemdt.ItemNameColumn) + " as " + t_peleidt.OperationNameTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.ProductionOrderOperationLineIDColumn) + " as " + t_peleidt.ProductionOrderOperationLineIDColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_popldt.DueDateColumn) + " as " + t_peleidt.OperationDueDateTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_popldt.DueTimeColumn) + " as " + t_peleidt.OperationDueTimeTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_popldt.PlannedQtyColumn) + " as " + t_peleidt.OperationQuantityTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_poodt.InHouseQuantityColumn) + " as " + t_peleidt.InHouseQuantityTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.SupplierColumn) + " as " + t_peleidt.SupplierColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_businesspartnersdt.CardNameColumn) + " as " + t_peleidt.SupplierNameTransColumn.ColumnName;
			// This branch has no supplier plan, so planned quantity is a literal 0.
			select += ", 0 as " + t_peleidt.PlannedQuantityTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.QuantityOnOrderColumn) + " as " + t_peleidt.QuantityOnOrderColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_peleidt.QuantityReceivedColumn) + " as " + t_peleidt.QuantityReceivedColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_pdt.DocNumSBOColumn) + " as " + t_peleidt.PurchaseOrderDocNumColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_pdt.DocEntrySBOColumn) + " as " + t_peleidt.PurchaseOrderDocEntryColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_pdt.DocDueDateColumn) + " as " + t_peleidt.PurchaseOrderDueDateTransColumn.ColumnName;
			select += ", " + base.QDBColumnName(t_pdt.DocDateColumn) + " as " + t_peleidt.PurchaseOrderDocDateTransColumn.ColumnName;
			// The NULL plan code marks rows from this branch, and the reader loop uses it to skip
			// the totals overlay.
			select += ", NULL as " + t_poolsdt.CodeColumn.ColumnName;

			string overviewQuery = select + from + where;
			#endregion
			#region Outsourced Manufacturing With Orders Plan Query

			// The second branch starts from supplier plans and requires a match in the joined
			// tables, production orders that are not planned or closed, and a planned or ordered
			// quantity above zero.
			from = " FROM " + QDBTableName(t_poolsdt);
			from += ", " + QDBTableName(t_poodt);
			from += ", " + QDBTableName(t_businesspartnersdt);
			from += ", " + QDBTableName(t_podt);
			from += ", " + QDBTableName(t_itemdt);
			from += ", " + QDBTableName(t_poitemdt) + " POItems";
			// The extension table is LEFT JOINed to the operation lines, so plans without any
			// purchase order still appear, with null order fields.
			from += ", " + QDBTableName(t_popldt) + " LEFT JOIN " + QDBTableName(t_peleidt) + " ON " + ClauseEQ(t_popldt.BxIDColumn, t_peleidt.ProductionOrderOperationLineIDColumn);

			where = " WHERE " + base.ClauseEQ(t_poolsdt.ProductionOrderOperationIDColumn, t_poodt.CodeColumn);
			where += " AND " + base.ClauseNE(t_podt.StatusColumn, BxPPSDataSet.VVProductionOrderStatus.ToString(BxPPSDataSet.VVProductionOrderStatusEnum.plannedProductionOrder));
			where += " AND " + base.ClauseNE(t_podt.StatusColumn, BxPPSDataSet.VVProductionOrderStatus.ToString(BxPPSDataSet.VVProductionOrderStatusEnum.closedProductionOrder));
			where += " AND " + base.ClauseEQ(t_poolsdt.SupplierCodeColumn, t_businesspartnersdt.CardCodeColumn);
			where += " AND " + base.ClauseEQ(t_poodt.ProductionOrderDocEntryColumn, t_podt.AbsoluteEntrySBOColumn);
			where += " AND " + base.ClauseEQ(t_poodt.CodeColumn, t_popldt.BxIDColumn);
			where += " AND " + base.ClauseEQ(t_podt.ItemCodeColumn, t_itemdt.ItemCodeColumn);
			where += " AND " + base.QDBColumnName(t_poolsdt.OperationCodeColumn) + " = POItems." + base.DBColumnName(t_itemdt.ItemCodeColumn);
			where += " AND (" + base.ClauseGT(t_poolsdt.PlannedQuantityColumn, 0.0m);
			where += " OR " + base.ClauseGT(t_peleidt.QuantityOnOrderColumn, 0.0m) + ")";

			// There are no aliases here because UNION takes column names from the first SELECT and
			// matches columns by position. The order and count must stay in step with the first
			// select, or values land in the wrong columns.
			select = "SELECT " + base.QDBColumnName(t_podt.ItemCodeColumn);
			select += ", " + base.QDBColumnName(t_itemdt.ItemNameColumn);
			select += ", " + base.QDBColumnName(t_podt.DocEntryColumn);
			select += ", " + base.QDBColumnName(t_podt.DocNumColumn);
			select += ", " + base.QDBColumnName(t_podt.PlannedQtyColumn);
			select += ", " + base.QDBColumnName(t_podt.DueDateColumn);
			select += ", " + base.QDBColumnName(t_popldt.LineNumColumn);
			select += ", " + base.QDBColumnName(t_poolsdt.OperationCodeColumn);
			select += ", POItems." + base.DBColumnName(t_itemdt.ItemNameColumn);
			select += ", " + base.QDBColumnName(t_poolsdt.ProductionOrderOperationIDColumn);
			select += ", " + base.QDBColumnName(t_popldt.DueDateColumn);
			select += ", " + base.QDBColumnName(t_popldt.DueTimeColumn);
			select += ", " + base.QDBColumnName(t_popldt.PlannedQtyColumn);
			select += ", " + base.QDBColumnName(t_poodt.InHouseQuantityColumn);
			select += ", " + base.QDBColumnName(t_poolsdt.SupplierCodeColumn);
			select += ", " + base.QDBColumnName(t_businesspartnersdt.CardNameColumn);
			select += ", " + base.QDBColumnName(t_poolsdt.PlannedQuantityColumn);
			select += ", " + base.QDBColumnName(t_peleidt.QuantityOnOrderColumn);
			select += ", " + base.QDBColumnName(t_peleidt.QuantityReceivedColumn);
			select += ", " + base.QDBColumnName(t_peleidt.PurchaseOrderDocNumColumn);
			select += ", " + base.QDBColumnName(t_peleidt.PurchaseOrderDocEntryColumn);
			// By position, the operation line due date fills PurchaseOrderDueDateTrans and the
			// order date fills PurchaseOrderDocDateTrans for plan rows.
			select += ", " + base.QDBColumnName(t_popldt.DueDateColumn);
			select += ", " + base.QDBColumnName(t_podt.OrderDateSBOColumn);
			select += ", " + base.QDBColumnName(t_poolsdt.CodeColumn);

			// UNION, rather than UNION ALL, drops rows that are exact duplicates within or across
			// the branches.
			overviewQuery += " UNION " + select + from + where;

			#endregion


			#region Get Ordered Quantities

			// For each supplier-plan code, sums the received quantity from the extensions and the
			// line quantity from purchase order lines. A purchase order counts only if its card
			// code is the plan's supplier and its extension points at the plan's operation.
			// Example: plan S1 with PO lines of 10 and 5, received 4 and 0, gives S1 → on order
			// 15, received 4.
			string outSourced = "SELECT " + base.QDBColumnName(t_poolsdt.CodeColumn) + " as " + t_poolsdt.CodeColumn.ColumnName;
			outSourced += ", SUM(" + base.QDBColumnName(t_peleidt.QuantityReceivedColumn) + ") as " + t_peleidt.QuantityReceivedColumn.ColumnName;
			outSourced += ", SUM(" + base.QDBColumnName(t_pldt.QuantityColumn) + ") as " + t_peleidt.QuantityOnOrderColumn.ColumnName;

			from = " FROM " + QDBTableName(t_peleidt);
			from += ", " + QDBTableName(t_pldt);
			from += ", " + QDBTableName(t_pdt);
			from += ", " + QDBTableName(t_poolsdt);

			where = " WHERE " + base.ClauseEQ(t_pldt.BxIDColumn, t_peleidt.CodeColumn);
			where += " AND " + base.ClauseEQ(t_pldt.DocEntryColumn, t_pdt.DocEntryColumn);
			where += " AND " + base.ClauseEQ(t_pdt.CardCodeColumn, t_poolsdt.SupplierCodeColumn);
			where += " AND " + base.ClauseEQ(t_peleidt.ProductionOrderOperationLineIDColumn, t_poolsdt.ProductionOrderOperationIDColumn);

			outSourced += from + where;
			// GROUP BY yields each code once, which the dictionary Adds below rely on.
			outSourced += " GROUP BY " + base.QDBColumnName(t_poolsdt.CodeColumn);
			#endregion
			#endregion
			
			// The totals reader is read to the end and closed before the overview command opens,
			// so only one reader is open on the transaction at a time.
			BxDALforADONET.BxSqlCommand cmd = new BxDALforADONET.BxSqlCommand(outSourced, tx);
			BxDALforADONET.BxSQLDataReader reader = new BxDALforADONET.BxSQLDataReader(cmd.ExecuteReader());
			BxDictionary<String, Double> receivedDict = new BxDictionary<string, double>();
			BxDictionary<String, Double> onOrderDict = new BxDictionary<string, double>();
			while (reader.DataReader.Read()) {
				// Both dictionaries use the same plan code as key, one for the received sum and
				// one for the on-order sum.
				receivedDict.Add(reader.GetValueString(t_poolsdt.CodeColumn.ColumnName), reader.GetValueDouble(t_peleidt.QuantityReceivedColumn.ColumnName));
				onOrderDict.Add(reader.GetValueString(t_poolsdt.CodeColumn.ColumnName), reader.GetValueDouble(t_peleidt.QuantityOnOrderColumn.ColumnName));
			}
			reader.DataReader.Close();

			BxDALforADONET.BxSqlCommand overviewCmd = new BxDALforADONET.BxSqlCommand(overviewQuery, tx);
			BxDALforADONET.BxSQLDataReader overviewReader = new BxDALforADONET.BxSQLDataReader(overviewCmd.ExecuteReader());

			// A new table receives the rows; the shared table above only provided the schema
			// names.
			BxPPSDataSet.PurchaseOrderLineExtensionDataTable ret_val = new BxPPSDataSet.PurchaseOrderLineExtensionDataTable();
			int i = 0;
			while (overviewReader.DataReader.Read()) {
				DataRow row = ret_val.NewRow();
				// Each field goes into the column with the same name. Union results carry the
				// first SELECT's aliases, so this works for rows from both branches.
				for (int j = 0; j < overviewReader.DataReader.FieldCount; j++) {
					row[overviewReader.DataReader.GetName(j)] = overviewReader.GetValueObject(j);
				}

				// Only plan-branch rows carry a code. For them, the grouped sums replace the
				// on-order and received values from the left join. Codes missing from the totals
				// keep the query's values.
				if (overviewReader.GetValueObject(t_poolsdt.CodeColumn.ColumnName) != null) {
					string v_code = overviewReader.GetValueString(t_poolsdt.CodeColumn.ColumnName);
					if (onOrderDict.ContainsKey(v_code))
						row[ret_val.QuantityOnOrderColumn] = onOrderDict[v_code];
					if (receivedDict.ContainsKey(v_code))
						row[ret_val.QuantityReceivedColumn] = receivedDict[v_code];
				}

				// Code and Name both get the zero-based row index as text, e.g. "0", "1", giving
				// each row a unique key within this result.
				row[ret_val.NameColumn] = row[ret_val.CodeColumn] = i++.ToString();
				ret_val.Rows.Add(row);
			}

			overviewReader.DataReader.Close();
			return ret_val;
		}

		public virtual void PurchaseOrderTextLinesCreate(BxIADONETTransaction tx, BxPPSDataSet.PurchaseOrders_TextLinesDataTable textLines) {
			BxPPSDataSet.PurchaseOrders_TextLinesDataTable t_text_lines = BxPPSDataSet.Me.PurchaseOrders_TextLines;
			string cols = "";
			string vals = "";
			foreach (DataColumn v_col in t_text_lines.Columns) {
				// Adding a separator only when the list already has content keeps a leading comma
				// out of both lists.
				if (cols.Length > 0)
					cols += ", ";
				if (vals.Length > 0)
					vals += ", ";
				cols += base.DBColumnName(v_col);
				vals += "@" + base.DBColumnName(v_col);
			}
			string sql = "INSERT INTO " + QDBTableName(t_text_lines) + " (" + cols + ") VALUES (" + vals + ")";
			BxSqlCommand insertCommand = new BxSqlCommand(sql, tx);
			foreach (BxPPSDataSet.PurchaseOrders_TextLinesRow v_row in textLines) {
				// Clearing before each row keeps the reused command from collecting a second set
				// of same-named parameters.
				insertCommand.Parameters.Clear();
				foreach (DataColumn v_col in t_text_lines.Columns) {
					// Values are read from each row by database column name, so textLines needs
					// columns named as in the database; a null value is sent as DBNull.Value.
					insertCommand.Parameters.Add("@" + base.DBColumnName(v_col), (v_row[base.DBColumnName(v_col)] == null ? System.DBNull.Value : v_row[base.DBColumnName(v_col)]));
				}
				// The affected-row count is not used; each insert joins the caller's transaction.
				int i = insertCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Uses the same column-driven INSERT scheme as the purchase order text lines, here for
		/// quotation text lines.
		/// </summary>
		public virtual void PurchaseQuotationTextLinesCreate(BxIADONETTransaction tx, BxPPSDataSet.PurchaseQuotations_TextLinesDataTable textLines) {
			BxPPSDataSet.PurchaseQuotations_TextLinesDataTable t_text_lines = BxPPSDataSet.Me.PurchaseQuotations_TextLines;
			string cols = "";
			string vals = "";
			foreach (DataColumn v_col in t_text_lines.Columns) {
				if (cols.Length > 0)
					cols += ", ";
				if (vals.Length > 0)
					vals += ", ";
				cols += base.DBColumnName(v_col);
				vals += "@" + base.DBColumnName(v_col);
			}
			string sql = "INSERT INTO " + QDBTableName(t_text_lines) + " (" + cols + ") VALUES (" + vals + ")";
			BxSqlCommand insertCommand = new BxSqlCommand(sql, tx);
			foreach (BxPPSDataSet.PurchaseQuotations_TextLinesRow v_row in textLines) {
				insertCommand.Parameters.Clear();
				foreach (DataColumn v_col in t_text_lines.Columns) {
					insertCommand.Parameters.Add("@" + base.DBColumnName(v_col), (v_row[base.DBColumnName(v_col)] == null ? System.DBNull.Value : v_row[base.DBColumnName(v_col)]));
				}
				int i = insertCommand.ExecuteNonQuery();
			}
		}
		
		/// <summary>
		/// Queries with the caller's filter and order, copies every property into an object list,
		/// and releases the table, so the caller receives only the objects.
		/// </summary>
		public virtual BxPPSDataObjectSet.ProductionOrderOperationResourceRequirementsObjectList ProdOrderOperationsRequirementsQuery(BxIDALTransaction tx, string filter, string orderBy) {
			BxPPSDataSet.ProductionOrderOperationResourceRequirementsDataTable qResult = tx.QueryDataTable<BxPPSDataSet.ProductionOrderOperationResourceRequirementsDataTable>(filter, orderBy);
			BxPPSDataObjectSet.ProductionOrderOperationResourceRequirementsObjectList ret_val = new BxPPSDataObjectSet.ProductionOrderOperationResourceRequirementsObjectList();
			ret_val.LoadFromDataTableWithAllProperties(qResult);
			BxPPSDataSet.ClearDisposeNullDataTable(qResult);
			return ret_val;
		}

		/// <summary>
		/// Lists production orders that still need itemCode. It picks component lines for the item
		/// in orders with status P or R and joins each line's referenced operation. Alias X is a
		/// second copy of the lines table, matched where its BxID equals the operation code, and
		/// supplies that line's VisOrder.
		/// </summary>
		public virtual BxPPSDataSet.MaterialWaitersReportDataTable MaterialWaitersQueryByItemCode(BxIADONETTransaction tx, string itemCode) {
			BxPPSDataSet.MaterialWaitersReportDataTable ret_val = new BxPPSDataSet.MaterialWaitersReportDataTable();

			BxPPSDataSet.ProductionOrdersDataTable po_header_dt = BxPPSDataSet.Me.ProductionOrders;
			BxPPSDataSet.ProductionOrders_LinesDataTable po_lines_dt = BxPPSDataSet.Me.ProductionOrders_Lines;
			BxPPSDataSet.ProductionOrderOperationDataTable po_operations_dt = BxPPSDataSet.Me.ProductionOrderOperation;

			string sql = "SELECT ";
			sql += QDBColumnName(po_header_dt.DocNumColumn) + ", " + QDBColumnName(po_header_dt.StatusColumn) + ", ";
			sql += "X." + base.DBColumnName(po_lines_dt.VisOrderColumn) + ", " + QDBColumnName(po_operations_dt.BeginDateColumn) + ", ";
			sql += QDBColumnName(po_operations_dt.BeginTimeColumn) + ", " + QDBColumnName(po_header_dt.BeginDateColumn) + ", ";
			sql += QDBColumnName(po_header_dt.BeginTimeColumn) + ", ";
			// The remaining quantity is computed in SQL; e.g. planned 10 and issued 4 give 6.
			sql += QDBColumnName(po_lines_dt.PlannedQtyColumn) + " - " + QDBColumnName(po_lines_dt.IssuedQtyColumn) + " Quantity";
			sql += " FROM " + QDBTableName(po_header_dt) + ", " + QDBTableName(po_lines_dt) + ", " + QDBTableName(po_operations_dt) + ", " + QDBTableName(po_lines_dt) + " X";

			sql += " WHERE " + ClauseEQ(po_lines_dt.ItemCodeColumn, itemCode);
			sql += " AND " + ClauseEQ(po_lines_dt.DocEntryColumn, po_header_dt.DocEntryColumn);
			sql += " AND " + ClauseEQ(po_lines_dt.OperationReferenceColumn, po_operations_dt.CodeColumn);
			// The parentheses keep the OR between the two statuses from binding to the surrounding
			// ANDs.
			sql += " AND (" + ClauseEQ(po_header_dt.StatusColumn, "P");
			sql += " OR " + ClauseEQ(po_header_dt.StatusColumn, "R") + ")";
			sql += " AND X." + base.DBColumnName(po_lines_dt.BxIDColumn) + " = " + QDBColumnName(po_operations_dt.CodeColumn);

			BxSqlCommand cmd = new BxSqlCommand(sql, tx);
			BxSQLDataReader reader = new BxSQLDataReader(cmd.ExecuteReader());
			int i = 0;
			// Fields are read by position, so the SELECT order is fixed: doc number, status,
			// VisOrder, operation begin date and time, order begin date and time, quantity.
			while (reader.DataReader.Read()) {
				BxPPSDataSet.MaterialWaitersReportRow row = ret_val.NewMaterialWaitersReportRow();
				row.ProductionOrderDocNumTrans = reader.GetValueInt(0);
				// Under the status filter, a value of R becomes releasedOrder and any other value,
				// such as P, becomes manualOrder.
				if (reader.GetValueString(1) == "R")
					row.ProdOrderStatusTrans = BxPPSDataSet.VVProductionOrderStatusEnum.releasedOrder;
				else
					row.ProdOrderStatusTrans = BxPPSDataSet.VVProductionOrderStatusEnum.manualOrder;
				row.ProductionOrderDocLineTrans = reader.GetValueInt(2);
				row.OperationBeginDateTrans = reader.GetValueDate(3);
				// When the begin date equals the null date, the time is set to 00:00 and the time
				// column is not read; otherwise the short value is turned into a BxTime.
				if (row.OperationBeginDateTrans == BxCoreUtility.NULL_Date) {
					row.OperationBeginTimeTrans = new BxTime(0, 0);
				} else {
					row.OperationBeginTimeTrans = new BxTime(reader.GetValueShort(4));
				}
				row.ProdOrderBeginDateTrans = reader.GetValueDate(5);
				if (row.ProdOrderBeginDateTrans == BxCoreUtility.NULL_Date) {
					row.ProdOrderBeginTimeTrans = new BxTime(0, 0);
				} else {
					row.ProdOrderBeginTimeTrans = new BxTime(reader.GetValueShort(6));
				}
				row.QuantityTrans = reader.GetValueDecimal(7);
				// Code and Name both get the zero-based row index, so each result row has its own
				// key.
				row[ret_val.CodeColumn] = i.ToString();
				row[ret_val.NameColumn] = i.ToString();
				i++;
				ret_val.Rows.Add(row);
			}
			reader.DataReader.Close();


			return ret_val;
		}

	}
}
