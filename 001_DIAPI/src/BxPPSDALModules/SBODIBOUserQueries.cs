/*
 * Wraps a DI API UserQueries object. A query is loaded by its key and category together, and its
 * text, category and description are set, with each change recorded through SetUpdatedField. Add,
 * Update and Remove all go through AddRemoveUpdateInner.
 */
using BxLibCore;
using SAPbobsCOM;
using BxDALInterfaces;

namespace BxPPSDALModules
{
	public class SBODIBOUserQueries : SBODIBOBase <UserQueries>
	{
		public SBODIBOUserQueries (Company company)
			: base (company, BoObjectTypes.oUserQueries)
		{
		}

		protected UserQueries UserQueries
		{
			get { return myDIBO; }
		}

		/// <summary>
		/// Both parts of the key are required, and the log shows both, for example "Query not found
		/// for GetByKey(3, 1)".
		/// </summary>
		public bool GetByKey (int uniqueKey, int queryCategory)
		{
			bool result = UserQueries.GetByKey (uniqueKey, queryCategory);
			Log("Query" + (result ? "" : " not") + " found for GetByKey(" + uniqueKey + ", " + queryCategory + ")", false);
			return result;
		}

		/// <summary>
		/// On success the key passed is the query text itself, not a number. When the return code
		/// is nonzero, an empty string is passed in its place.
		/// </summary>
		protected void AddRemoveUpdateInner (int errorCode, AddRemoveUpdateEnum command)
		{
			AddRemoveUpdate (errorCode, command, 
				"UserQuery", errorCode == 0 ? UserQueries.Query : "", "Query");
		}

		public void Remove ()
		{
			AddRemoveUpdateInner (UserQueries.Remove (),
					AddRemoveUpdateEnum.Remove);
		}

		public string Query 
		{
			get
			{
				return UserQueries.Query;
			}
			set
			{
				UserQueries.Query = value;
				SetUpdatedField("Query", value);
			}
		}
		public int QueryCategory 
		{
			get
			{
				return UserQueries.QueryCategory;
			}
			set
			{
				UserQueries.QueryCategory = value;
				SetUpdatedField("QueryCategory", value);
			}
		}
		public string QueryDescription 
		{
			get
			{
				return UserQueries.QueryDescription;
			}
			set
			{
				UserQueries.QueryDescription = value;
				SetUpdatedField("QueryDescription", value);
			}
		}
		protected override Fields UserFields 
		{
			get
	{
				return UserQueries.UserFields.Fields;
			}
		}
		public void Add ()
		{
			AddRemoveUpdateInner (UserQueries.Add (), AddRemoveUpdateEnum.Add);
		}

		public void Update ()
		{
			AddRemoveUpdateInner (UserQueries.Update (), AddRemoveUpdateEnum.Update);
		}
	} // SBODIBOUserQueries
} // BxPPSDALModules
