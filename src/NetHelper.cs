using BelneLia.BatchPlus;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Equipment;

/// NetHelper.cs
/// The wrapper for the material/equipmment database handling functions 
namespace BelneLia.BatchPlus
{
	/// <summary>
	/// The class for C++ to create a instance
	/// </summary>
	public class NetHelper
	{
		/// An enum to selecting database type
		public enum EBPDATABASESELECTOR
		{
			E_TEMPMATERIALDATABASE = 0,
			E_TEMPEQUIPMENTDATABASE,
		}

		/// The name of the destination database 
		private string m_strDstDatabase;
		/// The database mananger to handle the database
		private IDatabaseManager m_databaseManager;

		/// Construction to create the database mananger
		public NetHelper(EBPDATABASESELECTOR eDatabaseSelector)
		{
			// Decide which database mananger to create
			switch( eDatabaseSelector )
			{
				// Any other selector leaves the manager null, and every method except
				// OpenBpDatabase and CloseBpDatabase would then throw.
				case EBPDATABASESELECTOR.E_TEMPMATERIALDATABASE:
					m_databaseManager = new MaterialDatabaseManager();
					break;
				case EBPDATABASESELECTOR.E_TEMPEQUIPMENTDATABASE:
					m_databaseManager = new EquipDatabaseManager();
					break;
				default:
					break;
			}
		}

		/// Set the destination database
		public void SetDestDatabase( string strDstDatabase )
		{
			m_strDstDatabase = strDstDatabase;
		}

		/// Open the true database
		public bool OpenBpDatabase()
		{
			// Returns false without opening anything when the selector was invalid or
			// SetDestDatabase was never called.
			bool bSuccessFlag = false;
			// If the database handle is already created and destination database is already set
			if( null != m_databaseManager && null != m_strDstDatabase )
			{
				// Call the database mananger to open the true database
				bSuccessFlag = m_databaseManager.OpenDatabase( m_strDstDatabase );
			}
			return( bSuccessFlag );
		}

		/// Update the true database
		public void UpdateBpDatabase() 
		{
			// There is no null check here, so the manager must exist.
			m_databaseManager.UpdateDatabase();
		}

		/// Begin the transaction of the database, use for the backup or restore the database in the memory
		public void BeginTransaction()
		{
			m_databaseManager.BeginTransaction();
		}

		public void RollBack()
		{
			m_databaseManager.RollBack();
		}

		/// Close the database
		public void CloseBpDatabase()
		{
			// Call the database mananger to close ta database
			if( null != m_databaseManager )
			{
				m_databaseManager.CloseDatabase();
			}
		}

		/// Save the the data in the dataset to the database
		public void SaveComponent( IComponent component, int nComponentID, string strNewName, string strDataBankName )
		{
			// Initialize the database mananger , set the source data bank name to the destination data bank
			m_databaseManager.Initialize( strDataBankName );

			// Delete the component in the database first
			m_databaseManager.DeleteComponent( nComponentID );

			// Create a new component in the database
			m_databaseManager.NewComponent( nComponentID, strNewName );

			// Get the properties of the component 
			IProperty[] arrIProperty = component.GetProperties();

			// Add the properties to the database one by one
			if( null != arrIProperty )
			{
				foreach( IProperty iProperty in arrIProperty )
				{
					// Null entries in the property array are skipped, not treated as errors.
					if( null != iProperty )
					{
						m_databaseManager.AddProperty( nComponentID, iProperty );
					}
				}
			}
		}

		/// Save the the data in the dataset to the database
		public void SaveComponent( IComponent component, int nPlantID, int nComponentID, string strNewName, string strDataBankName )
		{
			// Initialize the database mananger , set the source data bank name to the destination data bank
			m_databaseManager.Initialize( strDataBankName );

			// Delete the component in the database first
			m_databaseManager.DeleteComponent( nComponentID );

			// Create a new component in the database
			m_databaseManager.NewComponent( nPlantID, nComponentID, strNewName );

			// Get the properties of the component 
			IProperty[] arrIProperty = component.GetProperties();

			// Add the properties to the database one by one
			if( null != arrIProperty )
			{
				foreach( IProperty iProperty in arrIProperty )
				{
					if( null != iProperty )
					{
						m_databaseManager.AddProperty( nComponentID, iProperty );
					}
				}
			}
		}

		public void DeleteComponent( int nComponentID )
		{
			// The transaction is begun before Initialize so the delete runs inside it; committing
			// or rolling back is left to the caller.
			m_databaseManager.BeginTransaction();
			// A null data bank name is passed because a delete does not write a data bank column.
			m_databaseManager.Initialize( null );
			m_databaseManager.DeleteComponent( nComponentID );
		}

		/// Get the database manager, for C++ to access the database manager
		public IDatabaseManager GetDatabaseMgr()
		{
			return( m_databaseManager );
		}
	}
}
