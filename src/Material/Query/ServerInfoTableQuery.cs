/*
 * Queries the MaterialServerInfo table, which links a server material ID to a local BatchPlus
 * material ID with a timestamp and data bank name. Single lookups use a data reader, while the
 * count and the full listing load the whole table into a DataSet. The listing also resolves each
 * local ID to a name through its own CommonTableQuery built on the same connection and
 * transaction.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System;
    using System.Data;
    using System.Data.OleDb;

    public class ServerInfoTableQuery
    {
        private CommonTableQuery m_commonTableQuery;
        private OleDbConnection m_connection;
        private string m_strDataBankField = "ServerDataBankName";
        private string m_strLocalIdField = "BatchPlusMaterialID";
        private string m_strLocalTimestampField = "MaterialTimeStamp";
        private string m_strServerIdField = "ServerMaterialID";
        private string m_strTableName = "MaterialServerInfo";
        private OleDbTransaction m_transaction;

        public ServerInfoTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
            this.m_commonTableQuery = new CommonTableQuery(connection);
        }

        /// <summary>
        /// The inner CommonTableQuery gets the same transaction, so the name lookups in
        /// LoadUpdateInfo see the same data as this class's own commands.
        /// </summary>
        public ServerInfoTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
            this.m_commonTableQuery = new CommonTableQuery(connection, transaction);
        }

        /// <summary>
        /// Returns the MaterialTimeStamp of the first row for this server ID.
        /// </summary>
        public bool GetLocalTimestamp(int nServerID, out DateTime timestamp)
        {
            bool bResult = false;
            // On a miss, timestamp still holds the current time while the method returns false.
            // Callers must check the result rather than the timestamp.
            timestamp = DateTime.Now;
            OleDbCommand selectCommand = new OleDbCommand("SELECT " + this.m_strLocalTimestampField + " FROM " + this.m_strTableName + " WHERE " + this.m_strServerIdField + " = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add(this.m_strServerIdField, OleDbType.Integer).Value = nServerID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                timestamp = (DateTime) reader[this.m_strLocalTimestampField];
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Counts rows by loading the entire table into memory. The cost grows with table size.
        /// </summary>
        public int GetLocalUpdateCount()
        {
            DataSet dataSet = new DataSet();
            new OleDbDataAdapter(new OleDbCommand("SELECT * FROM " + this.m_strTableName, this.m_connection, this.m_transaction)).Fill(dataSet, this.m_strTableName);
            return dataSet.Tables[this.m_strTableName].Rows.Count;
        }

        public bool IsMaterialImported(int nServerMaterialID)
        {
            bool bResult = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT * FROM " + this.m_strTableName + " WHERE " + this.m_strServerIdField + " = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add(this.m_strServerIdField, OleDbType.Integer).Value = nServerMaterialID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// On a match, returns the first row's BatchPlusMaterialID. Otherwise it returns false with
        /// -1.
        /// </summary>
        public bool IsMaterialImported(int nServerMaterialID, out int nLocalID)
        {
            bool bResult = false;
            nLocalID = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT * FROM " + this.m_strTableName + " WHERE " + this.m_strServerIdField + " = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add(this.m_strServerIdField, OleDbType.Integer).Value = nServerMaterialID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                nLocalID = (int) reader[this.m_strLocalIdField];
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Fills one slot per row in all five arrays at the same index. For example, row 0's local
        /// ID, name, timestamp, server ID and data bank all sit at index 0.
        /// </summary>
        public bool LoadUpdateInfo(out int[] nBatchPlusIDs, out string[] strBatchPlusNames, out DateTime[] localTimestamps, out int[] nServerIDs, out string[] strDataBanks)
        {
            bool bResult = false;
            nBatchPlusIDs = null;
            strBatchPlusNames = null;
            localTimestamps = null;
            nServerIDs = null;
            strDataBanks = null;
            DataSet dataSet = new DataSet();
            new OleDbDataAdapter(new OleDbCommand("SELECT * FROM " + this.m_strTableName, this.m_connection, this.m_transaction)).Fill(dataSet, this.m_strTableName);
            int nCount = dataSet.Tables[this.m_strTableName].Rows.Count;
            // An empty table returns false and leaves all five arrays null, not empty.
            if (nCount == 0)
            {
                return bResult;
            }
            nBatchPlusIDs = new int[nCount];
            strBatchPlusNames = new string[nCount];
            localTimestamps = new DateTime[nCount];
            nServerIDs = new int[nCount];
            strDataBanks = new string[nCount];
            int nIndex = 0;
            // The rows are already in memory after Fill, so no reader from this table is open
            // while each name query below runs on the same connection.
            foreach (DataRow row in dataSet.Tables[this.m_strTableName].Rows)
            {
                nBatchPlusIDs[nIndex] = (int) row[this.m_strLocalIdField];
                // Runs one extra query per row. A local ID with no ActualMaterialCommon row leaves
                // a null name at that index while the method still returns true.
                strBatchPlusNames[nIndex] = this.m_commonTableQuery.QueryNameByID(nBatchPlusIDs[nIndex]);
                localTimestamps[nIndex] = (DateTime) row[this.m_strLocalTimestampField];
                nServerIDs[nIndex] = (int) row[this.m_strServerIdField];
                strDataBanks[nIndex] = (string) row[this.m_strDataBankField];
                nIndex++;
            }
            return true;
        }
    }
}
