/*
 * Converts between equipment class ID and class name in the EquipmentClass table, with one query
 * per call on the given connection and optional transaction.
 */
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class EquipClassTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private const string STR_TABLE_NAME = "EquipmentClass";
		private const string STR_ID_FIELD = "EquipmentClassID";
		private const string STR_NAME_FIELD = "ClassName";

		public EquipClassTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public EquipClassTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		/// <summary>
		/// Unlike the other lookups here, this returns the ID directly and signals a missing name
		/// with -1 instead of a bool.
		/// </summary>
		public int GetIdByName(string strClassName)
		{
			int nID = -1;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_ID_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_NAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_NAME_FIELD,OleDbType.VarChar).Value = strClassName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			// When names repeat, only the first matching row counts.
			if (myOleDbDataReader.Read())
			{
				nID = (int)myOleDbDataReader[STR_ID_FIELD];
			}

			myOleDbDataReader.Close();

			return nID;
		}

		/// <summary>
		/// EquipLocalQuery.GetClassName tries this before the custom class table, so an ID present
		/// in both tables resolves to the name found here.
		/// </summary>
		public bool GetNameByID(int nID, out string strName)
		{
			bool bResult = false;
			strName = null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_NAME_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_ID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_ID_FIELD,OleDbType.Integer).Value = nID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
			
			if (myOleDbDataReader.Read())
			{
				strName	= (string)myOleDbDataReader[STR_NAME_FIELD];
				bResult	= true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}
	}
}
