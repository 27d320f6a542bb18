/*
 * Reads the rows of the custom class drop-down table for one class ID, using the given connection
 * and the optional transaction, and turns each row into a CustomEquipmentDropDown holding its
 * category and two descriptions.
 */
using System.Collections;
using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Query
{
	/// <summary>
	/// Reads the drop-down items of one custom equipment class.
	/// </summary>
	public class CustomClassDropDownTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		public CustomClassDropDownTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public CustomClassDropDownTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		/// <summary>
		/// A class without items gives true and an empty array; a description that is not stored
		/// stays null.
		/// </summary>
		public bool GetDropDownInfo(int nClassID, out CustomEquipmentDropDown[] dropDownInfo)
		{
			// OLE DB binds "?" placeholders by position, so the name passed to Parameters.Add only
			// labels the single class ID value.
			OleDbCommand command = new OleDbCommand("SELECT * FROM " + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_DROPDOWN_TABLE
				+ " WHERE " + EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CLASSID_FIELD + " = ?", m_connection, m_transaction);
			command.Parameters.Add(EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CLASSID_FIELD, OleDbType.Integer).Value = nClassID;
			OleDbDataReader reader = command.ExecuteReader();
			ArrayList list = new ArrayList();
			while (reader.Read())
			{
				CustomEquipmentDropDown dropDownItem = new CustomEquipmentDropDown();
				// The "as string" cast turns a DBNull column into null instead of throwing.
				dropDownItem.strDropDownCategory = reader[EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CATEGORY_FIELD] as string;
				dropDownItem.strDescription1 = reader[EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_DESCRIPTIONONE_FIELD] as string;
				dropDownItem.strDescription2 = reader[EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_DESCRIPTIONTWO_FIELD] as string;
				list.Add(dropDownItem);
			}
			reader.Close();
			// No matching rows give a zero-length array, and the method returns true in every case
			// that does not throw.
			dropDownInfo = (CustomEquipmentDropDown[])list.ToArray(typeof(CustomEquipmentDropDown));
			return true;
		}
	}
}
