/*
 * Resolves a material property ID to its name from the MaterialProperty table, using the
 * connection and optional transaction given to the constructor.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System.Data.OleDb;

    public class MaterialPropertyTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private string STR_PROPERTYID_FIELD = "MaterialPropertyID";
        private string STR_PROPERTYNAME_FIELD = "PropertyName";
        private string STR_TABLE_NAME = "MaterialProperty";

        public MaterialPropertyTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        public MaterialPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// Reads the first matching row's PropertyName. An unknown ID returns false with a null
        /// name, and a database null in that column would fail the string cast.
        /// </summary>
        public bool GetMaterialPropertyNameByID(int nPropertyID, out string strPropertyName)
        {
            bool bResult = false;
            strPropertyName = null;
            OleDbCommand selectCommand = new OleDbCommand("SELECT " + this.STR_PROPERTYNAME_FIELD + " FROM " + this.STR_TABLE_NAME + " WHERE " + this.STR_PROPERTYID_FIELD + " = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add(this.STR_PROPERTYID_FIELD, OleDbType.Integer).Value = nPropertyID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                strPropertyName = (string) reader[this.STR_PROPERTYNAME_FIELD];
                bResult = true;
            }
            reader.Close();
            return bResult;
        }
    }
}
