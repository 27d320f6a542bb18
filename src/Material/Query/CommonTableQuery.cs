namespace BelneLia.BatchPlus.Material.Query
{
    using System;
    using System.Collections;
    using System.Data.OleDb;

    /// <summary>
    /// Reads the ActualMaterialCommon table. The transaction may be null; every command is built
    /// with it so reads see uncommitted rows of the same transaction.
    /// </summary>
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
        /// Returns false with both arrays null when the table is empty; on success the two arrays
        /// are parallel, so index i of each belongs to one row.
        /// </summary>
        public bool GetMaterials(out int[] nIdArray, out string[] strNameArray)
        {
            bool flag = false;
            nIdArray = null;
            strNameArray = null;
            OleDbCommand command = new OleDbCommand("SELECT MaterialID, MaterialName FROM ActualMaterialCommon", this.m_connection, this.m_transaction);
            OleDbDataReader reader = command.ExecuteReader();
            ArrayList list = new ArrayList();
            ArrayList list2 = new ArrayList();
            while (reader.Read())
            {
                // The casts throw if MaterialID is not an integer column or MaterialName is
                // DBNull.
                list.Add((int) reader["MaterialID"]);
                list2.Add((string) reader["MaterialName"]);
            }
            // Both lists grow once per row, so the count check only guards against an empty
            // result.
            if ((list.Count > 0) && (list.Count == list2.Count))
            {
                nIdArray = (int[]) list.ToArray(typeof(int));
                strNameArray = (string[]) list2.ToArray(typeof(string));
                flag = true;
            }
            // The reader is closed only on the normal path; an exception above leaves it open on
            // the shared connection.
            reader.Close();
            return flag;
        }

        /// <summary>
        /// Returns -1 when no row matches; if several rows share the name, the first row returned
        /// wins.
        /// </summary>
        public int QueryIdByName(string strName)
        {
            int num = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialID FROM ActualMaterialCommon WHERE MaterialName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialName", OleDbType.VarChar).Value = strName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                num = (int) reader["MaterialID"];
            }
            reader.Close();
            return num;
        }

        /// <summary>
        /// True when at least one row has this ID; used by callers to detect a duplicate ID.
        /// </summary>
        public bool QueryID(int nID)
        {
            bool flag = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialID FROM ActualMaterialCommon WHERE MaterialID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialID", OleDbType.Integer).Value = nID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                flag = true;
            }
            reader.Close();
            return flag;
        }

        /// <summary>
        /// Returns null when the ID is absent; a DBNull name throws on the cast.
        /// </summary>
        public string QueryNameByID(int nEquipmentID)
        {
            string str = null;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialName FROM ActualMaterialCommon WHERE MaterialID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialID", OleDbType.Integer).Value = nEquipmentID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                str = (string) reader["MaterialName"];
            }
            reader.Close();
            return str;
        }

        /// <summary>
        /// Exact-match lookup through a parameter; whether case matters depends on the database.
        /// </summary>
        public bool QueryName(string strName)
        {
            bool flag = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialName FROM ActualMaterialCommon WHERE MaterialName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialName", OleDbType.VarChar).Value = strName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                flag = true;
            }
            reader.Close();
            return flag;
        }
    }
}
