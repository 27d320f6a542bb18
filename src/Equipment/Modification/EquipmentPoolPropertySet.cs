/*
 * Keeps pool membership in EquipmentPool, one row per member equipment, keyed by the pool's
 * component ID. UpdateProperty expects the property value to be an Int32 array of member IDs. It
 * maps each one to a local ID through the ChildInfoManager pool manager and inserts a row for each
 * member that resolves. DeleteRecord clears every member row of the pool. NewRecord writes
 * nothing. Initialize must run first, because it supplies the connection and transaction that
 * every command uses.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus;
using BelneLia.BatchPlus.Equipment.Query;
using BelneLia.BatchPlus.Interfaces;


namespace BelneLia.BatchPlus.Equipment.Modification
{
	public class EquipmentPoolPropertySet : IEquipPropertySet
	{
		private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

		public void Initialize(OleDbConnection dbConnection, OleDbTransaction dbTransaction, string strDataBankName)
		{
			m_connection = dbConnection;
            m_transaction = dbTransaction;
		}

        public void NewRecord(Int32 nComponentID, string strNewName)
        {
        }

        public void NewRecord(Int32 nPlantID, Int32 nComponentID, string strNewName)
        {
        }

        public void DeleteRecord(Int32 nComponentID)
        {
            // Removes every member row of the pool at once, within the transaction.
            OleDbCommand cmdDelete = new OleDbCommand("DELETE FROM EquipmentPool WHERE EquipmentPoolID = ?", m_connection, m_transaction);
            cmdDelete.Parameters.Add("EquipmentPoolID", OleDbType.Integer).Value = nComponentID;            
            cmdDelete.ExecuteNonQuery();
        }

		public void UpdateProperty(Int32 nComponentID, IProperty property)
		{
            // A DBNull value leaves the existing membership untouched.
            if (Convert.IsDBNull(property.PropertyValue))
            {
                return;
            }

            // A value of any other type throws InvalidCastException here. A null value casts to
            // null, and the foreach below then throws NullReferenceException.
            Int32[] nArrayEquip = (Int32[])property.PropertyValue;

            ChildInfoManager poolManager = ChildInfoManager.GetPoolManager();
            // The same SQL text is reused for each member's command.
            string strCommandText = "INSERT INTO EquipmentPool (EquipmentPoolID, EquipmentID) VALUES (?, ?)";

            foreach (Int32 subEquipmentID in nArrayEquip)
            {
                Int32 nLocalID;
                string strEquipName;
                bool bIsConditional;
                // The local ID from the pool manager is stored, not the member ID as given. Members
                // the manager cannot resolve are logged and skipped, so the pool may end up
                // partial.
                if(poolManager.LoadChildInfo(nComponentID,subEquipmentID, out nLocalID, out strEquipName, out bIsConditional))
                {
                     // A repeated member ID in the array is inserted again each time it resolves.
                     OleDbCommand cmd = new OleDbCommand(strCommandText, m_connection, m_transaction);
                     cmd.Parameters.Add("EquipmentPoolID", OleDbType.Integer).Value = nComponentID;
                     cmd.Parameters.Add("EquipmentID", OleDbType.Integer).Value = nLocalID;
                     cmd.ExecuteNonQuery();                    
                }
                else
                {
                    LogHelper.Log("Fail to get the equipment in the pool. Pool ID: " + nComponentID.ToString() +" Equipment ID: "+ subEquipmentID.ToString());
                }
            }
		}
	}
}
