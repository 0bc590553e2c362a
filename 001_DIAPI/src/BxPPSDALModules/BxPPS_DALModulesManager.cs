/*
 * Keeps one manager per company database in a static registry and hands out a single lazily
 * created DAL module. Every area-specific getter returns that module. Sequence calls go to a
 * sequence service, which must be created with InitializeSequenceService before use, or
 * GetSequenceService throws.
 */
using System;

using BxDALInterfaces;
using BxLibCore;

using BxPPSDALModules;


namespace BxPPS_DAL
{
	// Centralized class to retrieve DAL modules

	public class BxPPS_DALModulesManager
	{
		/// <summary>
		/// The lookup uses only CompanyDB, so a later call with other parameters but the same
		/// CompanyDB gets the first manager and its stored parameters. New entries are always the
		/// base class.
		/// </summary>
		public static BxPPS_DALModulesManager Get( BxDBConnectionParams dbConnectionParams )
		{
			if( !theDALModulesManagers.ContainsKey( dbConnectionParams.CompanyDB ) )
			{
				BxPPS_DALModulesManager dalModules = new BxPPS_DALModulesManager( dbConnectionParams );
				theDALModulesManagers.Add( dbConnectionParams.CompanyDB, dalModules );						
			}
			return theDALModulesManagers[ dbConnectionParams.CompanyDB ];
		}

		public BxPPS_DALModulesManager( BxDBConnectionParams dbConnectionParams )
		{
			myDBConnectionParams = dbConnectionParams;
		}


		/// <summary>
		/// Builds the module on the first call and returns that same instance afterwards, so the
		/// getters below share it unless overridden.
		/// </summary>
		public virtual BxPPSDALModule GetDALModule()
		{
			if( myDALModule == null )
				myDALModule = new BxPPSDALModule();
			return myDALModule;
		}

		public virtual BxPPSDALModule GetProductionOrderDALModule()
		{
			return GetDALModule();
		}
		public virtual BxPPSDALModule GetMasterDataDALModule()
		{
			return GetDALModule();
		}

		public virtual BxPPSDALModule GetPDCDALModule()
		{
			return GetDALModule();
		}

		public virtual BxPPSDALModule GetManufacturingResourceManagementDALModule()
		{
			return GetDALModule();
		}
		
		// overridable sequence services

		public virtual string IncrementSequence( ref string sequence )
		{
			return GetSequenceService().IncrementSequence( ref sequence );
		}

		public virtual string IncrementSequence( ref string sequence, long n )
		{
			return GetSequenceService().IncrementSequence( ref sequence, n );
		}

		public virtual string LongToSequence( long sequence )
		{
			return GetSequenceService().LongToSequence( sequence );
		}

		public virtual long SequenceToLong( string sequence )
		{
			return GetSequenceService().SequenceToLong( sequence );
		}

		public bool IsSequenceServiceInitialized
		{
			get{ return mySequenceService != null; }
		}

		/// <summary>
		/// Each call replaces any existing service with a new one built from the stored connection
		/// parameters.
		/// </summary>
		public virtual BxISequenceService InitializeSequenceService()
		{
			mySequenceService = new BxDALforADONET.BxADONETSequenceService( myDBConnectionParams );
			return mySequenceService;
		}

		public virtual BxISequenceService GetSequenceService()
		{
			if( mySequenceService == null )
				throw new Exception( BxPPSLocalization.L.SequenceServiceNotInitializedCallInitializeSequenceServiceFirst );
			return mySequenceService;
		}


		protected BxDBConnectionParams myDBConnectionParams;

		protected BxPPSDALModule myDALModule;

		
		private BxISequenceService mySequenceService;

		
		/// <summary>
		/// Keyed by CompanyDB and shared by all instances and subclasses.
		/// </summary>
		protected static BxDictionary<string,BxPPS_DALModulesManager> theDALModulesManagers = new BxDictionary<string,BxPPS_DALModulesManager>();
	}


	public class BxPPS_DALModulesManagerImpl : BxPPS_DALModulesManager
	{
		public BxPPS_DALModulesManagerImpl( BxDBConnectionParams dbConnectionParams ) : base( dbConnectionParams )
		{
		}
	}
}
