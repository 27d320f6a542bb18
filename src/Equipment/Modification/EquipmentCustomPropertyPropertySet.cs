using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus;
using BelneLia.BatchPlus.Equipment.Query;


namespace BelneLia.BatchPlus.Equipment.Modification
{
    /// <summary>
    /// Writes the definition row of one custom equipment property on the shared connection and
    /// transaction.
    /// </summary>
    public class EquipmentCustomPropertyPropertySet
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        public EquipmentCustomPropertyPropertySet(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_transaction = transaction;
        }

        /// <summary>
        /// A null or empty name writes nothing, so callers must not rely on a row existing after
        /// this call.
        /// </summary>
        public void InsertData(Int32 nPropertyID, string strPropertyName, Int32 nValidationRule)
        {
            if (null == strPropertyName || 0 == strPropertyName.Length)
            {
                return;
            }
            OleDbCommand cmd = new OleDbCommand("INSERT INTO CustomEquipmentProperty (EquipmentPropertyID, PropertyName, ValidationRule) VALUES (?, ?, ?)", m_connection, m_transaction);
            cmd.Parameters.Add("EquipmentPropertyID", OleDbType.Integer).Value = nPropertyID;
            cmd.Parameters.Add("PropertyName", OleDbType.VarChar).Value = strPropertyName;
            cmd.Parameters.Add("ValidationRule", OleDbType.Integer).Value = nValidationRule;
            cmd.ExecuteNonQuery();           
        }
    }
}
