/*
 * Inserts the definition row of a custom equipment property, made of its ID, its name and its
 * validation rule, on the connection and transaction supplied at construction. The protected
 * constructor keeps the same three-value insert while changing the target table. It is called once
 * per property definition, ahead of the choice rows that share its ID.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus;
using BelneLia.BatchPlus.Equipment.Query;


namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCustomPropertyPropertySet
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        private string m_strInsert;

        public EquipmentCustomPropertyPropertySet(OleDbConnection connection, OleDbTransaction transaction)
            : this(connection, transaction, "INSERT INTO CustomEquipmentProperty (EquipmentPropertyID, PropertyName, ValidationRule) VALUES (?, ?, ?)")
        {
        }

        /// <summary>
        /// For the same definition row in another table: the insert takes the ID, the name and the
        /// rule in this order.
        /// </summary>
        protected EquipmentCustomPropertyPropertySet(OleDbConnection connection, OleDbTransaction transaction, string strInsert)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
            this.m_strInsert = strInsert;
        }

        /// <summary>
        /// An empty or null name writes no row and raises no error. The ID and the rule are passed
        /// through unchecked.
        /// </summary>
        public void InsertData(Int32 nPropertyID, string strPropertyName, Int32 nValidationRule)
        {
            if (null == strPropertyName || 0 == strPropertyName.Length)
            {
                return;
            }
            // OLE DB binds ? markers by position, so the three Parameters.Add calls must stay in
            // the column order of m_strInsert.
            OleDbCommand cmd = new OleDbCommand(m_strInsert, m_connection, m_transaction);
            cmd.Parameters.Add("EquipmentPropertyID", OleDbType.Integer).Value = nPropertyID;
            cmd.Parameters.Add("PropertyName", OleDbType.VarChar).Value = strPropertyName;
            cmd.Parameters.Add("ValidationRule", OleDbType.Integer).Value = nValidationRule;
            cmd.ExecuteNonQuery();           
        }
    }
}
