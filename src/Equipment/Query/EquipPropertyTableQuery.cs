/*
 * Resolves a standard equipment property ID to its name in the EquipmentProperty table; it is the
 * counterpart of the custom property lookups in CustomPropertyTableQuery.
 */
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class EquipPropertyTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private string STR_TABLE_NAME		= "EquipmentProperty"; 
		private string STR_PROPERTYID_FIELD	= "EquipmentPropertyID"; 
		private string STR_PROPERTYNAME_FIELD	= "PropertyName"; 


		public EquipPropertyTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public EquipPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		public bool GetEquipPropertyNameByID(int nPropertyID, out string strPropertyName)
		{
			bool bResult = false;
			strPropertyName = null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_PROPERTYNAME_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_PROPERTYID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_PROPERTYID_FIELD,OleDbType.Integer).Value = nPropertyID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			// Only the first row is read. An unknown ID leaves strPropertyName null and returns
			// false.
			if (myOleDbDataReader.Read())
			{
				// The cast throws InvalidCastException if PropertyName is DBNull for a found row.
				strPropertyName = (string)myOleDbDataReader[STR_PROPERTYNAME_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}

	}
}
