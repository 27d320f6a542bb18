/*
 * Queries the Plant table for facilities. It checks whether a name exists, converts between name
 * and ID, and lists every facility as two parallel arrays. Each call builds its own parameterized
 * command on the shared connection and optional transaction and closes its reader before
 * returning.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class FacilityTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private const string STR_TABLE_NAME		= "Plant";
		private const string STR_ID_FIELD		= "PlantID";
		private const string STR_NAME_FIELD		= "PlantName";

		public FacilityTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public FacilityTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		public bool QueryFacilityName(string strFacilityName)
		{
			bool bResult = false;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_NAME_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_NAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_NAME_FIELD,OleDbType.VarChar).Value = strFacilityName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				bResult = true;
			}

			myOleDbDataReader.Close();
			return bResult;
		}

		/// <summary>
		/// When the name is not found, this returns 0, not the -1 that the class and equipment
		/// lookups elsewhere use, so 0 is the missing marker here.
		/// </summary>
		public int GetFacilityID(string strFacilityName)
		{
			int nFacID = 0;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_ID_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_NAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_NAME_FIELD,OleDbType.VarChar).Value = strFacilityName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				nFacID = (int)myOleDbDataReader[STR_ID_FIELD];
			}

			myOleDbDataReader.Close();
			return nFacID;
		}

		public bool GetFacilityName(int nFacilityID, out string strFacilityName)
		{
			strFacilityName = null;
			bool bResult = false;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_NAME_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_ID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_ID_FIELD,OleDbType.Integer).Value = nFacilityID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				strFacilityName = (string)myOleDbDataReader[STR_NAME_FIELD];
				bResult = true;
			}

			myOleDbDataReader.Close();
			return bResult;
		}

		public bool GetAllFacilities(out int[] nFacilityIdArray, out string[] strFacilityNameArray)
		{
			bool bResult = false;
			nFacilityIdArray			= null;
			strFacilityNameArray		= null;

			// There is no WHERE and no ORDER BY, so every plant row is returned in the provider's
			// order.
			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_ID_FIELD+", "+STR_NAME_FIELD+" FROM " + STR_TABLE_NAME, m_connection, m_transaction);
			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			ArrayList nFacIdArrayList = new ArrayList();
			ArrayList strFacNameArrayList = new ArrayList();

			// The ID and the name are added together for each row, so index i of both arrays
			// always refers to the same plant. For example, ID 3 at position 0 pairs with that
			// plant's name at position 0.
			while (myOleDbDataReader.Read())
			{				
				// Both columns are unboxed directly, so a DBNull ID or name on any row throws
				// InvalidCastException.
				nFacIdArrayList.Add((int)myOleDbDataReader[STR_ID_FIELD]);
				strFacNameArrayList.Add((string)myOleDbDataReader[STR_NAME_FIELD]);
			}
			
			// An empty table gives false, with both arrays null rather than empty.
			if ((nFacIdArrayList.Count > 0) && (nFacIdArrayList.Count == strFacNameArrayList.Count))
			{
				nFacilityIdArray			= (int[])nFacIdArrayList.ToArray(typeof(int));
				strFacilityNameArray	  = (string[])strFacNameArrayList.ToArray(typeof(string));

				bResult = true;
			}

			myOleDbDataReader.Close();
			return bResult;
		}
	}
}
