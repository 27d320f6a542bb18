/*
 * Fetches the allowed drop-down choices for one custom equipment property from
 * CustomEquipmentPropertyDropDown, one choice per row, and returns them as a string array.
 */
using System.Collections;
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class CustomPropertyDropDownTableQuery
	{
		#region Definition

		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private string STR_TABLE_NAME		= "CustomEquipmentPropertyDropDown"; 
		private string STR_PROPERTYID_FIELD	= "EquipmentPropertyID"; 
		private string STR_CHOICE_FIELD		= "PropertyDropDownChoices";
        #endregion

		public CustomPropertyDropDownTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public CustomPropertyDropDownTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		#region Public member functions
		public bool GetCustomPropertyChoices(int nPropertyID, out string[] strChoices)
		{
			bool bResult		= false;
			strChoices			= null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT " + STR_CHOICE_FIELD + " FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_PROPERTYID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_PROPERTYID_FIELD,OleDbType.Integer).Value = nPropertyID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			ArrayList arrayList	= new ArrayList();
			
			// No ORDER BY is given, so the choices come back in whatever order the provider
			// returns the rows.
			while (myOleDbDataReader.Read())
			{
				arrayList.Add(myOleDbDataReader[STR_CHOICE_FIELD]);
			}
			
			// A property with no choice rows yields false and a null array, never an empty array.
			if (arrayList.Count > 0)
			{
				// ToArray(typeof(string)) needs every collected value to be a string.
				strChoices			= (string[])arrayList.ToArray(typeof(string));
				bResult				= true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}
		#endregion
	}
}
