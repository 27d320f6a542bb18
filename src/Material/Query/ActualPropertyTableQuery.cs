/*
 * Reads rows of the ActualMaterialProperty table for one material and folds at most two property
 * values, IDs 1 and 65, into a single display string. The connection and optional transaction
 * passed to the constructor are used by every command, so the connection must already be open.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using System;
    using System.Data.OleDb;

    public class ActualPropertyTableQuery
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        private const string STR_DOUBLEVAL_FIELD = "DoubleValue";
        private const string STR_ID_FIELD = "MaterialID";
        private const string STR_PROPERTYID_FIELD = "MaterialPropertyID";
        private const string STR_PROPERTYNAME_FIELD = "PropertyName";
        private const string STR_TABLE_NAME = "ActualMaterialProperty";
        private const string STR_TEXTVAL_FIELD = "TextValue";
        private const string STR_VALUEUOM_FIELD = "ValueUOM";

        /// <summary>
        /// Leaves the transaction null, so commands built here carry no explicit transaction.
        /// </summary>
        public ActualPropertyTableQuery(OleDbConnection connection)
        {
            this.m_connection = connection;
        }

        public ActualPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// Returns true only when at least one of the two rows added text. For example, DoubleValue
        /// 12.5 with ValueUOM "kg" on row 1 and TextValue "dry" on row 65 gives "12.50 kg; dry". If
        /// no row matches, strExtraInfo stays null and the result is false.
        /// </summary>
        public bool GetExtraInfo(int nMaterialID, out string strExtraInfo)
        {
            bool bResult = false;
            strExtraInfo = null;
            // The ORDER BY places the row for ID 1 before the row for ID 65. That way the numeric
            // part comes first and the "; " separator added for row 65 falls between the two
            // parts.
            OleDbCommand selectCommand = new OleDbCommand("SELECT * FROM ActualMaterialProperty WHERE MaterialID = ? AND (MaterialPropertyID = ? OR MaterialPropertyID = ?) ORDER BY MaterialPropertyID", this.m_connection, this.m_transaction);
            selectCommand.Parameters.Add("MaterialID", OleDbType.Integer).Value = nMaterialID;
            // OleDb binds "?" placeholders by position, not by parameter name. That is why two
            // parameters can share the name "MaterialPropertyID", but their order must match the
            // placeholders: material, then 1, then 65.
            selectCommand.Parameters.Add("MaterialPropertyID", OleDbType.Integer).Value = 1;
            selectCommand.Parameters.Add("MaterialPropertyID", OleDbType.Integer).Value = 65;
            OleDbDataReader reader = selectCommand.ExecuteReader();
            while (reader.Read())
            {
                int nPropertyID = (int) reader["MaterialPropertyID"];
                switch (nPropertyID)
                {
                    case 1:
                        if (!Convert.IsDBNull(reader["DoubleValue"]))
                        {
                            strExtraInfo = ((double) reader["DoubleValue"]).ToString("0.00");
                        }
                        if (!Convert.IsDBNull(reader["ValueUOM"]))
                        {
                            // When DoubleValue is null but ValueUOM is present, strExtraInfo is
                            // still null here, and concatenation treats null as empty. The text
                            // then starts with a space, for example " kg".
                            strExtraInfo = strExtraInfo + " " + reader["ValueUOM"].ToString();
                        }
                        break;

                    default:
                        if (nPropertyID == 65)
                        {
                            // The separator is added only when row 1 already produced text. If
                            // TextValue is then null, the result ends with "; ".
                            if (strExtraInfo != null)
                            {
                                strExtraInfo = strExtraInfo + "; ";
                            }
                            if (!Convert.IsDBNull(reader["TextValue"]))
                            {
                                strExtraInfo = strExtraInfo + reader["TextValue"].ToString();
                            }
                        }
                        break;
                }
            }
            reader.Close();
            if (strExtraInfo != null)
            {
                bResult = true;
            }
            return bResult;
        }
    }
}
