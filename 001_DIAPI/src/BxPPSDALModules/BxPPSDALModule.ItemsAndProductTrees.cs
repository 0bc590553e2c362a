/*
 * Creates, duplicates and updates items, bills of materials, user queries, formatted searches and
 * query categories through DI API business-object wrappers built on the transaction's Company. It
 * also reads company and user settings with plain SQL. To duplicate an object, the code exports it
 * to a temporary XML file, rewrites key fields in a second file, then adds a new object loaded
 * from that file. Both temporary files are deleted in a finally block. Reads use either the DI
 * transaction's recordset or an ADO.NET read-only transaction. Most DI methods cast the
 * transaction interface to BxSBODITransaction to reach Company, so they need that concrete type.
 */
using System;

using System.Diagnostics;
using System.Runtime.InteropServices;

using System.IO;

using System.Data.SqlClient;

using System.Xml;

using SAPbobsCOM;
using BoTableTypes = SAPbobsCOM.BoUTBTableType;

using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;
using BxDALforSBODIAPI;
using BxPPSDataSets;
using BxPPSDataSets.DataObjects;
using BxPPSLocalization;
using static BxPPSDataSets.BxPPSDataSet;

namespace BxPPSDALModules {
	public partial class BxPPSDALModule : BxModuleBase, IDisposable {

        #region Item

        /// <summary>
        /// Copies the item coded itemRow.ItemCodeSBO as a new item. The code, name and description
        /// come from op via the XML rewrite helper, and the item group comes from
        /// op.ItemGroupCodeTrans. Throws when the source item cannot be loaded.
        /// </summary>
        public virtual void ItemDuplicateNotExisting(BxIADONETTransaction readOnlyTx, BxISBODITransaction tx, ItemsRow itemRow, ManufacturingOperationRow op) {
			using (SBODIBOItems sbodiItem = new SBODIBOItems(((BxSBODITransaction)tx).Company)) {
				string tempFile1, tempFile2;

				if (!sbodiItem.GetByKey(itemRow.ItemCodeSBO)) {
					throw new Exception(L.CouldNotFindItemFormat(itemRow.ItemCodeSBO));
				}

				// Both names are created before the try so that the finally block can delete them
				// even if SaveXML fails. Deleting a path that was never written does not throw.
				tempFile1 = GetTempXMLFileName();
				tempFile2 = GetTempXMLFileName();

				try {
					((BxSBODITransaction)tx).ExportImportMode = true;
                    // ExportImportMode is switched on before the export and is not reset here, so
                    // it stays set on tx after this method returns.
                    sbodiItem.SaveXML(ref tempFile1);

					ModifyParametersInItemsXMLFileAndSaveToDisk(tempFile1, tempFile2, op.Name, op.DescriptionTrans);

					// Because this wrapper is loaded from the rewritten file, the new item carries
					// every field of the source except those rewritten. The group code is then
					// overridden from op before Add.
					using (SBODIBOItems sbodiItem2 = new SBODIBOItems(((BxSBODITransaction)tx).Company, tempFile2)) {
						BxCoreUtility.DebugWriteLine("Items.Duplicate(" + sbodiItem.ItemCode + " -> " + op.Name + ")");
						sbodiItem2.ItemsGroupCode = op.ItemGroupCodeTrans;
                        sbodiItem2.Add();
					}
				} finally {
					File.Delete(tempFile1);
					File.Delete(tempFile2);
				}
			}
		}

        #endregion

        #region ProductTrees

        /// <summary>
        /// Expects the root's first child to hold a "ProductTrees" element and a
        /// "ProductTrees_Lines" element. In the first row under ProductTrees, the first TreeCode
        /// element gets newTreeCode. When generateNewBxIDs is true, each line row's U_BXPBxID gets
        /// a fresh number from seq. The result goes to destFileName and the source file is left
        /// unchanged.
        /// </summary>
        protected virtual void ModifyParametersInProductTreesXMLFileAndSaveToDisk(string sourceFileName, string destFileName, string newTreeCode, bool generateNewBxIDs, BxISequenceService seq) {
			XmlDocument doc = new XmlDocument();
			doc.Load(sourceFileName);

			XmlNode root = doc.DocumentElement;

			XmlNode SDKObject = root.ChildNodes[0];

			foreach (XmlNode node in SDKObject.ChildNodes) {
				if (node.Name == "ProductTrees") {
					XmlNode categoryNode = node.ChildNodes[0];

					foreach (XmlNode subNode in categoryNode.ChildNodes) {
						if (subNode.Name == "TreeCode") {
							subNode.InnerText = newTreeCode;
							break;
						}
					}
				} else if ((node.Name == "ProductTrees_Lines") & generateNewBxIDs) {
					foreach (XmlNode subNode in node.ChildNodes) {
                        foreach (XmlNode subNode2 in subNode.ChildNodes)
                        {
                            if (subNode2.Name == "U_BXPBxID")
                            {
                                // seq is called once per line that has this element. A tree with
                                // three lines consumes three numbers, and lines without the
                                // element keep their content.
                                subNode2.InnerText = seq.GetNextNumber();
                                break;
                            }
                        }
                        // handle it as node and not as category node
					}
				}
			}

			doc.Save(destFileName);
		}

		#endregion

		/// <summary>
		/// A new GUID per call gives each temporary file a distinct name in GetTempDirectory().
		/// </summary>
		public string GetTempXMLFileName() {
			return Path.Combine(GetTempDirectory(), Guid.NewGuid().ToString() + ".xml");
		}

		/// <summary>
		/// Duplicates the bill of materials oldTreeCode under newTreeCode using the same export,
		/// rewrite and add steps as the item copy. It passes true so that the copied lines get new
		/// U_BXPBxID values from seq. Throws if oldTreeCode cannot be loaded.
		/// </summary>
		public virtual void ProductTreesDuplicateNotExisting(BxISBODITransaction tx, string oldTreeCode, string newTreeCode, BxISequenceService seq) {
			using (SBODIBOProductTrees sbodiBom = new SBODIBOProductTrees(((BxSBODITransaction)tx).Company)) {
				string tempFile1, tempFile2;

				if (!sbodiBom.GetByKey(oldTreeCode)) {
					throw new Exception(L.CouldNotFindBillOfMaterialsFormat(oldTreeCode));
				}

				tempFile1 = GetTempXMLFileName();
				tempFile2 = GetTempXMLFileName();

				try {
					((BxSBODITransaction)tx).ExportImportMode = true;
                    sbodiBom.SaveXML(ref tempFile1);

					ModifyParametersInProductTreesXMLFileAndSaveToDisk(tempFile1, tempFile2, newTreeCode, true, seq);

					using (SBODIBOProductTrees sbodiBom2 = new SBODIBOProductTrees(((BxSBODITransaction)tx).Company, tempFile2)) {
						BxCoreUtility.DebugWriteLine("ProductTrees.Duplicate(" + sbodiBom.TreeCode + " -> " + newTreeCode + ")");
                        sbodiBom2.Add();
                    }
				} finally {
                   
					// Logging the two paths and deleting the files share a catch-all, so a cleanup
					// failure never replaces an exception raised in the try block.
					try
					{
						tx.DBConnectionParams.Logger.Log(EventLogEntryType.Information, nameof(ProductTreesDuplicateNotExisting), null, null, null, null, null, null, null, null, $"SourceFile: {tempFile1}, DestinationFile: {tempFile2}", null);
						File.Delete(tempFile1);
						File.Delete(tempFile2);
					}
					catch
					{
					}

				}
			}
		}

		/// <summary>
		/// Returns the item's EvalSystem value, or null when no Items row matches itemCode.
		/// </summary>
		public virtual string ItemGetValuationMethod(BxISBODITransaction tx, string itemCode) {
			string sql;
			string valuationMethod = null;

            sql = "SELECT EvalSystem FROM " + QDBTableName(Me.Items) + " WHERE " + ClauseEQ(Me.Items.ItemCodeSBOColumn, itemCode);

			using (TxISQLRecordset rs = tx.GetRecordset(sql)) {
				if (!rs.EoF) {
					valuationMethod = rs.GetFieldString("EvalSystem");
				}
			}

			return valuationMethod;
		}

		/// <summary>
		/// Writes name, inventory UoM and item group straight into the Items table by SQL for the
		/// item whose code equals op.OperationCode. The DI Items object is not used. Values are
		/// passed through ToSQLString.
		/// </summary>
		public virtual void ItemUpdateForManufacturingOperation(BxISBODITransaction tx, ManufacturingOperationRow op) {
            string sql;
            BxDALSQLRecordset rs;

            sql = "UPDATE " + QDBTableName(Me.Items) + " SET " + QDBColumnName(Me.Items.ItemNameSBOColumn) + " = " + BxCoreUtility.ToSQLString(op.DescriptionTrans) + ", " + QDBColumnName(Me.Items.InventoryUOMSBOColumn) + " = " + BxCoreUtility.ToSQLString(op.OperationTimeUoM) + ", " + QDBColumnName(Me.Items.ItemsGroupCodeSBOColumn) + " = " + BxCoreUtility.ToSQLString(op.ItemGroupCodeTrans) + " WHERE " + ClauseEQ(Me.Items.ItemCodeSBOColumn, op.OperationCode);

            rs = new BxDALSQLRecordset(tx, null);

            rs.DoQuery(sql);
            rs.Close();
        }


		/// <summary>
		/// Upserts the item named op.Name as a non-inventory, non-sales, non-asset operation item
		/// at standard cost. It checks existence through readOnlyTx. For a new item it sets
		/// ItemCode; for an existing one it loads the item by DI and throws if DI cannot find it.
		/// dvt collects each value for the debug line written before Add or Update.
		/// </summary>
		public virtual void ItemCreateOrUpdateForManufacturingOperation(BxISBODITransaction tx,  BxIADONETTransaction readOnlyTx, ManufacturingOperationRow op) {
			ItemsRow oldItem = null;
			BxDebugValueTrace dvt = new BxDebugValueTrace();

			using (SBODIBOItems sbodiItem = new SBODIBOItems(((BxSBODITransaction)tx).Company)) {
				oldItem = ItemsGetByKey(readOnlyTx, op.Name, false);

				if (oldItem == null) {
					sbodiItem.ItemCode = op.Name;
					dvt.Add("ItemCode", op.Name);
				} else {
					if (!sbodiItem.GetByKey(op.Name)) {
						throw new Exception(L.CouldNotFindItemFormat(op.Name));
					}
				}
				
				sbodiItem.ItemName = op.DescriptionTrans;
				dvt.Add("ItemName", op.DescriptionTrans);

				sbodiItem.InventoryUOM = op.OperationTimeUoM;
                // Clears the ProductionUoM user field on every create and update.
                sbodiItem.SetUserFieldValue(Me.Items.ProductionUoMColumn.ColumnName, "");

                // The assignment expression sets the property and also hands the assigned value
                // (false) to the trace.
                dvt.Add("InventoryItem", sbodiItem.InventoryItem = false);
				dvt.Add("SalesItem",  sbodiItem.SalesItem = false);
				dvt.Add("AssetItem",  sbodiItem.AssetItem = false);

				sbodiItem.CostAccountingMethod = SBODIVVBoInventorySystem.bis_Standard;
				dvt.Add("CostAccountingMethod", SBODIVVBoInventorySystem.bis_Standard);

				// PurchaseItem is set on the DI object only for new items: true when op is
				// outsourcable, false otherwise. Existing items are left alone here and handled
				// after Update.
				if (op.IsOutsourcableTrans && oldItem == null) {
					dvt.Add("PurchaseItem", sbodiItem.PurchaseItem = true);
                } else if (oldItem == null) {
					dvt.Add("PurchaseItem", sbodiItem.PurchaseItem = false);
				}

				sbodiItem.ItemsGroupCode = op.ItemGroupCodeTrans;
				dvt.Add("ItemsGroupCode", op.ItemGroupCodeTrans);

                // Marks the item with the integer value of the Operation item role in the ItemRole
                // user field.
                sbodiItem.SetUserFieldValue(Me.Items.ItemRoleColumn.ColumnName, VVItemRole.ToInt(VVItemRoleEnum.Operation));
                dvt.Add(Me.Items.ItemRoleColumn.ColumnName, VVItemRole.ToInt(VVItemRoleEnum.Operation));

                sbodiItem.Series = op.ItemSeriesTrans;
				dvt.Add("ItemSeries", op.ItemSeriesTrans);

				if (oldItem == null) {
					BxCoreUtility.DebugWriteLine("Items.Add(" + dvt + ")");
					sbodiItem.Add();
				} else {
					BxCoreUtility.DebugWriteLine("Items.Update(" + dvt + ")");
					sbodiItem.Update();
				}
				// For existing items, the purchase flag is written by SQL through
				// ItemSetPurchased. This happens after Update, on the same transaction.
				if (oldItem != null)
					ItemSetPurchased(tx, oldItem.ItemCodeSBO, op.IsOutsourcableTrans);
			}
		}

		/// <summary>
		/// Runs two checks first. setWhsInfo is true when a warehouse is given and no
		/// ItemWarehouseInfo row links it to the item. setValuationMethod is true when a valuation
		/// method is given and it differs from the stored EvalSystem. The raw oItems COM object is
		/// loaded and updated only if at least one check is true.
		/// </summary>
		public virtual void OperationItemSetParametersIfNeeded(BxISBODITransaction tx, string itemCode, string warehouseCode, string valuationMethod) {
			bool setWhsInfo = false;
			bool setValuationMethod;
			SAPbobsCOM.Items oc = null;

			if (!BxCoreUtility.IsEmpty(warehouseCode)) {
				string sql;

                sql = "SELECT 1 FROM " + BxCoreUtility.QDBTableName(Me.ItemWarehouseInfo) + " WHERE " + BxCoreUtility.ClauseEQ(Me.ItemWarehouseInfo.ItemCodeSBOColumn, itemCode) + " AND " + BxCoreUtility.ClauseEQ(Me.ItemWarehouseInfo.WarehouseCodeSBOColumn, warehouseCode);
				
				using (TxISQLRecordset rs = tx.GetRecordset(sql)) {
					// No matching row means EoF, so the warehouse line still has to be added.
					setWhsInfo = rs.EoF;
				}
			}

			setValuationMethod = false;
			if (!BxCoreUtility.IsEmpty(valuationMethod)) {
				string sql;

                sql = "SELECT \"EvalSystem\" FROM " + BxCoreUtility.QDBTableName(Me.Items) + " WHERE " + BxCoreUtility.ClauseEQ(Me.Items.ItemCodeSBOColumn, itemCode);
				using (TxISQLRecordset rs = tx.GetRecordset(sql)) {
					if (!rs.EoF) {
						// If the item row is missing, setValuationMethod stays false and the
						// valuation method is left untouched.
						setValuationMethod = valuationMethod != rs.GetFieldString("EvalSystem");
					}
				}
			}

			if (setWhsInfo || setValuationMethod) {
				try {
					oc = (SAPbobsCOM.Items)((BxSBODITransaction)tx).Company.GetBusinessObject(BoObjectTypes.oItems);
					oc.GetByKey(itemCode);

						if (oc != null) {
							if (setWhsInfo) {
							// If the collection is empty or the current line has no warehouse
							// code, that line is filled. Otherwise the cursor moves to the last
							// line, Add appends a new line, and the new line receives
							// warehouseCode.
							if (BxCoreUtility.IsEmpty(oc.WhsInfo.WarehouseCode) || !(oc.WhsInfo.Count > 0)) {
								oc.WhsInfo.WarehouseCode = warehouseCode;
							} else {
								oc.WhsInfo.SetCurrentLine(oc.WhsInfo.Count - 1);
									oc.WhsInfo.Add();
									oc.WhsInfo.WarehouseCode = warehouseCode;
								}
							}

							if (setValuationMethod) {
							// AVG maps to moving average and FIFO to FIFO. A value not listed in
							// the switch leaves CostAccountingMethod as loaded.
							switch (VVInventorySystem.ToEnum(valuationMethod)) {
									case VVInventorySystemEnum.AVG:
									oc.CostAccountingMethod = SBODIVVBoInventorySystem.bis_MovingAverage;
									break;
									case VVInventorySystemEnum.FIFO:
									oc.CostAccountingMethod = SBODIVVBoInventorySystem.bis_FIFO;
									break;
									case VVInventorySystemEnum.LIFO:
									oc.CostAccountingMethod = SBODIVVBoInventorySystem.bis_FIFO;
									break;
								}
							}

							// Update returns a nonzero code on failure. The exception text joins
							// the company's last error code and its description.
							if (oc.Update() != 0) {
								throw new Exception(((BxSBODITransaction)tx).Company.GetLastErrorCode() + " " + ((BxSBODITransaction)tx).Company.GetLastErrorDescription());
							}
						}
				} finally {
					// The COM wrapper is released explicitly so the DI object is freed at this
					// point rather than whenever the garbage collector runs.
					if (oc != null)
						if (Marshal.IsComObject(oc))
						Marshal.ReleaseComObject(oc);
				}
			}
		}

		/// <summary>
		/// Sets the purchase flag by SQL for the row whose ItemCodeColumn equals itemCode. Unlike
		/// ItemUpdateForManufacturingOperation, the statement is passed to the recordset
		/// constructor instead of through DoQuery.
		/// </summary>
		public virtual void ItemSetPurchased(BxISBODITransaction tx, string itemCode, bool purchased) {
			string sql;

            sql = "UPDATE " + BxCoreUtility.QDBTableName(Me.Items) + " SET " + BxCoreUtility.DBColumnName(Me.Items.PurchaseItemSBOColumn) + " = " + BxCoreUtility.ToSQLString(purchased) + " WHERE " + BxCoreUtility.DBColumnName(Me.Items.ItemCodeColumn) + " = " + BxCoreUtility.ToSQLString(itemCode);

            BxDALSQLRecordset rs = new BxDALSQLRecordset(tx, sql);
            rs.Close();
		}

        #region Product Tree

        /// <summary>
        /// Creates the bill of materials for bomHeader.TreeCodeSBO if none exists, otherwise loads
        /// it and appends bomRows to its lines. A new tree supports only the production tree type
        /// and throws for any other type. Each line's item code must be at most 20 characters. The
        /// whole payload is traced before Add or Update.
        /// </summary>
        public virtual void ProductTreesCreateOrAppend(BxISBODITransaction tx, BxIADONETTransaction readOnlyTx, ProductTreesRow bomHeader, ProductTrees_LinesDataTable bomRows) {
			BxDebugValueTrace dvt = new BxDebugValueTrace();

			using (SBODIBOProductTrees sbodiBom = new SBODIBOProductTrees(((BxSBODITransaction)tx).Company)) {
				BxPPSDataObjectSet.ProductTreesObjectRow oldObjectBomHeader = ProductTreesGetByKey(readOnlyTx, bomHeader.TreeCodeSBO);

				dvt.Add("TreeCode", bomHeader.TreeCodeSBO);

				if (oldObjectBomHeader == null) {
					ItemsRow itemsRow;

					itemsRow = ItemsGetByKey(readOnlyTx, bomHeader.TreeCodeSBO, true);

					sbodiBom.TreeCode = bomHeader.TreeCodeSBO;
					if (bomHeader.TreeTypeSBO == VVTreeTypesEnum.ProductionTree) {
						sbodiBom.TreeType = SBODIVVBoItemTreeTypes.iProductionTree;
						dvt.Add("TreeType", bomHeader.TreeTypeSBO);
					} else {
                        throw new Exception(L.UnsupportedTreeTypeOnlyProductionTreeBoMsSupportedFormat(bomHeader.TreeTypeSBO));
					}

					sbodiBom.Quantity = (double)bomHeader.QuantitySBO;
					dvt.Add("Quantity", bomHeader.QuantitySBO);
				} else {
					if (!sbodiBom.GetByKey(bomHeader.TreeCodeSBO)) {
						throw new Exception(L.GetByKeyFatalFailureCannotFindBoMForFormat(bomHeader.TreeCodeSBO));
					}
				}

				if (bomRows != null) {
					BxDebugValueTrace linesDvt = new BxDebugValueTrace();

					for (int i = 0; i < bomRows.Count; i++) {
						BxDebugValueTrace lDvt = new BxDebugValueTrace();
						ProductTrees_LinesRow line = bomRows[i];

						// A new tree fills the line the object starts with for row 0 and calls Add
						// only from row 1 on. An existing tree calls Add before every row so that
						// its current lines are kept. Example: three rows call Add twice for a new
						// tree and three times for an existing one.
						if (oldObjectBomHeader == null) {
							if (i > 0)
                                sbodiBom.ProductTree_Lines_Add();
						} else {
                            sbodiBom.ProductTree_Lines_Add();
						}

						lDvt.Add(bomRows.ItemCodeSBOColumn, line.ItemCodeSBO);
						// Codes longer than 20 characters are rejected before they reach the DI
						// line.
						if (line.ItemCodeSBO.Length > 20) {
							throw new Exception(L.TooLongName20ForBoMItemCodeFormat(line.ItemCodeSBO));
						}

						ItemsRow childItem = ItemsGetByKey(readOnlyTx, line.ItemCodeSBO, true);

                        sbodiBom.ProductTree_Lines_ItemCode = line.ItemCodeSBO;

						// Writes the parent code back into the caller's data row, so bomRows is
						// changed as a side effect.
						line.ParentItemSBO = bomHeader.TreeCodeSBO;

						lDvt.Add(bomRows.QuantitySBOColumn, line.QuantitySBO);
                        sbodiBom.ProductTree_Lines_Quantity = (double)line.QuantitySBO;

						// Issue methods other than Backflush and Manual leave the line's issue
						// method at its DI value, though the trace still records the value.
						if (line.IssueMethodSBO == VVIssueMethodEnum.Backflush) sbodiBom.ProductTree_Lines_IssueMethod = SBODIVVBoIssueMethod.im_Backflush;
						else if (line.IssueMethodSBO == VVIssueMethodEnum.Manual) sbodiBom.ProductTree_Lines_IssueMethod = SBODIVVBoIssueMethod.im_Manual;
						lDvt.Add(bomRows.IssueMethodSBOColumn, line.IssueMethodSBO);

						// The line warehouse is set only when the data row has one. Otherwise the
						// DI value is kept.
						if (!line.IsWarehouseNull()) {
							lDvt.Add(bomRows.WarehouseSBOColumn, line.WarehouseSBO);
							sbodiBom.ProductTree_Lines_Warehouse = line.WarehouseSBO;
						}

                        // Copies the line's remaining field values from the data row onto the
                        // current DI line and adds them to lDvt.
                        sbodiBom.ProductTree_Lines_SetFieldValuesFromDataTableRow(bomRows, line, lDvt,true);

						linesDvt.Add("Line " + i, lDvt);
					}

					dvt.Add("Lines", linesDvt);
				}
				
				if (oldObjectBomHeader == null) {
					BxCoreUtility.DebugWriteLine("ProductTrees.Add(" + dvt + ")");
                    sbodiBom.Add();
				} else {
					BxCoreUtility.DebugWriteLine("ProductTrees.Update(" + dvt + ")");
                    sbodiBom.Update();
				}
			}
		}

		#endregion

		#region User Queries

		/// <summary>
		/// Adds a user query with the given description and category. The SQL text is first run
		/// through PrepareSql.
		/// </summary>
		public virtual void UserQueriesAdd(BxISBODITransaction tx, string name, string sql, int queryCategory) {
			using (SBODIBOUserQueries sbodiUserQuery = new SBODIBOUserQueries(((BxSBODITransaction)tx).Company)) {
                sbodiUserQuery.QueryDescription = name;

                sbodiUserQuery.QueryCategory = queryCategory;

                sbodiUserQuery.Query = BxCoreUtility.PrepareSql(sql);

                sbodiUserQuery.Add();
            }
		}

		/// <summary>
		/// Loads the user query by key and category and replaces only its SQL text; the name is not
		/// used on this path. If the query is missing, the transaction is marked rollback-only
		/// before the exception is thrown.
		/// </summary>
		public virtual void UserQueriesUpdate(BxISBODITransaction tx, string name, string sql, int uqKey, int queryCategory) {
			using (SBODIBOUserQueries sbodiUserQuery = new SBODIBOUserQueries(((BxSBODITransaction)tx).Company)) {
                if (sbodiUserQuery.GetByKey(uqKey, queryCategory)) {

                    sbodiUserQuery.Query = BxCoreUtility.PrepareSql(sql);

                    sbodiUserQuery.Update();
                } else {
                    tx.SetTransactionRollBackOnly();
                    throw new Exception(L.CannotFindUserQueriesForKeyFormat(uqKey));
                }
            }
		}

        /// <summary>
        /// Looks up the IndexID of the formatted search bound to formId and itemId in CSHS. Returns
        /// -1 when there is no row or the scalar is not an int.
        /// </summary>
        protected int FormattedSearchesExists(BxIADONETTransaction adoTx, string formId, string itemId) {

            string sql = "select IndexID from CSHS where FormID = " + BxCoreUtility.ToSQLString(formId) + " and ItemID = " + BxCoreUtility.ToSQLString(itemId);

            BxSqlCommand sqlCmd = new BxSqlCommand(sql, adoTx);

            object r = sqlCmd.ExecuteScalar();

            sqlCmd.Dispose();

            if (r != null && r is int) return (int)r; else return -1;
        }

        /// <summary>
        /// Upserts the formatted search for formId and itemId. An existing entry is loaded by its
        /// IndexID and updated, and a new one is added. The action is always a query. FieldID is
        /// assigned only when fieldID is not null, so a loaded entry keeps its own value.
        /// </summary>
        public virtual void FormattedSearchesAdd(BxISBODITransaction tx,BxIADONETTransaction readOnlyTx, string formId, string itemId, int queryId, bool refresh, string fieldID, bool forceRefresh, bool byField, string columnID) {
            
            using (SBODIBOFormattedSearches sbodiFS = new SBODIBOFormattedSearches(((BxSBODITransaction)tx).Company)) {

                int fsIndexId = FormattedSearchesExists(readOnlyTx, formId, itemId);

                if (fsIndexId!=-1) {
                    if (!sbodiFS.GetByKey(fsIndexId)) {
                        tx.SetTransactionRollBackOnly();
                        throw new Exception(L.CannotFindFormattedSearchesForIndexIdFormat(fsIndexId));
                    }
                }

                sbodiFS.Action = SBODIVVBoFormattedSearchActionEnum.bofsaQuery;

                sbodiFS.ByField = byField;
                sbodiFS.ColumnID = columnID;
                if (fieldID != null) sbodiFS.FieldID = fieldID;
                sbodiFS.ForceRefresh = forceRefresh;
                sbodiFS.FormID = formId;
                sbodiFS.ItemID = itemId;
                sbodiFS.QueryID = queryId;
                sbodiFS.Refresh = refresh;

                if (fsIndexId == -1) {
                    sbodiFS.Add();
                } else {
                    sbodiFS.Update();
                }
            }
        }

        /// <summary>
        /// Adds a query category with the given name.
        /// </summary>
        public virtual void QueryCategoriesAdd(BxISBODITransaction tx, string name) {
			using (SBODIBOQueryCategories sbodiQC = new SBODIBOQueryCategories(((BxSBODITransaction)tx).Company)) {

                sbodiQC.Name = name;

                sbodiQC.Add();
            }
		}

		#endregion

		/// <summary>
		/// Returns the single manufacturing operation whose Name equals itemCode. With no match it
		/// returns null, or throws when throwExceptionIfNotFound is set. More than one match always
		/// throws. Description, inventory UoM and outsourcable flag are then copied from the item
		/// of the same code into the row's Trans fields.
		/// </summary>
		public virtual ManufacturingOperationRow ManufacturingOperationGetByItemCode(BxIDALTransaction tx, string itemCode, bool throwExceptionIfNotFound) {
			string where;
            where = ClauseEQ(Me.ManufacturingOperation.NameColumn, itemCode);
            ManufacturingOperationDataTable moDataTable = tx.QueryDataTable<ManufacturingOperationDataTable>(where, null);

			if (moDataTable == null || moDataTable.Count == 0) {
				if (throwExceptionIfNotFound)
					throw new Exception(L.NoManufacturingOperationFoundForCodeFormat(itemCode));
				return null;
			}
			if (moDataTable.Count > 1)
				throw new Exception(L.MoreThanOneManufacturingOperationFoundForCodeFormat(itemCode));

			ManufacturingOperationRow foRow = moDataTable[0];
			ItemsRow iRow = ItemsGetByKey(tx, itemCode, true);

            foRow.DescriptionTrans = iRow.ItemNameSBO;
            foRow.InventoryUoMTrans = iRow.InventoryUOMSBO;
            foRow.IsOutsourcableTrans = iRow.PurchaseItemSBO;

            where = BxCoreUtility.ClauseEQ(Me.OperationResourceRequirements.OperationCodeColumn, itemCode) + " AND " + BxCoreUtility.ClauseEQ(Me.OperationResourceRequirements.ResourceTypeColumn, VVOperationResourceType.ToInt(VVOperationResourceTypeEnum.WorkCenter));
            // Only the first work-center resource requirement for the operation fills the
            // work-center Trans fields. If there are none, those fields stay as queried.
            OperationResourceRequirementsDataTable dtORR = OperationResourceRequirementsQuery(tx, where, null);
			if (dtORR != null && dtORR.Count > 0) {
				OperationResourceRequirementsRow orRow = dtORR[0];
                foRow.WorkCenterFeatureTrans = orRow.Feature;
				foRow.WorkCenterFeatureNameTrans = orRow.FeatureNameTrans;
                foRow.IsMandatoryWorkCenterTrans = orRow.IsMandatoryResource;
                foRow.PreferredWorkCenterTrans = orRow.PreferredWorkCenter;
                foRow.PreferredWorkCenterNameTrans = orRow.PreferredResourceNameTrans;
            }
			// DataRow.Delete only changes the in-memory table that ItemsGetByKey returned; no
			// database write happens here.
			iRow.Delete();
			iRow = null;
            ClearDisposeNullDataTable(dtORR);
            return foRow;
		}

        /// <summary>
        /// Reads the forecast consumption flag, consumption method and the days backward and
        /// forward from the single company row in OADM. Returns a detached settings row, or null
        /// when OADM has no row.
        /// </summary>
        public virtual CompanyInventoryPlanningSettingsRow CompanyGetInventoryPlanningSettings(BxIADONETTransaction tx) {

            string sql = "SELECT ConsumeFCT, ConsumeMtd, DaysBack, DaysFwrd from OADM";

            BxSqlCommand sqlCmd = new BxSqlCommand(sql, tx);

            BxSQLDataReader dr = new BxSQLDataReader(sqlCmd.ExecuteReader());

            var dt = Me.NewCompanyInventoryPlanningSettingsDataTable();
            var settingsRow = dt.NewCompanyInventoryPlanningSettingsRow();

            // The using statements dispose the command and reader on both exits. The loop returns
            // on its first pass, so it acts as a check for a single row.
            using (sqlCmd)
            using (dr.DataReader)
            while (dr.DataReader.Read()) {
                
                settingsRow.ConsumeForecastTrans = dr.GetValueBool("ConsumeFCT");
                settingsRow.ConsumeMethodTrans = VVConsumeMethod.ToEnum(dr.GetValueString("ConsumeMtd"));

                settingsRow.DaysBackwardTrans = dr.GetValueInt("DaysBack");
                settingsRow.DaysForwardTrans = dr.GetValueInt("DaysFwrd");

                dr.DataReader.Close();

                return settingsRow;
            }

            dr.DataReader.Close();

            return null;
        }

        /// <summary>
        /// Returns the company's perpetual-inventory flag from OADM, or false when there is no row.
        /// </summary>
        public virtual bool CompanyGetUsePerpetualInventory(BxIDALTransaction tx) {
			bool result = false;
			string sql = "SELECT ContInvnt from OADM";

			using (TxISQLRecordset rs = tx.GetRecordset(sql)) {
				if (!rs.EoF) {
					result = rs.GetFieldBool("ContInvnt");
				}
			}

			return result;
		}

        /// <summary>
        /// Returns the company default warehouse from OADM, or null when there is no row.
        /// </summary>
        public virtual string CompanyGetDefaultWarehouse(BxIADONETTransaction tx) {

            string sql = "SELECT DfltWhs from OADM";

            BxSqlCommand sqlCmd = new BxSqlCommand(sql, tx);

            BxSQLDataReader dr = new BxSQLDataReader(sqlCmd.ExecuteReader());

            using (sqlCmd)
            using (dr.DataReader)
            while (dr.DataReader.Read()) {

                var t = dr.GetValueString("DfltWhs");

                dr.DataReader.Close();

                return t;
            }

            dr.DataReader.Close();
            return null;
        }

        /// <summary>
        /// Resolves the warehouse in two lookups: the user's defaults group from OUSR, then that
        /// group's warehouse from OUDG. Returns null when the user has no group, or when either row
        /// is missing.
        /// </summary>
        public virtual string UserGetDefaultWarehouse(BxIADONETTransaction tx, int userSign) {
            string defaultsGroup = null;
            string sql = "SELECT DfltsGroup FROM OUSR WHERE USERID  = " + BxCoreUtility.ToSQLString(userSign) + "";

            using (TxADONETRecordset rs = new TxADONETRecordset(tx, sql)) {
                if (!rs.EoF)
                    defaultsGroup = rs.GetFieldString("DfltsGroup");
            }

            if (BxCoreUtility.IsEmpty(defaultsGroup)) {
                return null;
            }

            string warehouse = null;
            sql = "SELECT Warehouse FROM OUDG WHERE Code  = " + BxCoreUtility.ToSQLString(defaultsGroup) + "";

            using (TxADONETRecordset rs = new TxADONETRecordset(tx, sql)) {
                if (!rs.EoF)
                    warehouse = rs.GetFieldString("Warehouse");
            }

            return warehouse;
        }

        /// <summary>
        /// Returns the company holiday code from OADM, or null when there is no row.
        /// </summary>
        public virtual string CompanyGetHolidayCode(BxIADONETTransaction tx)
        {

            string sql = "SELECT HldCode from OADM";

            BxSqlCommand sqlCmd = new BxSqlCommand(sql, tx);

            BxSQLDataReader dr = new BxSQLDataReader(sqlCmd.ExecuteReader());

            using (sqlCmd)
            using (dr.DataReader)
            while (dr.DataReader.Read())
            {

                var t = dr.GetValueString("HldCode");

                dr.DataReader.Close();

                return t;
            }

            dr.DataReader.Close();
            return null;
        }
    }
}
