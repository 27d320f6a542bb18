/*
 * Fetches the list of drop-down choices stored for one custom property in
 * CustomMaterialPropertyDropDown. MaterialLocalQuery.GetCustomProperty uses it to fill
 * CustomProperty.strChoices.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System.Collections;
    using System.Data.OleDb;

    public class CustomPropertyDropDownTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private string STR_CHOICE_FIELD = "PropertyDropDownChoices";
        private string STR_PROPERTYID_FIELD = "MaterialPropertyID";
        private string STR_TABLE_NAME = "CustomMaterialPropertyDropDown";

        public CustomPropertyDropDownTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        public CustomPropertyDropDownTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// Collects every PropertyDropDownChoices value for the property ID, in database order
        /// since the query has no ORDER BY. The values are then copied into a string array.
        /// </summary>
        public bool GetCustomPropertyChoices(int nPropertyID, out string[] strChoices)
        {
            bool bResult = false;
            strChoices = null;
            OleDbCommand selectCommand = new OleDbCommand("SELECT " + this.STR_CHOICE_FIELD + " FROM " + this.STR_TABLE_NAME + " WHERE " + this.STR_PROPERTYID_FIELD + " = ?", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add(this.STR_PROPERTYID_FIELD, OleDbType.Integer).Value = nPropertyID;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            ArrayList arrayList = new ArrayList();
            while (reader.Read())
            {
                arrayList.Add(reader[this.STR_CHOICE_FIELD]);
            }
            // A property with no rows yields false and a null array, never an empty array.
            if (arrayList.Count > 0)
            {
                strChoices = (string[]) arrayList.ToArray(typeof(string));
                bResult = true;
            }
            reader.Close();
            return bResult;
        }
    }
}
