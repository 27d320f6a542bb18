/*
 * Maintains the EquipmentServerInfo row that links a local equipment ID to a server, a data bank
 * and a timestamp. NewRecord inserts a partial row only when a data bank name is set; the plant
 * overload forwards and ignores the plant ID. UpdateProperty either inserts a full row from a
 * ServerInfoData value (SERVERINFO) or updates one column for one of three sub-property IDs,
 * ignoring any other ID. Every command joins the transaction from Initialize.
 */
using System;
using BelneLia.BatchPlus;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Equipment.Query;

namespace BelneLia.BatchPlus.Equipment.Modification
{
	public class EquipmentServerInfoPropertySet : IEquipPropertySet
	{
		//Fields
		private OleDbConnection m_dbConnection;
        private OleDbTransaction m_dbTransaction;
		/// <summary>
		/// When null or empty, NewRecord writes nothing. Only null, not empty, blocks the
		/// single-column updates.
		/// </summary>
		private string m_strDataBankName;

		public void Initialize(OleDbConnection dbConnection, OleDbTransaction dbTransaction, string strDataBankName)
		{
			m_dbConnection = dbConnection;
            m_dbTransaction = dbTransaction;
            m_strDataBankName = strDataBankName;
		}

        public void NewRecord(Int32 nComponentID, string strNewName)
        {
            if ( null == m_strDataBankName || 0 == m_strDataBankName.Length)
            {
                return;
            }

            // ServerEquipmentID and ServerEquipmentName are not set here; the later sub-property
            // updates fill them.
            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO EquipmentServerInfo (BatchPlusEquipmentID,ServerName,ServerDataBankName,EquipmentTimeStamp) VALUES ( ?, ?, ?, ?)", m_dbConnection);            
            cmdInsert.Parameters.Add("BatchPlusEquipmentID", OleDbType.Integer).Value = nComponentID;         
            // The server name is always the fixed text "Customer" for rows created here.
            cmdInsert.Parameters.Add("ServerName", OleDbType.VarChar, 255).Value = "Customer";
            cmdInsert.Parameters.Add("ServerDataBankName", OleDbType.VarChar, 255).Value = m_strDataBankName;                                 
            OleDbParameter timestampParameter = cmdInsert.Parameters.Add("EquipmentTimeStamp", OleDbType.VarChar, 255);
            // Stored as text via DateTime.ToString(), whose format follows the current culture.
            // ToLocalTime on a DateTime.Now value, whose Kind is Local, returns the same time.
            DateTime timestamp = DateTime.Now;
            timestamp = timestamp.ToLocalTime();
            timestampParameter.Value = timestamp.ToString();

            cmdInsert.Transaction = m_dbTransaction;
            cmdInsert.ExecuteNonQuery();
        }

        public void NewRecord(Int32 nPlantID, Int32 nComponentID, string strNewName)
        {
            NewRecord(nComponentID, strNewName);
        }

        public void DeleteRecord(Int32 nComponentID)
        {
            OleDbCommand cmdDelete = new OleDbCommand("DELETE FROM EquipmentServerInfo WHERE BatchPlusEquipmentID = ?", m_dbConnection);
            cmdDelete.Parameters.Add("BatchPlusEquipmentID", OleDbType.Integer).Value = nComponentID;
            cmdDelete.Transaction = m_dbTransaction;
            cmdDelete.ExecuteNonQuery();
        }

		public void UpdateProperty(Int32 nComponentID, IProperty property)
		{
            if (Convert.IsDBNull(property.PropertyValue))
            {
                return;
            }

           
            // This check comes before the data bank check, so a full server-info row is inserted
            // even when no data bank name was given.
            if ((Int32)ENUM_EQUIPMENT_PROPERTY_ID.SERVERINFO == property.PropertyID)
            {
                ImportProjectServerInfo(nComponentID,((ServerInfoData)property.PropertyValue));
                return;
            }

            if (null == m_strDataBankName)
			{
				return;
			}

            string strUpdateFieldName = null;
            // The column name comes only from these three fixed names, so the SET clause built
            // below never takes text from the input.
            switch (property.PropertyID)
            {
                case (Int32)ENUM_EQUIPMENT_PROPERTY_ID.SERVERINFO_SERVEREQUIPMENTID:
                    strUpdateFieldName = "ServerEquipmentID";
                    break;
                case (Int32)ENUM_EQUIPMENT_PROPERTY_ID.SERVERINFO_SERVEREQUIPMENTNAME:
                    strUpdateFieldName = "ServerEquipmentName";
                    break;
                case (Int32)ENUM_EQUIPMENT_PROPERTY_ID.SERVERINFO_EQUIPMENTTIMESTAMP:
                    strUpdateFieldName = "EquipmentTimeStamp";
                    break;
            }

            if (null == strUpdateFieldName)
            {
                return;
            }

            OleDbCommand cmdUpdate = new OleDbCommand("UPDATE EquipmentServerInfo SET " + strUpdateFieldName + " = ? WHERE BatchPlusEquipmentID = ?", m_dbConnection);
            // Variant binding lets a value of any type reach whichever column was chosen.
            cmdUpdate.Parameters.Add(strUpdateFieldName, OleDbType.Variant).Value = property.PropertyValue;            
            cmdUpdate.Parameters.Add("BatchPlusEquipmentID", OleDbType.Integer).Value = nComponentID;
            cmdUpdate.Transaction = m_dbTransaction;
            cmdUpdate.ExecuteNonQuery();
		}

        /// <summary>
        /// Inserts a complete row in one step. Unlike NewRecord, the timestamp is bound as a Date,
        /// and the server name comes from the data.
        /// </summary>
        public void ImportProjectServerInfo(Int32 nEquipmentID, ServerInfoData serverInfoData)
        {
            OleDbCommand command = new OleDbCommand("INSERT INTO EquipmentServerInfo (BatchPlusEquipmentID, ServerEquipmentID, ServerEquipmentName, ServerName, ServerDataBankName, EquipmentTimeStamp) VALUES(?,?,?,?,?,?)",m_dbConnection,m_dbTransaction);
            command.Parameters.Add("BatchPlusEquipmentID", OleDbType.Integer).Value = nEquipmentID;
            command.Parameters.Add("ServerEquipmentID", OleDbType.Integer).Value = serverInfoData.nServerEquipmentID;
            command.Parameters.Add("ServerEquipmentName", OleDbType.VarChar).Value = serverInfoData.strNameOnServer;
            command.Parameters.Add("ServerName", OleDbType.VarChar).Value = serverInfoData.strServerName;
            command.Parameters.Add("ServerDataBankName", OleDbType.VarChar).Value = serverInfoData.strDataBankName;
            command.Parameters.Add("EquipmentTimeStamp", OleDbType.Date).Value = serverInfoData.timestamp;
            command.ExecuteNonQuery();
        }
	}
}
