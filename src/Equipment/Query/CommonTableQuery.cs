using System;
using System.Collections;
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	/// <summary>
	/// Reads the ActualEquipmentCommon table. The transaction may be null; every command is built
	/// with it so reads see uncommitted rows of the same transaction.
	/// </summary>
	public class CommonTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		public CommonTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public CommonTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		/// <summary>
		/// Returns false with all arrays null when the facility has no equipment; index i of the
		/// three arrays describes one equipment item, and a class that is not set gives -1.
		/// </summary>
		public bool GetEquipmentsByFacilityID(int nFacilityID, out int[] nClassIdArray, out int[] nIdArray, out string[] strNameArray)
		{
			nClassIdArray = null;
			nIdArray = null;
			strNameArray = null;

			OleDbCommand command = new OleDbCommand("SELECT EquipmentClassID, ActualEquipmentID, BPTag FROM ActualEquipmentCommon WHERE PlantID = ?", m_connection, m_transaction);
			command.Parameters.Add("PlantID", OleDbType.Integer).Value = nFacilityID;
			OleDbDataReader reader = command.ExecuteReader();
			ArrayList classIdList = new ArrayList();
			ArrayList idList = new ArrayList();
			ArrayList nameList = new ArrayList();
			while (reader.Read())
			{
				classIdList.Add(ToID(reader["EquipmentClassID"]));
				idList.Add((int)reader["ActualEquipmentID"]);
				nameList.Add((string)reader["BPTag"]);
			}
			reader.Close();

			if (idList.Count == 0)
			{
				return false;
			}
			nClassIdArray = (int[])classIdList.ToArray(typeof(int));
			nIdArray = (int[])idList.ToArray(typeof(int));
			strNameArray = (string[])nameList.ToArray(typeof(string));
			return true;
		}

		/// <summary>
		/// Returns -1 when no equipment of the plant has this name.
		/// </summary>
		public int QueryIdByName(string strName, int nPlantID)
		{
			return ToID(QueryValue("SELECT ActualEquipmentID FROM ActualEquipmentCommon WHERE BPTag = ? AND PlantID = ?", strName, nPlantID));
		}

		public bool QueryName(int nPlantID, string strName)
		{
			return null != QueryValue("SELECT BPTag FROM ActualEquipmentCommon WHERE PlantID = ? AND BPTag = ?", nPlantID, strName);
		}

		public bool QueryID(int nID)
		{
			return null != QueryValue("SELECT ActualEquipmentID FROM ActualEquipmentCommon WHERE ActualEquipmentID = ?", nID);
		}

		/// <summary>
		/// Returns null when the ID is absent.
		/// </summary>
		public string QueryNameByID(int nEquipmentID)
		{
			return (string)QueryValue("SELECT BPTag FROM ActualEquipmentCommon WHERE ActualEquipmentID = ?", nEquipmentID);
		}

		/// <summary>
		/// Returns -1 when the ID is absent or the equipment has no class.
		/// </summary>
		public int QueryClassIdbyEquipID(int nEquipmentID)
		{
			return ToID(QueryValue("SELECT EquipmentClassID FROM ActualEquipmentCommon WHERE ActualEquipmentID = ?", nEquipmentID));
		}

		/// <summary>
		/// Returns -1 when the ID is absent or the equipment has no plant.
		/// </summary>
		public int QueryPlantIdByEquipID(int nEquipmentID)
		{
			return ToID(QueryValue("SELECT PlantID FROM ActualEquipmentCommon WHERE ActualEquipmentID = ?", nEquipmentID));
		}

		/// <summary>
		/// The first column of the first row, or null when no row matches. The values fill the
		/// "?" placeholders in order.
		/// </summary>
		private object QueryValue(string strSelect, params object[] values)
		{
			OleDbCommand command = new OleDbCommand(strSelect, m_connection, m_transaction);
			foreach (object value in values)
			{
				command.Parameters.Add(null, value is string ? OleDbType.VarChar : OleDbType.Integer).Value = value;
			}
			OleDbDataReader reader = command.ExecuteReader();
			object result = null;
			if (reader.Read())
			{
				result = reader[0];
			}
			reader.Close();
			return result;
		}

		private static int ToID(object value)
		{
			if (null == value || Convert.IsDBNull(value))
			{
				return -1;
			}
			return (int)value;
		}
	}
}
