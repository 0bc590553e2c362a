/*
 * Wraps a DI API QueryCategories object so that a category can be loaded by id, named, and added
 * or updated. Setting Name records the change through SetUpdatedField, and Add and Update pass
 * their return code to AddRemoveUpdateInner.
 */
using BxLibCore;
using SAPbobsCOM;
using BxDALInterfaces;

namespace BxPPSDALModules
{
	public class SBODIBOQueryCategories : SBODIBOBase <QueryCategories>
	{
		public SBODIBOQueryCategories (Company company)
			: base (company, BoObjectTypes.oQueryCategories)
		{
		}

		protected QueryCategories QueryCategories
		{
			get { return myDIBO; }
		}

		public bool GetByKey (int id)
		{
			bool result = QueryCategories.GetByKey (id);
			Log("QueryCategory" + (result ? "" : " not") + " found for GetByKey(" + id + ")", false);
			return result;
		}

		public string Name 
		{
			get
			{
				return QueryCategories.Name;
			}
			set
			{
				QueryCategories.Name = value;
				SetUpdatedField("Name", value);
			}
		}
		protected override Fields UserFields 
		{
			get
			{
				return QueryCategories.UserFields.Fields;
			}
		}
		/// <summary>
		/// On a zero return code the category's Code is reported as the key; on any other code -1
		/// is passed.
		/// </summary>
		protected void AddRemoveUpdateInner (int errorCode, AddRemoveUpdateEnum command)
		{
			AddRemoveUpdate (errorCode, command, 
				"QueryCategory", errorCode == 0 ? QueryCategories.Code : -1, "Code");
		}

		public void Add ()
		{
			AddRemoveUpdateInner (QueryCategories.Add (), AddRemoveUpdateEnum.Add);
		}

		public void Update ()
		{
			AddRemoveUpdateInner (QueryCategories.Update (), AddRemoveUpdateEnum.Update);
		}
	} // SBODIBOQueryCategories
} // BxPPSDALModules
