/*
 * Answers lookups against the ActualMaterialCommon table, which pairs each MaterialID with a
 * MaterialName. Each method builds its own command on the shared connection and transaction, reads
 * at most what it needs, and closes its reader before returning. Other query classes in this
 * namespace create their own instance on the same connection to resolve material names.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System;
    using System.Collections;
    using System.Data.OleDb;

    public class CommonTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private const string STR_ID_FIELD = "MaterialID";
        private const string STR_NAME_FIELD = "MaterialName";
        private const string STR_TABLE_NAME = "ActualMaterialCommon";

        public CommonTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        public CommonTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// Reads every material's ID and name into two parallel arrays, where element i of each
        /// belongs to the same row. The row order is whatever the database returns, since the query
        /// has no ORDER BY. An empty table returns false and leaves both arrays null. The casts
        /// expect MaterialID as int and MaterialName as a non-null string.
        /// </summary>
        public bool GetMaterials(out int[] nIdArray, out string[] strNameArray)
        {
            bool bResult = false;
            nIdArray = null;
            strNameArray = null;
            OleDbCommand command = new OleDbCommand("SELECT MaterialID, MaterialName FROM ActualMaterialCommon", this.m_connection, this.m_transaction);
            OleDbDataReader reader = command.ExecuteReader();
            ArrayList idList = new ArrayList();
            ArrayList nameList = new ArrayList();
            while (reader.Read())
            {
                idList.Add((int) reader["MaterialID"]);
                nameList.Add((string) reader["MaterialName"]);
            }
            // Both lists grow together in the loop, so they always have the same count. In
            // practice only the empty case reaches the false path.
            if ((idList.Count > 0) && (idList.Count == nameList.Count))
            {
                nIdArray = (int[]) idList.ToArray(typeof(int));
                strNameArray = (string[]) nameList.ToArray(typeof(string));
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Returns the ID of the first row whose name matches, or -1 when none does. If several
        /// rows share a name, which ID comes back depends on the database's row order.
        /// </summary>
        public int QueryIdByName(string strName)
        {
            int nID = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialID FROM ActualMaterialCommon WHERE MaterialName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialName", OleDbType.VarChar).Value = strName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                nID = (int) reader["MaterialID"];
            }
            reader.Close();
            return nID;
        }

        /// <summary>
        /// Existence test for an ID: true when at least one row has it.
        /// </summary>
        public bool QueryID(int nID)
        {
            bool bResult = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialID FROM ActualMaterialCommon WHERE MaterialID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialID", OleDbType.Integer).Value = nID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Returns null when no row has this ID. LoadUpdateInfo and
        /// MaterialLocalQuery.IsMaterialImported rely on that null to detect a missing local
        /// material.
        /// </summary>
        public string QueryNameByID(int nMaterialID)
        {
            string strName = null;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialName FROM ActualMaterialCommon WHERE MaterialID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialID", OleDbType.Integer).Value = nMaterialID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                strName = (string) reader["MaterialName"];
            }
            reader.Close();
            return strName;
        }

        /// <summary>
        /// Existence test for a name, matched by the database's own string comparison rules.
        /// </summary>
        public bool QueryName(string strName)
        {
            bool bResult = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialName FROM ActualMaterialCommon WHERE MaterialName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialName", OleDbType.VarChar).Value = strName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                bResult = true;
            }
            reader.Close();
            return bResult;
        }
    }
}
