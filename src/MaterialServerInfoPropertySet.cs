/*
 * Writes a material's row in the MaterialServerInfo table through the IPropertySet members, using
 * the connection, transaction and databank name stored by Initialize. NewRecord inserts the row
 * keyed by BatchPlusMaterialID. UpdateProperty then fills its server id, name and timestamp
 * columns one property at a time, and DeleteRecord removes the row. Initialize has to run first,
 * since the other members rely on its fields.
 */
using System;
using System.Data;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Summary description for MaterialServerInfoPropertySet.
	/// </summary>
	public class MaterialServerInfoPropertySet : IPropertySet
	{
		private OleDbConnection m_dbConnection;
		private OleDbTransaction m_dbTransaction;
		private string m_strDataBankName;

		// table name
		private const string STR_TABLE_NAME				= "MaterialServerInfo";
		// ServerInfo keys
		private const string STR_BP_MATERIAL_ID			= "BatchPlusMaterialID";
		private const string STR_SERVER_MATERIAL_ID		= "ServerMaterialID";
		private const string STR_SERVER_MATERIAL_NAME	= "ServerMaterialName";
		private const string STR_SERVER_NAME			= "ServerName";
		private const string STR_SERVER_DATABANK_NAME	= "ServerDataBankName";
		private const string STR_TIME_STAMP				= "MaterialTimeStamp";

		public void Initialize(OleDbConnection dbConnection, OleDbTransaction dbTransaction, 
							   string strDataBankName ) {
			m_dbConnection = dbConnection;
			m_dbTransaction = dbTransaction;
			m_strDataBankName = strDataBankName;
		}

		/// <summary>
		/// The server id and name columns are not written here; they are set later by
		/// UpdateProperty.
		/// </summary>
		public void NewRecord( int nComponentID, String strNewName ) {
			// insert the default properties into the dataset
			OleDbCommand oleDbCommand = new OleDbCommand( 
				@"INSERT INTO MaterialServerInfo (BatchPlusMaterialID,ServerName,ServerDataBankName,MaterialTimeStamp) VALUES ( ?, ?, ?, ?)", m_dbConnection	);

			// OleDb binds the ? markers by position, so the four parameters must be added in the
			// column order of the INSERT; their names are only labels.
			oleDbCommand.Parameters.Add( STR_BP_MATERIAL_ID , OleDbType.Integer ).Value = nComponentID;
			oleDbCommand.Parameters.Add( STR_SERVER_NAME , OleDbType.VarChar , 255 ).Value = "Customer";
			oleDbCommand.Parameters.Add( STR_SERVER_DATABANK_NAME , OleDbType.VarChar , 255 ).Value = m_strDataBankName;
			// The timestamp is sent as text built by DateTime.ToString, so its format follows the
			// current culture.
			OleDbParameter olePara = oleDbCommand.Parameters.Add( STR_TIME_STAMP, OleDbType.VarChar, 255 );
			DateTime oCurTime = DateTime.Now;
			oCurTime = oCurTime.ToLocalTime();
			olePara.Value = oCurTime.ToString();
			// On a connection with a pending transaction, a command must carry that transaction or
			// ExecuteNonQuery throws.
			oleDbCommand.Transaction = m_dbTransaction;
			oleDbCommand.ExecuteNonQuery();
		}

		public void DeleteRecord( int nComponentID ) {
			// delete the record from the MaterialServerInfo table
			OleDbCommand oleDbCommand = new OleDbCommand( 
				@"DELETE FROM MaterialServerInfo WHERE BatchPlusMaterialID = ?", m_dbConnection	);

			oleDbCommand.Parameters.Add( STR_BP_MATERIAL_ID , OleDbType.Integer ).Value = nComponentID;
			oleDbCommand.Transaction = m_dbTransaction;
			oleDbCommand.ExecuteNonQuery();
		}

		public void UpdateProperty( int nComponentID, IProperty property )
		{
			// A DBNull value leaves the column as it is rather than clearing it.
			if ( Convert.IsDBNull( property.PropertyValue ) ) {
				return;
			}

			string strKey = null;
			// Only the three server-info ids choose a column. Any other id leaves strKey null, and
			// nothing is written.
			switch ( property.PropertyID ) {
				case MaterialPropertyConst.MATERIAL_SERVERINFO_SOURCE_MATERIAL_ID:
					strKey = STR_SERVER_MATERIAL_ID;
					break;
				case MaterialPropertyConst.MATERIAL_SERVERINFO_SOURCE_MATERIAL_NAME:
					strKey = STR_SERVER_MATERIAL_NAME;
					break;
				case MaterialPropertyConst.MATERIAL_TIMESTAMP:
					strKey = STR_TIME_STAMP;
					break;
			}

			if ( strKey != null ) {
				OleDbCommand oleDbCommand = new OleDbCommand( @"UPDATE MaterialServerInfo SET " + strKey + @" = ? WHERE BatchPlusMaterialID = ?", m_dbConnection	);               
				// Variant passes the value with its own type. It binds to the first ?, and the id
				// binds to the second.
				oleDbCommand.Parameters.Add( strKey , OleDbType.Variant ).Value = property.PropertyValue;
				oleDbCommand.Parameters.Add( STR_BP_MATERIAL_ID , OleDbType.Integer ).Value = nComponentID;
				oleDbCommand.Transaction = m_dbTransaction;
				oleDbCommand.ExecuteNonQuery();
			}
		}
	}
}
