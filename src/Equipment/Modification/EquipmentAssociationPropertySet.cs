/*
 * Stores the associations of one equipment record as rows of AssociatedEquipment, each pairing the
 * record's ID with a local ID of an associated item. Initialize has to run first because every
 * command uses the connection and transaction it stores. DeleteRecord clears a record's rows and
 * UpdateProperty inserts new ones, while both NewRecord overloads do nothing.
 */
using System;
using System.Data.OleDb;
using System.Data;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Modification
{
    class EquipmentAssociationPropertySet : IEquipPropertySet
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        #region IEquipPropertySet Members
        /// <summary>
        /// strDataBankName is accepted for the interface but neither stored nor used.
        /// </summary>
        public void Initialize(
            OleDbConnection dbConnection,
            OleDbTransaction dbTransaction,
            string strDataBankName)
        {
            m_connection = dbConnection;
            m_transaction = dbTransaction;
        }

        public void NewRecord(
            int nComponentID,
            string strNewName)
        {
            // not support
        }

        public void NewRecord(
            int nPlantID,
            int nComponentID,
            string strNewName)
        {
            // not support
        }

        /// <summary>
        /// Removes every association row whose ActualEquipmentID matches, so a record with no
        /// associations simply affects zero rows.
        /// </summary>
        public void DeleteRecord(int nComponentID)
        {
            OleDbCommand command = new OleDbCommand("DELETE"
                + " FROM AssociatedEquipment"
                + " WHERE ActualEquipmentID = ?"
                , m_connection, m_transaction);
            OleDbParameter parameter
                = command.Parameters.Add(
                "ActualEquipmentID", OleDbType.Integer);
            parameter.Value = nComponentID;
            command.ExecuteNonQuery();
        }

        public void UpdateProperty(
            int nComponentID,
            IProperty property)
        {
            if (Convert.IsDBNull(property.PropertyValue))
            {
                return;
            }
            // The document code is ignored here.
            if (EquipPropertyConst.EQUIPMENT_PROPERTY_DOCCODE == property.PropertyID)
            {
                return;
            }
            // The value must be an int array; any other type makes this cast throw
            // InvalidCastException.
            int[] associatedIDs = (int[])property.PropertyValue;
            ChildInfoManager manager = ChildInfoManager.GetAssociationManager();
            string strInsert = "INSERT INTO AssociatedEquipment ("
                + "ActualEquipmentID, AssociatedEquipmentID) VALUES (?, ?)";
            foreach (int associatedID in associatedIDs)
            {
                int nLocalID = -1;
				string strLocalName = null;
                bool bIsDefault = false;
                // IDs for which LoadChildInfo returns false are skipped without a row; on success
                // the nLocalID it outputs, not associatedID itself, is stored, and the name and
                // default flag it outputs are ignored.
                if (manager.LoadChildInfo(nComponentID, associatedID,
					out nLocalID, out strLocalName, out bIsDefault))
                {
                    // Rows are only added here; rows already stored for nComponentID are left in
                    // place.
                    OleDbCommand command = new OleDbCommand(strInsert,
                        m_connection, m_transaction);
                    OleDbParameter parameter = command.Parameters
                        .Add("ActualEquipmentID", OleDbType.Integer);
                    parameter.Value = nComponentID;
                    parameter = command.Parameters
                        .Add("AssociatedEquipmentID", OleDbType.Integer);
                    parameter.Value = nLocalID;
                    command.ExecuteNonQuery();
                }
            }
        }

        #endregion
    }
}
