/*
 * Reads the EquipmentServerInfo table, whose rows pair a server equipment ID and data bank name
 * with the local equipment ID and a timestamp. Single lookups go by server ID through
 * OleDbDataReader, while the count and the full listing load the whole table into a DataSet.
 * LoadUpdateInfo also asks CommonTableQuery for each local record's name. Every command runs on
 * the connection and transaction given to the constructor.
 */
using System;
using System.Data.OleDb;
using System.Data;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Equipment;

namespace BelneLia.BatchPlus.Equipment.Query
{
    public class ServerInfoTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        private CommonTableQuery m_commonTableQuery;

        /// <summary>
        /// These names repeat the SERVER constants of EquipDatabaseConstant; a rename there has to
        /// be copied here.
        /// </summary>
        private string m_strTableName = "EquipmentServerInfo";
        private string m_strServerIdField = "ServerEquipmentID";
        private string m_strLocalIdField = "BatchPlusEquipmentID";
        private string m_strDataBankField = "ServerDataBankName";
        private string m_strLocalTimestampField = "EquipmentTimeStamp";

        /// <summary>
        /// Without a transaction argument m_transaction stays null, and commands are created with a
        /// null transaction.
        /// </summary>
        public ServerInfoTableQuery(
			OleDbConnection connection)
        {
            m_connection = connection;
            m_commonTableQuery = new CommonTableQuery(
				connection);
        }

        public ServerInfoTableQuery(
            OleDbConnection connection,
            OleDbTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;
            m_commonTableQuery = new CommonTableQuery(connection, transaction);
        }

        /// <summary>
        /// Reads the timestamp of the first row for nServerID. When none exists it returns false
        /// and leaves timestamp at DateTime.Now, so the value means something only when the result
        /// is true.
        /// </summary>
        public bool GetLocalTimestamp(
            int nServerID,
            out DateTime timestamp)
        {
            bool bResult = false;
            timestamp = DateTime.Now;
            OleDbCommand command = new OleDbCommand("SELECT " + m_strLocalTimestampField
                + " FROM " + m_strTableName
                + " WHERE " + m_strServerIdField + " = ?", m_connection, m_transaction);
            OleDbParameter parameter =
                command.Parameters.Add(m_strServerIdField, OleDbType.Integer);
            parameter.Value = nServerID;
            OleDbDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                // A DBNull timestamp makes this cast throw InvalidCastException.
                timestamp = (DateTime)reader[m_strLocalTimestampField];
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Counts rows by loading the entire table into a DataSet.
        /// </summary>
        public int GetLocalUpdateCount()
        {
            OleDbCommand command = new OleDbCommand("SELECT * " + " FROM " +
                m_strTableName, m_connection, m_transaction);
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            DataSet tableDataSet = new DataSet();
            adapter.Fill(tableDataSet, m_strTableName);
            return tableDataSet.Tables[m_strTableName].Rows.Count;
        }

        /// <summary>
        /// True when at least one row has this server ID.
        /// </summary>
        public bool IsEquipmentImported(
            int nServerEquipmentID)
        {
            bool result = false;
            OleDbCommand command = new OleDbCommand("SELECT *" +
                " FROM " + m_strTableName +
                " WHERE " + m_strServerIdField + " = ?", m_connection, m_transaction);
            OleDbParameter parameter =
                command.Parameters.Add(m_strServerIdField, OleDbType.Integer);
            parameter.Value = nServerEquipmentID;
            OleDbDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                result = true;
            }
            reader.Close();
            return result;
        }

        /// <summary>
        /// Like the overload above, but also outputs the BatchPlusEquipmentID of the first matching
        /// row, or -1 when none matches.
        /// </summary>
        public bool IsEquipmentImported(
            int nServerEquipmentID,
            out int nLocalID)
        {
            bool result = false;
            nLocalID = -1;
            OleDbCommand command = new OleDbCommand("SELECT *" +
                " FROM " + m_strTableName +
                " WHERE " + m_strServerIdField + " = ?", m_connection, m_transaction);
            OleDbParameter parameter = command.Parameters.Add(m_strServerIdField, OleDbType.Integer);
            parameter.Value = nServerEquipmentID;
            OleDbDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                nLocalID = (int)reader[m_strLocalIdField];
                result = true;
            }
            reader.Close();
            return result;
        }

        /// <summary>
        /// Fills five parallel arrays with one element per table row at the same index; e.g.
        /// nServerIDs[2] and strDataBanks[2] come from the same row as nBatchPlusIDs[2]. An empty
        /// table returns false with every array null.
        /// </summary>
        public bool LoadUpdateInfo(
			out int[] nBatchPlusIDs,
			out string[] strBatchPlusNames,
			out DateTime[] localTimestamps,
			out int[] nServerIDs,
			out string[] strDataBanks)
        {
            bool bResult = false;
            nBatchPlusIDs = null;
            strBatchPlusNames = null;
            localTimestamps = null;
            nServerIDs = null;
            strDataBanks = null;

            //
            // Find the number of records in the table
            //
            OleDbCommand command = new OleDbCommand("SELECT * " + " FROM " +
                m_strTableName, m_connection, m_transaction);
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);

            DataSet tableDataSet = new DataSet();
            adapter.Fill(tableDataSet, m_strTableName);
            int nCount = tableDataSet.Tables[m_strTableName].Rows.Count;
            if (nCount == 0)
            {
                return bResult;
            }

            //
            // Initialize the output arrays
            //
            nBatchPlusIDs = new int[nCount];
            // The DataSet already holds all rows, so its count sizes the arrays exactly.
            strBatchPlusNames = new string[nCount];
            localTimestamps = new DateTime[nCount];
            nServerIDs = new int[nCount];
            strDataBanks = new string[nCount];

            //
            // Save the records in the table to the output arrays
            //
            int nIndex = 0;
            foreach (DataRow row in tableDataSet.Tables[m_strTableName].Rows)
            {
                nBatchPlusIDs[nIndex] = (int)row[m_strLocalIdField];
                // Runs one name query per row through CommonTableQuery, on the same connection and
                // transaction.
                strBatchPlusNames[nIndex] = m_commonTableQuery.QueryNameByID(
                    nBatchPlusIDs[nIndex]);
                localTimestamps[nIndex] = (DateTime)row[m_strLocalTimestampField];
                nServerIDs[nIndex] = (int)row[m_strServerIdField];
                // Each cast in this loop throws if its column holds DBNull.
                strDataBanks[nIndex] = (string)row[m_strDataBankField];
                ++nIndex;
            }

            bResult = true;
            return bResult;
        }
    }
}
