using System;
using System.Data;
using System.Data.OleDb;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Summary description for MaterialLocalServerInfo.
	/// </summary>
	public class MaterialLocalServerInfo
	{
		// table names
		const string ACTUAL_TABLE_NAME		= "ActualMaterialCommon";
		// column names
		const string MATERIAL_ID			= "MaterialID";
		/// <summary>
		/// Only MaterialID and MaterialName are read from this table, and MaterialID must match the
		/// BatchPlusMaterialID column used in the relation below.
		/// </summary>
		const string MATERIAL_NAME			= "MaterialName";
		// these are for the MaterialServerInfo table
		const string SERVER_TABLE_NAME		= "MaterialServerInfo";
		const string BATCH_PLUS_ID			= "BatchPlusMaterialID";
		const string SERVER_ID				= "ServerMaterialID";
		const string TIME_STAMP				= "MaterialTimeStamp";
		const string DATABANK_NAME			= "ServerDataBankName";
		const string NAME_ON_SERVER			= "ServerMaterialName";
		/// <summary>
		/// Name of the DataRelation built in LoadLocalInfo from MaterialServerInfo rows to
		/// ActualMaterialCommon rows.
		/// </summary>
		const string SERVER_INFO			= "ServerInfo";  // for relations

		/// <summary>
		/// Supplied by the caller and never opened or closed here, so it must already be open
		/// before any query runs.
		/// </summary>
		private OleDbConnection m_oleConnection;

		public MaterialLocalServerInfo( OleDbConnection connection ) 
		{
			m_oleConnection = connection;
		}

		/// <summary>
		/// Loads the local server info into the arrays
		/// </summary>
		/// <param name="nBatchPlusIDs">returns the BatchPlus material ID for each row</param>
		/// <param name="strBatchPlusNames">returns the BatchPlus material name for each row</param>
		/// <param name="localTimestamps">returns the local Timestamp (timestamp on the server) for the time the last import was done</param>
		/// <param name="nServerIDs">returns the id on the server of the each important material. You need this when you want to do an export update</param>
		/// <param name="strDataBanks">returns the DataBank on the server each import material came from. This is needed for
		/// update reports when the user decides to give update information for each databank</param>
		/// <returns>number of rows for this database</returns>
		public int LoadLocalInfo( out int[] nBatchPlusIDs, out string[] strBatchPlusNames,
								  out DateTime[] localTimestamps, out int[] nServerIDs, out string[] strDataBanks ) 
		{

			// Out arrays stay null on every early return, including the empty-table case where 0
			// is returned.
			nBatchPlusIDs = null;
			strBatchPlusNames = null;
			localTimestamps = null;
			nServerIDs = null;
			strDataBanks = null;
			// -1 means no connection or a failure, so callers must tell it apart from 0 rows.
			if ( m_oleConnection == null ) {
				return -1;
			}

			int nCount = 0;
			try {
				// Load the data
				OleDbDataAdapter oleMaterialServerInfo = new OleDbDataAdapter( 
																@"SELECT * FROM MaterialServerInfo", m_oleConnection );
				DataSet oleImportInfoSet = new DataSet();
				oleMaterialServerInfo.Fill( oleImportInfoSet, SERVER_TABLE_NAME );
				OleDbDataAdapter oleMaterialInfo = new OleDbDataAdapter( 
									@"SELECT MaterialID, MaterialName FROM ActualMaterialCommon", m_oleConnection );
				oleMaterialInfo.Fill( oleImportInfoSet, ACTUAL_TABLE_NAME );

				// Set up the relation
				DataRelation oleRelation = oleImportInfoSet.Relations.Add( 
									SERVER_INFO, oleImportInfoSet.Tables[ SERVER_TABLE_NAME ].Columns[ BATCH_PLUS_ID ], 
									oleImportInfoSet.Tables[ ACTUAL_TABLE_NAME ].Columns[ MATERIAL_ID ], false );

				nCount = oleImportInfoSet.Tables[ SERVER_TABLE_NAME ].Rows.Count;
				if ( nCount == 0 ) {
					return 0;
				}

				nBatchPlusIDs = new int[ nCount ];
				strBatchPlusNames = new String[ nCount ];
				localTimestamps = new DateTime[ nCount ];
				nServerIDs = new int[ nCount ];
				strDataBanks = new string[ nCount ];

				int nIndex = 0;
				// Array slots follow the row order of the MaterialServerInfo fill, so the same
				// index refers to one material in all five arrays.
				foreach ( DataRow oleRow in oleImportInfoSet.Tables[ SERVER_TABLE_NAME ].Rows ) {
					// The direct casts throw on a DBNull column, which lands in the catch and
					// turns the whole load into -1.
					nBatchPlusIDs[ nIndex ] = (Int32) oleRow[ BATCH_PLUS_ID ];
					localTimestamps[ nIndex ] = (DateTime)oleRow[ TIME_STAMP ];
					nServerIDs[ nIndex ] = (Int32) oleRow[ SERVER_ID ];
					strDataBanks[ nIndex ] = (String) oleRow[ DATABANK_NAME ];

					// If no child row exists the name stays null, and if several match the last
					// one wins.
					foreach ( DataRow oleChildRow in oleRow.GetChildRows( oleRelation ) ) {
						strBatchPlusNames[ nIndex ] = (String) oleChildRow[ MATERIAL_NAME ];
					}
					nIndex++;
				}
			} catch ( Exception ex ) {
				LogHelper.Log( ex );
				return -1;
			}

			return nCount;
		}
		/// <summary>
		/// Find the material with the given name on the server.
		/// </summary>
		/// <param name="strNameOnServer">name of material</param>
		/// <param name="serverTimestamp">returned timestamp for the last time this material was updated</param>
		/// <returns>true if there's a local material with the given name. False if material doesn't exists or
		/// there's an error</returns>
		public bool FindLocalInfo( string strNameOnServer, out DateTime serverTimestamp ) 
		{
			// The out timestamp is set to the current time whenever nothing is found, so it is
			// only meaningful when true is returned.
			serverTimestamp = DateTime.Now;
			if ( m_oleConnection == null ) {
				return false;
			}
			if ( strNameOnServer == null ) {
				return false;
			}

			try {
				// Load the data
				OleDbCommand oleCommand = new OleDbCommand( @"SELECT MaterialTimeStamp FROM MaterialServerInfo WHERE ServerMaterialName = ?"	);
				// OLE DB binds ? placeholders by position, so the parameter name is not matched
				// against the SQL.
				oleCommand.Parameters.Add( NAME_ON_SERVER , OleDbType.VarChar, 255).Value = strNameOnServer;
				oleCommand.Connection = m_oleConnection;

				// and execute it
				OleDbDataReader oleReader = oleCommand.ExecuteReader();

				bool bFound = false;
				// Only the first matching row is read, so duplicate server names give whichever
				// row the provider returns first.
				if ( oleReader.Read() ) {
					serverTimestamp = (DateTime) oleReader[ TIME_STAMP ];
					bFound = true;
				}

				// The reader is not closed when an exception is thrown before this line.
				oleReader.Close();

				return bFound;
			} catch ( Exception ex ) {
				LogHelper.Log( ex );
			}

			// default to failure
			return false;
		}

		/// <summary>
		/// Find the material with the given name on the server.
		/// </summary>
		/// <param name="nIdOnServer">ID of material</param>
		/// <param name="serverTimestamp">returned timestamp for the last time this material was updated</param>
		/// <returns>true if there's a local material with the given ID. False if material doesn't exists or
		/// there's an error</returns>
		public bool FindLocalInfo( int nIdOnServer, out DateTime serverTimestamp ) 
		{
			// As in the name overload, the current time is only a placeholder for a failed lookup.
			serverTimestamp = DateTime.Now;
			if ( m_oleConnection == null ) {
				return false;
			}

			try {
				// Load the data
				OleDbCommand oleCommand = new OleDbCommand( @"SELECT MaterialTimeStamp FROM MaterialServerInfo WHERE ServerMaterialID = ?"	);
				oleCommand.Parameters.Add( SERVER_ID , OleDbType.Integer).Value = nIdOnServer;
				oleCommand.Connection = m_oleConnection;

				// and execute it
				OleDbDataReader oleReader = oleCommand.ExecuteReader();

				bool bFound = false;
				if ( oleReader.Read() ) {
					serverTimestamp = (DateTime) oleReader[ TIME_STAMP ];
					bFound = true;
				}

				oleReader.Close();

				return bFound;
			} catch ( Exception ex ) {
				LogHelper.Log( ex );
			}

			// default to failure
			return false;
		}

		/// <summary>
		/// Return the number of materials that have updates to be done
		/// to the data.
		/// </summary>
		/// <returns>number of rows in the MaterialServerInfo table</returns>
		public int GetLocalUpdateCount() 
		{
			// Returns 0 both for an empty table and for a missing connection or a failed query.
			int nRows = 0;

			if ( m_oleConnection == null ) {
				return nRows;
			}

			try 
			{
				// Load the data
				OleDbDataAdapter oleMaterialServerInfo = new OleDbDataAdapter( 
					@"SELECT BatchPlusMaterialID FROM MaterialServerInfo", m_oleConnection );
				DataSet oleImportInfoSet = new DataSet();
				oleMaterialServerInfo.Fill( oleImportInfoSet, SERVER_TABLE_NAME );
				nRows = oleImportInfoSet.Tables[ SERVER_TABLE_NAME ].Rows.Count;
				                          
			} catch ( Exception ex ) 
			{
				LogHelper.Log( ex );
			}

			return nRows;
		}
        
		/// <summary>
		/// Checks whether the given server id has local info.
		/// </summary>
		/// <param name="nServerID">id te check for</param>
		/// <param name="nLocalID">returns the local id if it's found in the local server info table</param>
		/// <param name="strLocalName">returns the local name in the actual maetrial commaon table for the local id</param>
		/// <returns>true if the server material id has local info saved</returns>
		public bool IsImported( int nServerID, out int nLocalID, out string strLocalName )
		{
			// IsImported does not check the connection for null; a null connection ends up in the
			// catch and returns false.
			bool bImported = false;

			nLocalID = -1;
			strLocalName = null;
			// first, we'll load the MaterialServerInfo
			try {
				OleDbCommand oleServerInfoCommand = new OleDbCommand( @"SELECT BatchPlusMaterialID FROM MaterialServerInfo WHERE ServerMaterialID = ?", m_oleConnection );

				oleServerInfoCommand.Parameters.Add( SERVER_ID , OleDbType.Integer).Value = nServerID;
				OleDbDataReader oleServerInfoReader = oleServerInfoCommand.ExecuteReader();
				if ( oleServerInfoReader.Read() ) {
					nLocalID = (Int32) oleServerInfoReader[ BATCH_PLUS_ID ];
					bImported = true;
				}
				oleServerInfoReader.Close();

				// A server info row is only counted as imported if the local material it points to
				// still exists.
				if ( bImported ) {
					OleDbCommand oleActualMaterialCommand = new OleDbCommand( @"SELECT MaterialName FROM ActualMaterialCommon WHERE MaterialID = ?", m_oleConnection );

					oleActualMaterialCommand.Parameters.Add( MATERIAL_ID , OleDbType.Integer).Value = nLocalID;
					oleServerInfoReader = oleActualMaterialCommand.ExecuteReader();
					if ( oleServerInfoReader.Read() ) {
						strLocalName = (String) oleServerInfoReader[ MATERIAL_NAME ];
					} else {
						// A dangling BatchPlusMaterialID returns false but leaves nLocalID set to
						// the id that was found.
						bImported = false;
					}
					oleServerInfoReader.Close();
				}           
			} catch ( Exception ex ) {
				// On failure all outputs go back to their "not imported" defaults so that none of
				// them is partly set.
				LogHelper.Log( ex );
				bImported = false;
				nLocalID = -1;
				strLocalName = null;
			}
			return bImported;
		}
	}
}
