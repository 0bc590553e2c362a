/*
 * Runs SQL for price schemas, expressions, production order allocations, resources and reasons,
 * always within the caller's transaction `tx`. Table and column names come from the typed schema
 * in `BxPPSDataSet.Me`, and string values are quoted with `BxCoreUtility.ToSQLString`. Read
 * queries either fill a typed table through `BxDataTableAdapter` or walk a `BxSQLDataReader`.
 * Those reader loops copy values by column position, so each select list and its read loop must
 * keep the same order. The methods share no state with each other, and none depends on another
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using BxLibCore;
using BxDALInterfaces;
using BxDALforADONET;

using BxPPSDataSets;
using BxPPSLocalization;

namespace BxPPSDALModules
{
    public partial class BxPPSDALModule
    {
		/// <summary>
		/// Counts rows in OITM, then in OITB, whose price schema column equals `priceSchemaCode`,
		/// and returns true at the first positive count. OITB is therefore queried only when OITM
		/// has no match. The column names come from the Items and ItemGroup schema tables, while
		/// the two table names are written literally.
		/// </summary>
		public virtual bool MaCCPriceSchemaHasReference(
			BxDALInterfaces.BxIADONETTransaction tx, string priceSchemaCode
			)
		{
			using (BxSqlCommand cmd = new BxSqlCommand(
				"SELECT COUNT(*)" +
				" FROM OITM" +
				" WHERE " + BxLibCore.BxCoreUtility.DBColumnName(BxPPSDataSet.Me.Items.PriceSchemaColumn) +
				" = " + BxCoreUtility.ToSQLString(priceSchemaCode),
				tx))
			{
				// `COUNT(*)` yields 0 when nothing matches, so this falls through to the second
				// table rather than failing.
				if (BxCoreUtility.ToInt(cmd.ExecuteScalar()) > 0) return true;
			}

			using (BxSqlCommand cmd = new BxSqlCommand(
				"SELECT COUNT(*)" +
				" FROM OITB" +
				" WHERE " + BxLibCore.BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ItemGroup.PriceSchemaColumn) +
				" = " + BxCoreUtility.ToSQLString(priceSchemaCode),
				tx))
			{
				if (BxCoreUtility.ToInt(cmd.ExecuteScalar()) > 0) return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the schema's line rows first and then the schema row itself, both in `tx`, so no
		/// line row in the transaction is left pointing at a deleted schema row. No reference check
		/// is made here, and `MaCCPriceSchemaHasReference` is a separate call.
		/// </summary>
		public virtual void MaCCPriceSchemaDelete(
			BxDALInterfaces.BxIADONETTransaction tx, string priceSchemaCode
			)
		{
			using (BxSqlCommand cmd = new BxSqlCommand(
				"DELETE FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCPriceSchemaLine) + "]" +
				" WHERE " + BxLibCore.BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCPriceSchemaLine.PriceSchemaColumn) +
				" = " + BxCoreUtility.ToSQLString(priceSchemaCode),
				tx))
			{
				cmd.ExecuteNonQuery();
			}

			// The table name is wrapped in brackets, while the WHERE column uses `DBColumnName` as
			// returned.
			using (BxSqlCommand cmd = new BxSqlCommand(
				"DELETE FROM [" + BxCoreUtility.DBTableName(BxPPSDataSet.Me.MaCCPriceSchema) + "]" +
				" WHERE " + BxLibCore.BxCoreUtility.DBColumnName(BxPPSDataSet.Me.MaCCPriceSchema.CodeColumn) +
				" = " + BxCoreUtility.ToSQLString(priceSchemaCode),
				tx))
			{
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Validates an SQL scalar expression without evaluating it. `SET NOEXEC ON` makes SQL
		/// Server compile the following batches but not run them, so `SELECT expression` raises an
		/// exception only for compile-time problems such as bad syntax or unknown names. It returns
		/// true with `error` null on success, or false with the exception message. If `SET NOEXEC
		/// ON` itself fails, that exception propagates instead.
		/// </summary>
		public virtual bool MaCCCheckExpression(
			BxDALInterfaces.BxIADONETTransaction tx, string expression, out string error
			)
		{
			error = null;
			// Stays false unless the compile-only `SELECT` returns without throwing.
			bool result = false;

			using(BxSqlCommand cmd = new BxSqlCommand(
				"SET NOEXEC ON",
				tx))
			{
				cmd.ExecuteNonQuery();

				try 
				{
					using (BxSqlCommand checkCmd = new BxSqlCommand(
						"SELECT " + expression,
						tx))
					{
						// With NOEXEC on, no value is produced, so the scalar result is
						// deliberately ignored; only the absence of an exception matters.
						checkCmd.ExecuteScalar();
						result = true;
					}
				}
				catch( Exception exc)
				{
					// The message is handed back through `error`, and `result` keeps its false
					// value.
					error = exc.Message;
				}
				finally
				{
					// Runs in `finally` so that a failed check still switches NOEXEC off.
					// Otherwise every later command on this transaction's connection would only be
					// compiled and never executed.
					using(BxSqlCommand offCmd = new BxSqlCommand(
						"SET NOEXEC OFF",
						tx))	offCmd.ExecuteNonQuery();
				}
			}

			return result;
		}

		/// <summary>
		/// Evaluates the expression by wrapping it in `SELECT` and converting the single scalar to
		/// decimal. For example, "2 * 3.5" becomes "SELECT 2 * 3.5" and returns 7.0. The expression
		/// is inserted verbatim, so it must be a valid SQL scalar expression, which
		/// `MaCCCheckExpression` can test beforehand.
		/// </summary>
		public virtual decimal MaCCCalculateExpression(
			BxDALInterfaces.BxIADONETTransaction tx, string expression
			)
		{
			using (BxSqlCommand cmd = new BxSqlCommand(
				"SELECT " + expression, tx))
			{
				return BxCoreUtility.ToDecimal(cmd.ExecuteScalar(false));
			}
		}

		/// <summary>
		/// Evaluates each expression in list order with its own round trip, so `result[i]` belongs
		/// to `expressionList[i]`. An empty list gives an empty result. An exception from any
		/// expression stops the loop and propagates, and no partial list is returned.
		/// </summary>
		public virtual List<decimal> MaCCCalculateExpressionList(
			BxDALInterfaces.BxIADONETTransaction tx, List<string> expressionList
			)
		{
			List<decimal> result = new List<decimal>();

			foreach (string expression in expressionList)
			{
				result.Add(MaCCCalculateExpression(tx, expression));
			}

			return result;
		}

        #region Production Orders
		/// <summary>
		/// Returns the earliest `DateFrom` over all resource allocations of production order
		/// `docNum`. An aggregate without GROUP BY yields one row, so what is returned is whatever
		/// `GetValueDate` makes of that MIN, including the NULL produced when no allocation
		/// matches.
		/// </summary>
		public virtual DateTime ProdOrderGetFirstAllocationDate(BxIADONETTransaction tx, int docNum)
		{
			DateTime fromDate = BxCoreUtility.NULL_Date;

			string sqlStmt = "SELECT MIN("
				+ BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ResourceAllocation.DateFromColumn) + ")"
				+ " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceAllocation)
				+ " WHERE " + ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocNumColumn, docNum);
			BxSqlCommand cmd = new BxSqlCommand(sqlStmt, tx);
			// The reader is closed explicitly after the loop, which frees the transaction's
			// connection for the next command.
			BxSQLDataReader qrd = new BxSQLDataReader(cmd.ExecuteReader());
			while (qrd.DataReader.Read())
			{
				fromDate = qrd.GetValueDate(0);
			}
			qrd.DataReader.Close();

			return fromDate;

		}

		/// <summary>
		/// Counterpart of `ProdOrderGetFirstAllocationDate` that takes MAX of `DateTo`, so the two
		/// together give the span the order's allocations cover.
		/// </summary>
		public virtual DateTime ProdOrderGetLastAllocationDate(BxIADONETTransaction tx, int docNum)
		{
			DateTime toDate = BxCoreUtility.NULL_Date;

			string sqlStmt = "SELECT MAX("
				+ BxCoreUtility.DBColumnName(BxPPSDataSet.Me.ResourceAllocation.DateToColumn) + ")"
				+ " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceAllocation)
				+ " WHERE " + ClauseEQ(BxPPSDataSet.Me.ResourceAllocation.ProductionOrderDocNumColumn, docNum);

			BxSqlCommand cmd = new BxSqlCommand(sqlStmt, tx);
			BxSQLDataReader qrd = new BxSQLDataReader(cmd.ExecuteReader());
			while (qrd.DataReader.Read())
			{
				toDate = qrd.GetValueDate(0);
			}
			qrd.DataReader.Close();

			return toDate;
		}
		#endregion

		/// <summary>
		/// Fills a fresh WorkCenter table with rows whose code equals `resCode`. It throws with a
		/// formatted message when more than one row matches, returns the name for exactly one, and
		/// returns null when none is found.
		/// </summary>
		public string ResourceGetNameFromCode(
			BxIADONETTransaction tx, string resCode)
		{
			BxPPSDataSet.WorkCenterDataTable resourceTable = BxPPSDataSet.Me.NewWorkCenterDataTable();
			int rowCount = new BxDataTableAdapter(tx, resourceTable,
				resourceTable.CodeColumn.ColumnName + " = " + BxCoreUtility.ToSQLString(resCode),
				null).Fill();
			if (rowCount > 1)
				throw new Exception(L.MoreThanOneWorkCenterFoundForCodeFormat(resCode));
			if (rowCount == 1)
				return resourceTable[0].Name;
			return null;
		}

		/// <summary>
		/// Passes `filter` and `orderBy` straight to the transaction's generic typed-table query.
		/// </summary>
		public BxPPSDataSet.ResourceAllocationDataTable ResourceAllocationQuery(
			BxIADONETTransaction tx,
			string filter, string orderBy)
		{
			return tx.QueryDataTable<BxPPSDataSet.ResourceAllocationDataTable>(filter, orderBy);
		}

		/// <summary>
		/// Creates an empty table from the dataset factory and fills it with the adapter using the
		/// raw `filter` and `orderBy`. The table is returned even when no row matches.
		/// </summary>
		public BxPPSDataSet.ResourceCapacityDataTable ResourceCapacityQuery(
			BxIADONETTransaction tx,
			string filter, string orderBy)
		{
			BxPPSDataSet.ResourceCapacityDataTable result
				= BxPPSDataSet.Me.NewResourceCapacityDataTable();
			int rowCount = new BxDataTableAdapter(tx, result, filter, orderBy).Fill();
			return result;
		}
		/// <summary>
		/// Reads capacity segments joined to their work center through a WHERE equality, adding the
		/// work center name as column 20. `filter` and `orderBy` are raw SQL fragments. Every
		/// returned row gets resource type WorkCenter, because the join only pairs segments with
		/// work centers.
		/// </summary>
		public BxPPSDataSet.ResourceCapacitySegmentDataTable ResourceCapacitySegmentQueryWithResourceName(
			BxIADONETTransaction tx,
			string filter, string orderBy)
		{
			BxPPSDataSet.ResourceCapacitySegmentDataTable result
				= new BxPPSDataSet.ResourceCapacitySegmentDataTable();
			// Prepares the caller's filter to be combined with the join condition. For example, "X
			// = 1" becomes "X = 1 AND <segment work center code> = <work center code>", and an
			// empty filter becomes the join condition alone.
			if (!BxCoreUtility.IsEmpty(filter)) filter += " AND ";
			else filter = "";
			filter += ClauseEQ(BxPPSDataSet.Me.ResourceCapacitySegment.WorkCenterCodeColumn, BxPPSDataSet.Me.WorkCenter.CodeColumn);

			// Select-list positions 0–20 are the indexes used by the read loop below, so inserting
			// or reordering a column means shifting every later `GetValue` index.
			string sqlStmt = "SELECT "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.CodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.NameColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.DateFromColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.TimeFromColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.DateToColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.TimeToColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.WorkCenterCodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ShiftCodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ShiftColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ShiftDayColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.DurationColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.IsFreeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.IsOvertimeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.IsProductiveColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.IsUnlimitedColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.NextCodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.PrevCodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ProductiveRatioColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ResourceAllocationCodeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.ResourceCapacitySegment.ResourceTypeColumn) + ", "
				+ QDBColumnName(BxPPSDataSet.Me.WorkCenter.NameColumn)
				+ " FROM " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.ResourceCapacitySegment) + ", " + BxCoreUtility.QDBTableName(BxPPSDataSet.Me.WorkCenter);
			if (!BxCoreUtility.IsEmpty(filter)) sqlStmt += " WHERE " + filter;
			if (!BxCoreUtility.IsEmpty(orderBy)) sqlStmt += " ORDER BY " + orderBy;

			BxSqlCommand cmd = new BxSqlCommand(sqlStmt, tx);
			BxSQLDataReader qrd = new BxSQLDataReader(cmd.ExecuteReader());
			// The stacked `using` statements dispose the command and the reader once the loop
			// ends.
			using (cmd)
			using (qrd.DataReader)
			while (qrd.DataReader.Read())
			{
				BxPPSDataSet.ResourceCapacitySegmentRow r = result.NewResourceCapacitySegmentRow();
				r.Code = qrd.GetValueString(0);
				r.Name = qrd.GetValueString(1);
				r.DateFrom = qrd.GetValueDate(2);
				// The time columns are read as short values and wrapped in `BxTime`.
				r.TimeFrom = new BxTime(qrd.GetValueShort(3));
				r.DateTo = qrd.GetValueDate(4);
				r.TimeTo = new BxTime(qrd.GetValueShort(5));
				r.WorkCenterCode = qrd.GetValueString(6);
				r.ShiftCode = qrd.GetValueString(7);
				r.Shift = qrd.GetValueString(8);
				r.ShiftDay = qrd.GetValueString(9);
				r.Duration = qrd.GetValueDecimal(10);
				r.IsFree = qrd.GetValueBool(11);
				r.IsOvertime = qrd.GetValueBool(12);
				r.IsProductive = qrd.GetValueBool(13);
				r.IsUnlimited = qrd.GetValueBool(14);
				string nextCode = qrd.GetValueString(15);
				// `NextCode` and `PrevCode` are assigned only when non-empty; otherwise they are
				// left unassigned on the new row.
				if (!BxCoreUtility.IsEmpty(nextCode)) r.NextCode = nextCode;
				string prevCode = qrd.GetValueString(16);
				if (!BxCoreUtility.IsEmpty(prevCode)) r.PrevCode = prevCode;
				r.ProductiveRatio = qrd.GetValueDecimal(17);
				r.ResourceAllocationCode = qrd.GetValueString(18);
				r.ResourceType = BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter;
				r.WorkCenterNameTrans = qrd.GetValueString(20);
				result.Rows.Add(r);
			}
			qrd.DataReader.Close();

			return result;
		}

		/// <summary>
		/// Builds allocation rows for display, each carrying its resource's name. The first SELECT
		/// takes allocations linked to a requirement, matched through WHERE equalities to
		/// requirement, operation and feature. Left outer joins to the work center, employee, tool
		/// and constraint tables keep an allocation even when only one of them matches. When
		/// `onlyRealAllocations` is false, a UNION adds allocations with a NULL requirement code,
		/// padding columns 18–22 with NULL so both branches have 23 aligned columns.
		/// </summary>
		public BxPPSDataSet.ResourceAllocationDataTable ResourceAllocationQueryForView(
			BxIADONETTransaction tx,
			string filter, string orderBy,
			bool onlyRealAllocations
			)
		{
			BxPPSDataSet.ResourceAllocationDataTable result
				= new BxPPSDataSet.ResourceAllocationDataTable();
			BxPPSDataSet.ResourceAllocationDataTable allocTab = BxPPSDataSet.Me.ResourceAllocation;
			BxPPSDataSet.ProductionOrderOperationResourceRequirementsDataTable resreqTab = BxPPSDataSet.Me.ProductionOrderOperationResourceRequirements;
			BxPPSDataSet.ProductionOrderOperationDataTable operTab = BxPPSDataSet.Me.ProductionOrderOperation;
			BxPPSDataSet.ResourceFeatureDataTable featureTab = BxPPSDataSet.Me.ResourceFeature;
			BxPPSDataSet.WorkCenterDataTable wcTab = BxPPSDataSet.Me.WorkCenter;
			BxPPSDataSet.EmpResourceDataTable empTab = BxPPSDataSet.Me.EmpResource;
			BxPPSDataSet.ToolDataTable toolTab = BxPPSDataSet.Me.Tool;
			BxPPSDataSet.ConstraintDataTable constTab = BxPPSDataSet.Me.Constraint;

			// The leading parenthesis wraps the whole union and is closed before ORDER BY. The
			// CASE chooses the name column by the integer resource type. For example, a row whose
			// type equals `ToInt(Employee)` takes the employee name, and a type matching none of
			// the four cases yields NULL.
			string sqlStmt ="(SELECT "
					/* 0 */ + QDBColumnName(allocTab.CodeColumn) + ", "
					/* 1 */+ QDBColumnName(allocTab.NameColumn) + ", "
					/* 2 */ + QDBColumnName(allocTab.AllocationTypeColumn) + ", "
					/* 3 */ + QDBColumnName(allocTab.WorkCenterCodeColumn) + ", "
					/* 4 */ + QDBColumnName(allocTab.EmployeeResCodeColumn) + ", "
					/* 5 */ + QDBColumnName(allocTab.ToolCodeColumn) + ", "
					/* 6 */ + QDBColumnName(allocTab.ConstraintCodeColumn) + ", "
					/* 7 */ + QDBColumnName(allocTab.ResourceTypeColumn) + ", "
					/* 8 */ + "CASE WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter)
								+ " THEN " + QDBColumnName(wcTab.NameColumn)
								+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Employee)
								+ " THEN " + QDBColumnName(empTab.NameColumn)
								+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Tool)
								+ " THEN " + QDBColumnName(toolTab.NameColumn)
								+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Constraint)
								+ " THEN " + QDBColumnName(constTab.NameColumn)
								+ " ELSE NULL END as \"ResName\" , "
					/* 9 */ + QDBColumnName(allocTab.DateFromColumn) + ", "
					/* 10 */ + QDBColumnName(allocTab.TimeFromColumn) + ", "
					/* 11 */ + QDBColumnName(allocTab.DateToColumn) + ", "
					/* 12 */ + QDBColumnName(allocTab.TimeToColumn) + ", "
					/* 13 */ + QDBColumnName(allocTab.DurationColumn) + ", "

					/* 14 */ + QDBColumnName(allocTab.ProductionOrderDocEntryColumn) + ", "
					/* 15 */ + QDBColumnName(allocTab.ProductionOrderDocNumColumn) + ", "
					/* 16 */ + QDBColumnName(allocTab.ProductionOrderDocLineIDColumn) + ", "
					/* 17 */ + QDBColumnName(allocTab.PlannedQuantityColumn) + ", "
					/* 18 */ + QDBColumnName(resreqTab.FeatureColumn) + ", "
					/* 19 */ + QDBColumnName(featureTab.NameColumn) + ", "
					/* 20 */ + QDBColumnName(operTab.OperationCodeColumn) + ", "
					/* 21 */ + QDBColumnName(operTab.OperationNameColumn) + ", "
					/* 22 */ + QDBColumnName(operTab.MainProductCodeColumn)

						+ " FROM (((("
								+ BxCoreUtility.QDBTableName(allocTab) + " LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(wcTab) + " ON " + ClauseEQ(allocTab.WorkCenterCodeColumn, wcTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(empTab) + " ON " + ClauseEQ(allocTab.EmployeeResCodeColumn, empTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(toolTab) + " ON " + ClauseEQ(allocTab.ToolCodeColumn, toolTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(constTab) + " ON " + ClauseEQ(allocTab.ConstraintCodeColumn, constTab.CodeColumn)
								+ ")"
								+ ", " + BxCoreUtility.QDBTableName(resreqTab)
								+ ", " + BxCoreUtility.QDBTableName(operTab)
								+ ", " + BxCoreUtility.QDBTableName(featureTab)
							+ " WHERE "
							+ ClauseEQ(allocTab.RequirementCodeColumn, resreqTab.CodeColumn)
							+ " AND " + ClauseEQ(resreqTab.ProductionOrderOperationIDColumn, operTab.CodeColumn)
							+ " AND " + ClauseEQ(resreqTab.FeatureColumn, featureTab.CodeColumn);
			// The same filter is appended to the second branch as well, so it may only reference
			// columns available in both branches.
			if (!BxCoreUtility.IsEmpty(filter)) sqlStmt += " AND " + filter;

			// UNION, as opposed to UNION ALL, also drops duplicate rows across the two branches.
			if (!onlyRealAllocations)
			{
				sqlStmt
					+= " UNION "
						+ "SELECT "
						/* 0 */ + QDBColumnName(allocTab.CodeColumn) + ", "
						/* 1 */ + QDBColumnName(allocTab.NameColumn) + ", "
						/* 2 */ + QDBColumnName(allocTab.AllocationTypeColumn) + ", "
						/* 3 */ + QDBColumnName(allocTab.WorkCenterCodeColumn) + ", "
						/* 4 */ + QDBColumnName(allocTab.EmployeeResCodeColumn) + ", "
						/* 5 */ + QDBColumnName(allocTab.ToolCodeColumn) + ", "
						/* 6 */ + QDBColumnName(allocTab.ConstraintCodeColumn) + ", "
						/* 7 */ + QDBColumnName(allocTab.ResourceTypeColumn) + ", "
						/* 8 */ + "CASE WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter)
									+ " THEN " + QDBColumnName(wcTab.NameColumn)
									+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Employee)
									+ " THEN " + QDBColumnName(empTab.NameColumn)
									+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Tool)
									+ " THEN " + QDBColumnName(toolTab.NameColumn)
									+ " WHEN " + QDBColumnName(allocTab.ResourceTypeColumn) + " = " + BxPPSDataSet.VVOperationResourceType.ToInt(BxPPSDataSet.VVOperationResourceTypeEnum.Constraint)
									+ " THEN " + QDBColumnName(constTab.NameColumn)
									+ " ELSE NULL END as \"ResName\" , "
						/* 9 */ + QDBColumnName(allocTab.DateFromColumn) + ", "
						/* 10 */ + QDBColumnName(allocTab.TimeFromColumn) + ", "
						/* 11 */ + QDBColumnName(allocTab.DateToColumn) + ", "
						/* 12 */ + QDBColumnName(allocTab.TimeToColumn) + ", "
						/* 13 */ + QDBColumnName(allocTab.DurationColumn) + ", "

						/* 14 */ + QDBColumnName(allocTab.ProductionOrderDocEntryColumn) + ", "
						/* 15 */ + QDBColumnName(allocTab.ProductionOrderDocNumColumn) + ", "
						/* 16 */ + QDBColumnName(allocTab.ProductionOrderDocLineIDColumn) + ", "
						/* 17 */ + QDBColumnName(allocTab.PlannedQuantityColumn) + ", "
						/* 18 */ + "NULL, "
						/* 19 */ + "NULL, "
						/* 20 */ + "NULL, "
						/* 21 */ + "NULL, "
						/* 22 */ + "NULL"

						+ " FROM (((("
								+ BxCoreUtility.QDBTableName(allocTab)
								+ " LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(wcTab) + " ON " + ClauseEQ(allocTab.WorkCenterCodeColumn, wcTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(empTab) + " ON " + ClauseEQ(allocTab.EmployeeResCodeColumn, empTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(toolTab) + " ON " + ClauseEQ(allocTab.ToolCodeColumn, toolTab.CodeColumn)
								+ ") LEFT OUTER JOIN "
								+ BxCoreUtility.QDBTableName(constTab) + " ON " + ClauseEQ(allocTab.ConstraintCodeColumn, constTab.CodeColumn)
							+ ") WHERE "
							+ ClauseIsNull(allocTab.RequirementCodeColumn);
				if (!BxCoreUtility.IsEmpty(filter)) sqlStmt += " AND " + filter;
			}

			// ORDER BY follows the closing parenthesis, so it sorts the combined result of both
			// branches.
			sqlStmt += ")";

			if (!BxCoreUtility.IsEmpty(orderBy)) sqlStmt += " ORDER BY " + orderBy;

			BxSqlCommand cmd = new BxSqlCommand(sqlStmt, tx);
			BxSQLDataReader qrd = new BxSQLDataReader(cmd.ExecuteReader());
			using (cmd)
			using (qrd.DataReader)
			while (qrd.DataReader.Read())
			{
				BxPPSDataSet.ResourceAllocationRow r = result.NewResourceAllocationRow();
				r.Code = qrd.GetValueString(0);
				r.Name = qrd.GetValueString(1);
				r.AllocationType = BxPPSDataSet.VVAllocationType.ToEnum(qrd.GetValueInt(2));
				r.WorkCenterCode = qrd.GetValueString(3);
				r.EmployeeResCode = qrd.GetValueString(4);
				r.ToolCode = qrd.GetValueString(5);
				r.ConstraintCode = qrd.GetValueString(6);
				// Column 8 holds whichever name the CASE selected, and it is routed to the
				// property that matches the resource type.
				r.ResourceType = BxPPSDataSet.VVOperationResourceType.ToEnum(qrd.GetValueInt(7));
				switch (r.ResourceType)
				{
					case BxPPSDataSet.VVOperationResourceTypeEnum.WorkCenter:
						r.WorkCenterNameTrans = qrd.GetValueString(8);
						break;

					case BxPPSDataSet.VVOperationResourceTypeEnum.Employee:
						r.EmpResourceNameTrans = qrd.GetValueString(8);
						break;


					case BxPPSDataSet.VVOperationResourceTypeEnum.Tool:
						r.ToolNameTrans = qrd.GetValueString(8);
						break;

					case BxPPSDataSet.VVOperationResourceTypeEnum.Constraint:
						r.ConstraintNameTrans = qrd.GetValueString(8);
						break;


					default:
						// Any other resource type ends the read with an exception, and rows
						// already built are not returned.
						throw new Exception(C.ExceptionUnhandledResourceType(r.ResourceType.ToString()));
				}


				r.DateFrom = qrd.GetValueDate(9);
				r.TimeFrom = new BxTime(qrd.GetValueShort(10));
				r.DateTo = qrd.GetValueDate(11);
				r.TimeTo = new BxTime(qrd.GetValueShort(12));
				r.Duration = qrd.GetValueDecimal(13);

				// Only first-branch rows carry a feature code, because the second branch selects
				// NULL at position 18. Production order, quantity, feature and operation fields
				// are therefore filled only for requirement-linked allocations. For second-branch
				// rows, columns 14–17 are selected but not copied.
				string feature_code = qrd.GetValueString(18);
				if (!BxCoreUtility.IsEmpty(feature_code))
				{
					r.ProductionOrderDocEntry = qrd.GetValueInt(14);
					r.ProductionOrderDocNum = qrd.GetValueInt(15);
					r.ProductionOrderDocLineID = qrd.GetValueInt(16);
					r.PlannedQuantity = qrd.GetValueDecimal(17);
					r.FeatureTrans = qrd.GetValueString(18);
					r.FeatureNameTrans = qrd.GetValueString(19);
					r.OperationCodeTrans = qrd.GetValueString(20);
					r.OperationNameTrans = qrd.GetValueString(21);
					r.MainProductCodeTrans = qrd.GetValueString(22);
				}
				// Every row read here is marked as a non-header with operation state None.
				r.IsHeader = false;
				r.OperationState = BxPPSDataSet.VVOperationResourceStateEnum.None;
				result.Rows.Add(r);
			} // while (qrd.DataReader.Read())
			qrd.DataReader.Close();
			return result;
		} // public BxPPSDataSet.ResourceAllocationDataTable ResourceAllocationQueryForView(

		/// <summary>
		/// Same lookup pattern as `ResourceGetNameFromCode`, applied to reason codes. It throws
		/// when the code matches more than one row, returns the name for one match, and returns
		/// null for none.
		/// </summary>
		public string ReasonGetNameFromCode(
			BxIADONETTransaction tx, string reasonCode)
		{
			BxPPSDataSet.ReasonCodesDataTable reasonTable = BxPPSDataSet.Me.NewReasonCodesDataTable();
			int rowCount = new BxDataTableAdapter(tx, reasonTable, 
				reasonTable.CodeColumn.ColumnName + " = " + BxCoreUtility.ToSQLString(reasonCode),
				null).Fill();
			if (rowCount > 1)
				throw new Exception(L.MoreThanOneProblemReasonFoundForCodeFormat(reasonCode));
			if (rowCount == 1)
				return reasonTable[0].Name;
			return null;
		}

    }
}
