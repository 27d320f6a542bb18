/*
 * Looks up custom material property definitions in the CustomMaterialProperty table by ID or by
 * name. The lookups return the name, the ID and the integer ValidationRule. Every method uses the
 * connection and transaction given to the constructor, reads at most one row, and reports through
 * a bool plus out values that default to null or -1.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System.Data.OleDb;

    public class CustomPropertyTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private const string PROPERTYID_FIELD = "MaterialPropertyID";
        private const string PROPERTYNAME_FIELD = "PropertyName";
        private const string RULE_FIELD = "ValidationRule";
        private const string TABLE_NAME = "CustomMaterialProperty";

        public CustomPropertyTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        /// <summary>
        /// The transaction may be null, in which case commands carry no explicit transaction.
        /// </summary>
        public CustomPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// On a match, fills the name and rule from the first row and returns true. Otherwise it
        /// returns false with the name null and the rule -1.
        /// </summary>
        public bool GetCustomPropertyByID(int nPropertyID, out string strPropertyName, out int nRule)
        {
            bool bResult;
            strPropertyName = null;
            nRule = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT PropertyName, ValidationRule FROM CustomMaterialProperty WHERE MaterialPropertyID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialPropertyID", OleDbType.Integer).Value = nPropertyID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                strPropertyName = (string) reader["PropertyName"];
                // The cast requires ValidationRule to be a non-null integer column, because a
                // database null here would throw instead of returning false.
                nRule = (int) reader["ValidationRule"];
                bResult = true;
            }
            else
            {
                bResult = false;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Name-keyed counterpart of GetCustomPropertyByID. It returns the ID and rule of the first
        /// row with this name, or false with both set to -1.
        /// </summary>
        public bool GetCustomPropertyByName(string strPropertyName, out int nPropertyID, out int nRule)
        {
            bool bResult;
            nPropertyID = -1;
            nRule = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialPropertyID, ValidationRule FROM CustomMaterialProperty WHERE PropertyName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("PropertyName", OleDbType.VarChar).Value = strPropertyName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                nPropertyID = (int) reader["MaterialPropertyID"];
                nRule = (int) reader["ValidationRule"];
                bResult = true;
            }
            else
            {
                bResult = false;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Same lookup as GetCustomPropertyByName but reads only the ID. It suits callers that do
        /// not need the validation rule.
        /// </summary>
        public bool GetCustomPropertyIdByName(string strPropertyName, out int nPropertyID)
        {
            bool bResult;
            nPropertyID = -1;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialPropertyID FROM CustomMaterialProperty WHERE PropertyName = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("PropertyName", OleDbType.VarChar).Value = strPropertyName;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                nPropertyID = (int) reader["MaterialPropertyID"];
                bResult = true;
            }
            else
            {
                bResult = false;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Returns the property name for an ID, or false with a null name when no row exists.
        /// </summary>
        public bool GetCustomPropertyNameByID(int nPropertyID, out string strPropertyName)
        {
            bool bResult = false;
            strPropertyName = null;
            OleDbCommand selectCommand = new OleDbCommand("SELECT PropertyName FROM CustomMaterialProperty WHERE MaterialPropertyID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialPropertyID", OleDbType.Integer).Value = nPropertyID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                strPropertyName = (string) reader["PropertyName"];
                bResult = true;
            }
            reader.Close();
            return bResult;
        }

        /// <summary>
        /// Pure existence test on the ID column. It reads no other fields.
        /// </summary>
        public bool IsCustomPropertyIdExist(int nPropertyID)
        {
            bool bResult = false;
            OleDbCommand selectCommand = new OleDbCommand("SELECT MaterialPropertyID FROM CustomMaterialProperty WHERE MaterialPropertyID = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialPropertyID", OleDbType.Integer).Value = nPropertyID;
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
