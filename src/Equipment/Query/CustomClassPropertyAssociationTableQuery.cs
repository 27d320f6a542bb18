/*
 * Reads the property association rows of one custom equipment class, using the given connection
 * and the optional transaction, and gives back each row's property ID and UOM basis as a
 * CustomEquipmentClassPropertyAssociation.
 */
using System.Collections;
using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Query
{
	/// <summary>
	/// Reads which properties belong to one custom equipment class.
	/// </summary>
	public class CustomClassPropertyAssociationTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		public CustomClassPropertyAssociationTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public CustomClassPropertyAssociationTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		/// <summary>
		/// Gives the stored property ID and UOM basis of each association, an empty array when the
		/// class has none.
		/// </summary>
		public bool GetPropertyAssociation(int nClassID, out CustomEquipmentClassPropertyAssociation[] propertyAssociation)
		{
			OleDbCommand command = new OleDbCommand("SELECT * FROM " + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_PROPERTYASSOCIATION_TABLE
				+ " WHERE " + EquipDatabaseConstant.CUSTOMCLASS_PROPERTYASSOCIATION_CLASSID_FIELD + " = ?", m_connection, m_transaction);
			command.Parameters.Add(EquipDatabaseConstant.CUSTOMCLASS_PROPERTYASSOCIATION_CLASSID_FIELD, OleDbType.Integer).Value = nClassID;
			OleDbDataReader reader = command.ExecuteReader();
			ArrayList list = new ArrayList();
			while (reader.Read())
			{
				CustomEquipmentClassPropertyAssociation association = new CustomEquipmentClassPropertyAssociation();
				// The direct int cast throws InvalidCastException when the property ID column is
				// DBNull, unlike the "as string" read of the basis.
				association.nEquipmentPropertyID = (int)reader[EquipDatabaseConstant.CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD];
				association.strPropertyUOMBasis = reader[EquipDatabaseConstant.CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYUOMBASIS_FIELD] as string;
				// The customProperty field is never set here and stays null, because only the ID
				// and basis are read from this table.
				list.Add(association);
			}
			reader.Close();
			// Zero matching rows give an empty array, and the method still returns true.
			propertyAssociation = (CustomEquipmentClassPropertyAssociation[])list.ToArray(typeof(CustomEquipmentClassPropertyAssociation));
			return true;
		}
	}
}
