/*
 * Answers name and ID lookups against ActualMaterialCommon in a database file through its own OLE
 * DB connection. Each method opens the connection, runs one parameterized SELECT and closes the
 * connection again, so calls on one instance must not overlap. Any failure closes the connection
 * and is replaced by an exception with a fixed message.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus
{
    public class MaterialValidator : IComponentValidator
    {
        private OleDbConnection m_oleConnection;
        private const string STR_TABLE_NAME     = "ActualMaterialCommon";
        private const string STR_NAME_FIELD     = "MaterialName";
        private const string STR_ID_FIELD       = "MaterialID";
        private const string STR_EXCEPTION      = "Error Happen.";

        /// <summary>
        /// Only builds the connection; nothing touches the file until a method opens it.
        /// </summary>
        public MaterialValidator(string strDatabase)
        {
            String strConn = "Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + strDatabase;

            m_oleConnection = new OleDbConnection(strConn);
        }

        #region IComponentValidator 成员

        /// <summary>
        /// Returns the MaterialID of the first row whose name matches, or -1 when none does.
        /// </summary>
        public Int32 GetComponentID(string strComponentName)
        {
            Int32 nID = -1;

            try {
                m_oleConnection.Open();

			    OleDbCommand cmdMaterialQuery = m_oleConnection.CreateCommand();
			    cmdMaterialQuery.CommandText = "SELECT " + STR_ID_FIELD + " FROM " + STR_TABLE_NAME 
				    + " WHERE " + STR_NAME_FIELD + " = ?";

				cmdMaterialQuery.Parameters.Add(STR_NAME_FIELD, OleDbType.VarChar).Value = strComponentName;

			    OleDbDataReader rd = cmdMaterialQuery.ExecuteReader();
			    if (rd.Read()) {
				    // there should be only one matching
				    nID = (Int32)rd[STR_ID_FIELD];
			    }
			    rd.Close();
                m_oleConnection.Close();
            } 
            catch {
				m_oleConnection.Close();
                throw new Exception(STR_EXCEPTION);
            }

            return nID;
        }

        /// <summary>
        /// True when at least one row has this name.
        /// </summary>
        public Boolean IsComponentExisting(String strComponentName)
        {
            Boolean bRet = false;
            try {
                m_oleConnection.Open();

			    OleDbCommand cmdMaterialQuery = m_oleConnection.CreateCommand();
                cmdMaterialQuery.CommandText = "SELECT " + STR_NAME_FIELD + " FROM " + STR_TABLE_NAME 
				    + " WHERE " + STR_NAME_FIELD + " = ?";

                cmdMaterialQuery.Parameters.Add(STR_NAME_FIELD, OleDbType.VarChar).Value = strComponentName;

			    OleDbDataReader rd = cmdMaterialQuery.ExecuteReader();
			    bool bNSReturn = rd.Read();

                if (bNSReturn == true) {
                    bRet = true;
                }
                rd.Close();
                m_oleConnection.Close();
            } 
            catch {
				m_oleConnection.Close();
                throw new Exception(STR_EXCEPTION);
            }

            return bRet;
        }

        /// <summary>
        /// True when some row already uses this MaterialID.
        /// </summary>
        public Boolean IsIdOccupied(Int32 nComponentID)
        {
            Boolean bOccupied = false;

            try {
                m_oleConnection.Open();

                OleDbCommand cmdMaterialQuery = m_oleConnection.CreateCommand();
			    cmdMaterialQuery.CommandText = "SELECT " + STR_ID_FIELD + " FROM " + STR_TABLE_NAME 
				    + " WHERE " + STR_ID_FIELD + " = ?";

			    cmdMaterialQuery.Parameters.Add(STR_ID_FIELD, OleDbType.Integer).Value = nComponentID;

				OleDbDataReader rd = cmdMaterialQuery.ExecuteReader();
			    bool bNSReturn = rd.Read();

                if (bNSReturn == true) {
                    bOccupied = true;
                }
			    rd.Close();
                m_oleConnection.Close();
            }
            catch {
				m_oleConnection.Close();
                throw new Exception(STR_EXCEPTION);
            }

            return bOccupied;
        }

        #endregion
    }
}
