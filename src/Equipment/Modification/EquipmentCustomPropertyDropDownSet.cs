/*
 * Writes the drop-down choices of one custom equipment property as rows keyed by that property's
 * ID, one insert per choice. Every command runs on the connection and transaction given at
 * construction, so the rows commit or roll back with the caller's transaction. The protected
 * constructor lets a subclass send the same two-value insert to another table.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus;
using BelneLia.BatchPlus.Equipment.Query;



namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCustomPropertyDropDownSet
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;
        /// <summary>
        /// Positional OLE DB SQL with two ? markers, bound by parameter order rather than by name,
        /// so the ID must be added before the choice.
        /// </summary>
        private string m_strInsert;

        public EquipmentCustomPropertyDropDownSet(OleDbConnection connection, OleDbTransaction transaction)
            : this(connection, transaction, "INSERT INTO CustomEquipmentPropertyDropDown (EquipmentPropertyID, PropertyDropDownChoices) VALUES (?, ?)")
        {
        }

        /// <summary>
        /// For the same choice rows in another table: the insert takes the ID and the choice in
        /// this order.
        /// </summary>
        protected EquipmentCustomPropertyDropDownSet(OleDbConnection connection, OleDbTransaction transaction, string strInsert)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
            this.m_strInsert = strInsert;
        }

        /// <summary>
        /// A null array writes nothing. Null or empty entries are skipped, and duplicate entries
        /// each get a row, so {"A", "", null, "A"} writes two rows for "A".
        /// </summary>
        public void InsertData(Int32 nPropertyId, string[] strChoices)
        {
            if (null == strChoices)
            {
                return;
            }
            string commandText = m_strInsert;
            foreach (string strChoice in strChoices)
            {
                if (null != strChoice && 0 != strChoice.Length)
                {
                    // A fresh command per choice keeps each insert's two parameters separate from
                    // the previous one.
                    OleDbCommand cmd = new OleDbCommand(commandText, m_connection, m_transaction);
                    cmd.Parameters.Add("EquipmentPropertyID", OleDbType.Integer).Value = nPropertyId;
                    cmd.Parameters.Add("PropertyDropDownChoices", OleDbType.VarChar).Value = strChoice;
                    cmd.ExecuteNonQuery();
                }
            }

        }
    }
}
