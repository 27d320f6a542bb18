using BelneLia.BatchPlus;
using System.Data.OleDb;


namespace BelneLia.BatchPlus.Equipment.Modification
{
    /// <summary>
    /// Finds or creates a facility (a Plant row) and links it to project 1.
    /// </summary>
    public class FacilityModification
    {

        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        public FacilityModification(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        public FacilityModification(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// Returns 0 for a null or empty name, otherwise the ID of the existing or new plant.
        /// </summary>
        public int AddFacility(string strFacilityName)
        {
            if (null == strFacilityName || 0 == strFacilityName.Length)
            {
                return 0;
            }

            int nFacilityID = 0;
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM Plant WHERE PlantName = ?", m_connection, m_transaction);
            cmd.Parameters.Add("PlantName", OleDbType.VarChar).Value = strFacilityName;
            OleDbDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                nFacilityID = (int)reader["PlantID"];
            }
            reader.Close();

            if (nFacilityID != 0)
            {
                return nFacilityID;
            }
            
            // The new ID is predicted as MAX(PlantID) + 1 and then used in Plant-To-Project, so it
            // matches only if the database assigns the next number after the maximum.
            cmd = new OleDbCommand("SELECT MAX(PlantID) FROM Plant", m_connection, m_transaction);
            reader = cmd.ExecuteReader();
            // On an empty Plant table MAX returns DBNull and the first ID is 1.
            if (reader.Read() && !reader.IsDBNull(0))
            {
                nFacilityID = (int)reader[0];
            }
            reader.Close();
            nFacilityID++;

            cmd = new OleDbCommand("INSERT INTO Plant (PlantName) VALUES (?)", m_connection, m_transaction);
            cmd.Parameters.Add("PlantName", OleDbType.VarChar).Value = strFacilityName;
            cmd.ExecuteNonQuery();

            cmd = new OleDbCommand("INSERT INTO [Plant-To-Project] (PlantID,ProjectID,PlantName) VALUES (?, ?, ?)", m_connection, m_transaction);
            cmd.Parameters.Add("PlantID", OleDbType.Integer).Value = nFacilityID;
            cmd.Parameters.Add("ProjectID", OleDbType.Integer).Value = 1;
            cmd.Parameters.Add("PlantName", OleDbType.VarChar).Value = strFacilityName;
            cmd.ExecuteNonQuery();
     
            return nFacilityID; 
        }
    }
}
