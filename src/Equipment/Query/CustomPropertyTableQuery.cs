/*
 * Looks up custom equipment property definitions in CustomEquipmentProperty. It converts between
 * property ID and property name and reads the integer validation rule stored with each property.
 * Each method runs one parameterized query on the connection, inside the transaction when one was
 * supplied, reads only the first matching row and closes the reader before returning. A missing
 * row is reported as a false result, with the out values left at null or -1.
 */
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class CustomPropertyTableQuery
	{
		#region Definition
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private const string TABLE_NAME			= "CustomEquipmentProperty";
		private const string PROPERTYID_FIELD	= "EquipmentPropertyID";
		private const string PROPERTYNAME_FIELD	= "PropertyName";
		private const string RULE_FIELD			= "ValidationRule";
        #endregion

		public CustomPropertyTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public CustomPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		public bool IsCustomPropertyIdExist(int nPropertyID)
		{
			bool bResult = false;

			// The ? placeholder is bound by position to the single parameter added below.
			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+PROPERTYID_FIELD+" FROM " + TABLE_NAME
                + " WHERE " + PROPERTYID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(PROPERTYID_FIELD,OleDbType.Integer).Value = nPropertyID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				bResult = true;
			}

			myOleDbDataReader.Close();
			return bResult;
		}

		public bool GetCustomPropertyNameByID(int nPropertyID, out string strPropertyName)
		{
			bool bResult = false;
			strPropertyName = null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+PROPERTYNAME_FIELD+" FROM " + TABLE_NAME
                + " WHERE " + PROPERTYID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(PROPERTYID_FIELD,OleDbType.Integer).Value = nPropertyID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				strPropertyName = (string)myOleDbDataReader[PROPERTYNAME_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();
			return bResult;
		}
		/// <summary>
		/// Returns the name and the rule together in one round trip. When the ID is unknown, nRule
		/// stays -1 and the name stays null.
		/// </summary>
		public bool GetCustomPropertyByID(int nPropertyID, out string strPropertyName, out int nRule)
		{
			bool bResult = false;
			strPropertyName	= null;
			nRule = -1;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+PROPERTYNAME_FIELD+", "+RULE_FIELD+
				" FROM " + TABLE_NAME + " WHERE " + PROPERTYID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(PROPERTYID_FIELD,OleDbType.Integer).Value = nPropertyID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			if (myOleDbDataReader.Read())
			{
				strPropertyName = (string)myOleDbDataReader[PROPERTYNAME_FIELD];
				// ValidationRule is unboxed straight to int, so for a found row the column must be
				// a non-null Integer.
				nRule = (int)myOleDbDataReader[RULE_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();
            
			return bResult;
		}
		/// <summary>
		/// This is the reverse of GetCustomPropertyNameByID. If several rows share a name, only the
		/// first row the provider returns is used.
		/// </summary>
		public bool GetCustomPropertyIdByName(string strPropertyName, out int nPropertyID)
		{
			bool bResult = false;
			nPropertyID	= -1;
			
			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+PROPERTYID_FIELD+" FROM " + TABLE_NAME
				+ " WHERE " + PROPERTYNAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(PROPERTYNAME_FIELD,OleDbType.VarChar).Value = strPropertyName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				nPropertyID = (int)myOleDbDataReader[PROPERTYID_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}
		/// <summary>
		/// EquipLocalQuery.GetCustomProperty calls this as its first step and then fetches the
		/// drop-down choices for the ID returned here.
		/// </summary>
		public bool GetCustomPropertyByName(string strPropertyName, out int nPropertyID, out int nRule)
		{
			bool bResult = false;
			nPropertyID	= -1;
			nRule = -1;
			
			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+PROPERTYID_FIELD+", "+RULE_FIELD+
				" FROM " + TABLE_NAME + " WHERE " + PROPERTYNAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(PROPERTYNAME_FIELD,OleDbType.VarChar).Value = strPropertyName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			if (myOleDbDataReader.Read())
			{
				nPropertyID = (int)myOleDbDataReader[PROPERTYID_FIELD];
				nRule = (int)myOleDbDataReader[RULE_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();
            
			return bResult;
		}
	}
}
