/*
 * Wraps a DI API FormattedSearches business object so that an entry can be loaded by Index, have
 * its properties read and set, and be added, updated or removed. Each setter first writes the
 * value to the wrapped object and then passes the field name and value to the base class's
 * SetUpdatedField. Add, Update and Remove pass the DI API return code to AddRemoveUpdateInner,
 * which forwards it with the object name and, on success, the assigned Index. Properties should be
 * set before Add or Update, because those calls send the object's current state.
 */
using System;
using BxLibCore;
using SAPbobsCOM;
using BxDALInterfaces;
using SBODIVVBoFormattedSearchActionEnum = SAPbobsCOM.BoFormattedSearchActionEnum;

namespace BxPPSDALModules
{
	public class SBODIBOFormattedSearches : SBODIBOBase <FormattedSearches>
	{
		public SBODIBOFormattedSearches (Company company)
			: base (company, BoObjectTypes.oFormattedSearches)
		{
		}

		protected FormattedSearches FormattedSearches
		{
			get { return myDIBO; }
		}

		/// <summary>
		/// Loads the entry with this Index into the wrapped object. When the entry is missing, "
		/// not" is added to the log text, so index 5 not found logs "FormattedSearch not found for
		/// GetByKey(5)".
		/// </summary>
		public bool GetByKey (int index)
		{
			bool result = FormattedSearches.GetByKey (index);
			Log("FormattedSearch" + (result ? "" : " not") + " found for GetByKey(" + index + ")", false);
			return result;
		}

		/// <summary>
		/// The DI API returns 0 on success, so the Index is read only in that case. Any nonzero
		/// code passes -1 as the key, together with "FormattedSearch" and the key name "Index".
		/// </summary>
		protected void AddRemoveUpdateInner (int errorCode, AddRemoveUpdateEnum command)
		{
			AddRemoveUpdate (errorCode, command, 
				"FormattedSearch", errorCode == 0 ? FormattedSearches.Index : -1, "Index");
		}

		public void Remove ()
		{
			AddRemoveUpdateInner (FormattedSearches.Remove (),
					AddRemoveUpdateEnum.Remove);
		}

		public SBODIVVBoFormattedSearchActionEnum Action 
		{
			get
			{
				return FormattedSearches.Action;
			}
			set
			{
				FormattedSearches.Action = value;
				SetUpdatedField("Action", value);
			}
		}
		/// <summary>
		/// The boolean maps to BoYesNoEnum: the getter returns true only for tYES, and false is
		/// written as tNO.
		/// </summary>
		public bool ByField 
		{
			get
			{
				return FormattedSearches.ByField == BoYesNoEnum.tYES;
			}
			set
			{
				FormattedSearches.ByField = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
				SetUpdatedField("ByField", value);
			}
		}
		public string ColumnID 
		{
			get
			{
				return FormattedSearches.ColumnID;
			}
			set
			{
				FormattedSearches.ColumnID = value;
				SetUpdatedField("ColumnID", value);
			}
		}
		public string FieldID 
		{
			get
			{
				return FormattedSearches.FieldID;
			}
			set
			{
				FormattedSearches.FieldID = value;
				SetUpdatedField("FieldID", value);
			}
		}
		public bool ForceRefresh 
		{
			get
			{
				return FormattedSearches.ForceRefresh == BoYesNoEnum.tYES;
			}
			set
			{
				FormattedSearches.ForceRefresh = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
				SetUpdatedField("ForceRefresh", value);
			}
		}
		public string FormID 
		{
			get
			{
				return FormattedSearches.FormID;
			}
			set
			{
				FormattedSearches.FormID = value;
				SetUpdatedField("FormID", value);
			}
		}
		public string ItemID 
		{
			get
			{
				return FormattedSearches.ItemID;
			}
			set
			{
				FormattedSearches.ItemID = value;
				SetUpdatedField("ItemID", value);
			}
		}
		public int QueryID 
		{
			get
			{
				return FormattedSearches.QueryID;
			}
			set
			{
				FormattedSearches.QueryID = value;
				SetUpdatedField("QueryID", value);
			}
		}
		public bool Refresh 
		{
			get
			{
				return FormattedSearches.Refresh == BoYesNoEnum.tYES;
			}
			set
			{
				FormattedSearches.Refresh = value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
				SetUpdatedField("Refresh", value);
			}
		}
		protected override Fields UserFields 
		{
			get
			{
				return FormattedSearches.UserFields.Fields;
			}
		}
		public void Add ()
		{
			AddRemoveUpdateInner (FormattedSearches.Add (), AddRemoveUpdateEnum.Add);
		}

		public void Update ()
		{
			AddRemoveUpdateInner (FormattedSearches.Update (), AddRemoveUpdateEnum.Update);
		}
	} // SBODIBOFormattedSearches
} // BxPPSDALModules
