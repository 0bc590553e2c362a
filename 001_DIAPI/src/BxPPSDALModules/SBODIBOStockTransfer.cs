/*
 * Wraps a DI API StockTransfer document together with its lines and each line's batch and serial
 * number rows. The DI API exposes one current row per collection, so the line accessors act on
 * whichever line SetCurrentLine or Lines.Add last selected. The batch and serial accessors act on
 * the current row of that line. Header setters record plain field names, while line setters record
 * a path label built from the current LineNum and two counters. StockTransfer_Lines_Add resets
 * those counters, and the batch and serial Add methods increment them.
 */
using System;
using BxLibCore;
using SAPbobsCOM;
using BxDALInterfaces;

namespace BxPPSDALModules
{
	public class SBODIBOStockTransfer : SBODIBOBase <StockTransfer>
	{
		/// <summary>
		/// Counts BatchNumbers.Add calls since the last StockTransfer_Lines_Add. It is used only as
		/// the index in the recorded label and never moves the DI API cursor.
		/// </summary>
		protected int myDocLineBatchIdxTmp;
		/// <summary>
		/// The same kind of counter, kept for the current line's SerialNumbers rows.
		/// </summary>
		protected int myDocLineSerialIdxTmp;

		public SBODIBOStockTransfer (Company company)
			: base (company, BoObjectTypes.oStockTransfer)
		{
		}

		protected StockTransfer StockTransfer
		{
			get { return myDIBO; }
		}

		public bool GetByKey (int absEntry)
		{
			bool result = StockTransfer.GetByKey (absEntry);
			Log ("StockTransfer" + (result ? "" : " not") + " found for GetByKey(" + absEntry + ")", false);
			return result;
		}

		/// <summary>
		/// Unlike the other wrappers here, this one forwards throwExceptionOnError and returns the
		/// string that AddRemoveUpdate yields. DocNum is passed as the key on a zero code, and -1
		/// on any other code.
		/// </summary>
		protected string /*msgFromPrepare*/ AddRemoveUpdateInner (int errorCode,
			AddRemoveUpdateEnum command,
			bool throwExceptionOnError)
		{
			return AddRemoveUpdate (errorCode, command,
				"StockTransfer", errorCode == 0 ? StockTransfer.DocNum : -1, "DocNum", throwExceptionOnError);
		}

		public string /*msgFromPrepare*/ Remove (bool throwExceptionOnError)
		{
			return AddRemoveUpdateInner (StockTransfer.Remove (),
					AddRemoveUpdateEnum.Remove, throwExceptionOnError);
		}

		public string Comments 
		{
			get
			{
				return StockTransfer.Comments;
			}
			set
			{
				StockTransfer.Comments = value;
				SetUpdatedField("Comments", value);
			}
		}
		public string FromWarehouse 
		{
			get
			{
				return StockTransfer.FromWarehouse;
			}
			set
			{
				StockTransfer.FromWarehouse = value;
				SetUpdatedField("FromWareHouse", value);
			}
		}
		public string CardCode 
		{
			get
			{
				return StockTransfer.CardCode;
			}
			set
			{
				StockTransfer.CardCode = value;
				SetUpdatedField("CardCode", value);
			}
		}
		protected override Fields UserFields 
		{
			get
			{
				return StockTransfer.UserFields.Fields;
			}
		}
		public string /*msgFromPrepare*/ Add (bool throwExceptionOnError)
		{
			return AddRemoveUpdateInner (StockTransfer.Add (),
					AddRemoveUpdateEnum.Add, throwExceptionOnError);
		}

		public string /*msgFromPrepare*/ Update (bool throwExceptionOnError)
		{
			return AddRemoveUpdateInner (StockTransfer.Update (),
					AddRemoveUpdateEnum.Update, throwExceptionOnError);
		}
		public string StockTransfer_Lines_ItemCode
		{
			get
			{
				return StockTransfer.Lines.ItemCode;
			}
			set
			{
				StockTransfer.Lines.ItemCode = value; 
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].ItemCode", value);
			}
		}
		public double StockTransfer_Lines_Quantity
		{
			get
			{
				return StockTransfer.Lines.Quantity;
			}
			set
			{
				StockTransfer.Lines.Quantity = value; 
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].Quantity", value);
			}
		}
		public string StockTransfer_Lines_WarehouseCode
		{
			get
			{
				return StockTransfer.Lines.WarehouseCode;
			}
			set
			{
				StockTransfer.Lines.WarehouseCode = value; 
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].WarehouseCode", value);
			}
		}
		public string StockTransfer_Lines_DistributionRule
		{
			get
			{
				return StockTransfer.Lines.DistributionRule;
			}
			set
			{
				StockTransfer.Lines.DistributionRule = value; 
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].DistributionRule", value);
			}
		}
		/// <summary>
		/// Reads the named user field on the current line and records nothing.
		/// </summary>
		public object StockTransfer_Lines_GetUserFieldValue (string name)
		{
			return StockTransfer.Lines.UserFields.Fields.Item (name).Value;
		}
		public void StockTransfer_Lines_SetUserFieldValue (string name, object value)
		{
			StockTransfer.Lines.UserFields.Fields.Item (name).Value = value;
			SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "]." + name, value);
		}
		/// <summary>
		/// Header user fields are recorded as "UserFields.Value " plus the name, unlike line user
		/// fields, which use the bracketed line path.
		/// </summary>
		public void StockTransfer_SetUserFieldValue (string name, object value)
		{
			StockTransfer.UserFields.Fields.Item (name).Value = value;
			SetUpdatedField("UserFields.Value " + name, value);
		}
		/// <summary>
		/// Appends a line, which becomes current, then sets both counters to zero so that batch and
		/// serial labels start again for the new line.
		/// </summary>
		public void StockTransfer_Lines_Add ()
		{
			StockTransfer.Lines.Add ();
			InitDocLineInternal ();
		}
		public string StockTransfer_Lines_ProjectCode
		{
			get
			{
				return StockTransfer.Lines.ProjectCode;
			}
			set
			{
				StockTransfer.Lines.ProjectCode = value; 
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].ProjectCode", value);
			}
		}
		protected void InitDocLineInternal ()
		{
			myDocLineBatchIdxTmp = 0;
			myDocLineSerialIdxTmp = 0;
		}

		/// <summary>
		/// Adds a batch row to the current line and increments the counter, so the first added row
		/// is labelled 1. Values set before any Add are labelled 0.
		/// </summary>
		public void StockTransfer_Lines_BatchNumbers_Add ()
		{
			StockTransfer.Lines.BatchNumbers.Add ();
			myDocLineBatchIdxTmp++;
		}
		public string StockTransfer_Lines_BatchNumbers_BatchNumber
		{
			get
			{
				return StockTransfer.Lines.BatchNumbers.BatchNumber;
			}
			set
			{
				StockTransfer.Lines.BatchNumbers.BatchNumber = value;
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].BatchNumber", value);
			}
		}
		/// <summary>
		/// The DI API stores this quantity as a double. This property exposes a decimal and
		/// converts through BxCoreUtility in both directions, while the line Quantity stays a
		/// double.
		/// </summary>
		public decimal StockTransfer_Lines_BatchNumbers_Quantity
		{
			get
			{
				return BxCoreUtility.DoubleToDecimal (StockTransfer.Lines.BatchNumbers.Quantity);
			}
			set
			{
				StockTransfer.Lines.BatchNumbers.Quantity = BxCoreUtility.DecimalToDouble (value);
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].Quantity", value);
			}
		}
		public DateTime StockTransfer_Lines_BatchNumbers_ManufacturingDate
		{
			get
			{
				return StockTransfer.Lines.BatchNumbers.ManufacturingDate;
			}
			set
			{
				StockTransfer.Lines.BatchNumbers.ManufacturingDate = value;
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].BatchNumbers[" + myDocLineBatchIdxTmp + "].ManufacturingDate", value);
			}
		}
		public int StockTransfer_Lines_BatchNumbers_Count
		{
			get
			{
				return StockTransfer.Lines.BatchNumbers.Count;
			}
		}
		/// <summary>
		/// Moves only the batch cursor. myDocLineBatchIdxTmp is left unchanged, so labels after
		/// this call still use the Add count.
		/// </summary>
		public void StockTransfer_Lines_BatchNumbers_SetCurrentLine (int lineNum)
		{
			StockTransfer.Lines.BatchNumbers.SetCurrentLine (lineNum);
		}
		/// <summary>
		/// Serial rows follow the batch pattern: each Add increments myDocLineSerialIdxTmp, and the
		/// labels use that count.
		/// </summary>
		public void StockTransfer_Lines_SerialNumbers_Add ()
		{
			StockTransfer.Lines.SerialNumbers.Add ();
			myDocLineSerialIdxTmp++;
		}
		public int StockTransfer_Lines_SerialNumbers_SystemSerialNumber
		{
			get
			{
				return StockTransfer.Lines.SerialNumbers.SystemSerialNumber;
			}
			set
			{
				StockTransfer.Lines.SerialNumbers.SystemSerialNumber = value;
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].SystemSerialNumber", value);
			}
		}
		public string StockTransfer_Lines_SerialNumbers_InternalSerialNumber
		{
			get
			{
				return StockTransfer.Lines.SerialNumbers.InternalSerialNumber;
			}
			set
			{
				StockTransfer.Lines.SerialNumbers.InternalSerialNumber = value;
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].InternalSerialNumber", value);
			}
		}
		public DateTime StockTransfer_Lines_SerialNumbers_ManufactureDate
		{
			get
			{
				return StockTransfer.Lines.SerialNumbers.ManufactureDate;
			}
			set
			{
				StockTransfer.Lines.SerialNumbers.ManufactureDate = value;
				SetUpdatedField("StockTransfer_Lines[" + StockTransfer.Lines.LineNum + "].SerialNumbers[" + myDocLineSerialIdxTmp + "].ManufactureDate", value);
			}
		}
		public int StockTransfer_Lines_SerialNumbers_Count
		{
			get
			{
				return StockTransfer.Lines.SerialNumbers.Count;
			}
		}
		public void StockTransfer_Lines_SerialNumbers_SetCurrentLine (int lineNum)
		{
			StockTransfer.Lines.SerialNumbers.SetCurrentLine (lineNum);
		}
		public int StockTransfer_Lines_Count
		{
			get
			{
				return StockTransfer.Lines.Count;
			}
		}
		/// <summary>
		/// Changing the current line does not call InitDocLineInternal, so the counters keep the
		/// values they had for the last line added.
		/// </summary>
		public void StockTransfer_Lines_SetCurrentLine (int lineNum)
		{
			StockTransfer.Lines.SetCurrentLine (lineNum);
		}
		/// <summary>
		/// Member values are given explicitly, with Undefined set to -1.
		/// </summary>
		public enum StockTransfer_Lines_BaseTypeEnum
		{
			oProductionOrders = 202,
			bodt_PurchaseOrder = 22,
			Undefined = -1,
			bodt_PurchaseDeliveryNote = 20,
		}
	} // SBODIBOStockTransfer
} // BxPPSDALModules
