/*
 * Finds a plant by name or creates it, returning its PlantID. A new plant also gets a row in
 * Plant-To-Project. The two-argument constructor runs every command in the caller's transaction.
 * The one-argument constructor leaves the transaction null, so commands run without one.
 */
using BelneLia.BatchPlus;
using System.Data.OleDb;


namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class FacilityModification
    {

        private OleDbConnection m_connection;
        /// <summary>
        /// Null when the one-argument constructor was used.
        /// </summary>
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
        /// Returns 0 for a null or empty name. If the name exists, it returns the first matching
        /// PlantID and inserts nothing. Otherwise it inserts the plant, reads its ID back and links
        /// it to the project.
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
            // 0 means "not found" below, so an existing plant whose PlantID is 0 would be inserted
            // again.
            if (reader.Read())
            {
                nFacilityID = (int)reader["PlantID"];
            }
            reader.Close();

            if (nFacilityID != 0)
            {
                return nFacilityID;
            }
            
            cmd = new OleDbCommand("INSERT INTO Plant (PlantName) VALUES (?)", m_connection, m_transaction);
            cmd.Parameters.Add("PlantName", OleDbType.VarChar).Value = strFacilityName;
            cmd.ExecuteNonQuery();

            // The autonumber of the new plant is the largest PlantID once it is inserted, and it
            // is then used in Plant-To-Project.
            cmd = new OleDbCommand("SELECT MAX(PlantID) FROM Plant", m_connection, m_transaction);
            reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                nFacilityID = (int)reader[0];
            }
            reader.Close();

            cmd = new OleDbCommand("INSERT INTO [Plant-To-Project] (PlantID,ProjectID,PlantName) VALUES (?, ?, ?)", m_connection, m_transaction);
            cmd.Parameters.Add("PlantID", OleDbType.Integer).Value = nFacilityID;
            // Every plant created here is linked to ProjectID 1.
            cmd.Parameters.Add("ProjectID", OleDbType.Integer).Value = 1;
            cmd.Parameters.Add("PlantName", OleDbType.VarChar).Value = strFacilityName;
            cmd.ExecuteNonQuery();
     
            return nFacilityID; 
        }
    }
}
