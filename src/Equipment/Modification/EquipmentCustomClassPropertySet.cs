/*
 * Saves a complete custom equipment class. It first inserts the CustomEquipmentClass row with just
 * the ID and name, then sets each remaining column with its own UPDATE. Finally it writes the
 * class's property links and drop-down entries through two helper writers built on the same
 * connection and transaction. The insert has to come first, since every UPDATE targets the row it
 * creates.
 */
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCustomClassPropertySet
    {
        #region Member

        OleDbConnection m_connection;
        OleDbTransaction m_transaction;

        private EquipmentCustomClassPropertyAssociationPropertySet
            m_equipmentCustomClassPropertyAssociationPropertySet;
        private EquipmentCustomClassDropDownPropertySet
            m_equipmentCustomClassDropDownPropertySet;

        #endregion

        #region Constructor

        /// <summary>
        /// The helper writers are created here with the same connection and transaction, so all
        /// writes for a class run on that one pair.
        /// </summary>
        public EquipmentCustomClassPropertySet(OleDbConnection connection,
            OleDbTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;

            m_equipmentCustomClassPropertyAssociationPropertySet
                = new EquipmentCustomClassPropertyAssociationPropertySet(
                connection, transaction);
            m_equipmentCustomClassDropDownPropertySet
                = new EquipmentCustomClassDropDownPropertySet(
                connection, transaction);
        }

        #endregion

        #region Method

        /// <summary>
        /// The ID and name come from the parameters, not from customEquipmentClass, so a caller can
        /// store the class under a replaced ID or a suffixed name, as CheckCustomClass does.
        /// </summary>
        public void SaveCustomEquipmentClass(int nClassID,
            string strClassName,
            CustomEquipmentClass customEquipmentClass)
        {
            // insert equip class
            OleDbCommand commandEquipClass = new OleDbCommand();
            // Parameters are added in the order of the column list, ID then name, to match the two
            // ? markers.
            OleDbParameter parameter
                 = commandEquipClass.Parameters.Add(
                 EquipDatabaseConstant.CUSTOMCLASS_CLASSID_FIELD,
                 OleDbType.Integer);
            parameter.Value = nClassID;
            parameter
                 = commandEquipClass.Parameters.Add(
                 EquipDatabaseConstant.CUSTOMCLASS_CLASSNAME_FIELD,
                 OleDbType.VarChar);
            parameter.Value = strClassName;
            string strInsert
                = "INSERT INTO " + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_TABLE
                + " (" + EquipDatabaseConstant.CUSTOMCLASS_CLASSID_FIELD + ", "
                + EquipDatabaseConstant.CUSTOMCLASS_CLASSNAME_FIELD
                + ") VALUES (?, ?)";
            commandEquipClass.Connection = m_connection;
            commandEquipClass.Transaction = m_transaction;
            commandEquipClass.CommandText = strInsert;
            commandEquipClass.ExecuteNonQuery();

            // Text columns are written only when non-empty; otherwise they stay as the insert left
            // them.
            if (null != customEquipmentClass.strEquipmentType
                && customEquipmentClass.strEquipmentType.Length > 0)
            {
                UpdateField(EquipDatabaseConstant.CUSTOMCLASS_EQUIPTYPE_FIELD,
                    customEquipmentClass.strEquipmentType, nClassID);
            }

            if (null != customEquipmentClass.strCapacitySizingBasis
                && customEquipmentClass.strCapacitySizingBasis.Length > 0)
            {
                UpdateField(EquipDatabaseConstant.CUSTOMCLASS_CAPACITYSIZINGBASIS_FIELD,
                    customEquipmentClass.strCapacitySizingBasis, nClassID);
            }

            if (null != customEquipmentClass.strDescription
                && customEquipmentClass.strDescription.Length > 0)
            {
                UpdateField(EquipDatabaseConstant.CUSTOMCLASS_DESCRIPTION_FIELD,
                    customEquipmentClass.strDescription, nClassID);
            }

            // Numeric values, including base cost, base year and cost exponent, are written
            // unconditionally, so a zero base capacity is stored as zero.
            UpdateField(EquipDatabaseConstant.CUSTOMCLASS_BASECAPACITY_FIELD,
                    customEquipmentClass.nBaseCapacity, nClassID);

            if (null != customEquipmentClass.strBaseCapacityUOM
                && customEquipmentClass.strBaseCapacityUOM.Length > 0)
            {
                UpdateField(EquipDatabaseConstant.CUSTOMCLASS_BASECAPACITYUOM_FIELD,
                    customEquipmentClass.strBaseCapacityUOM, nClassID);
            }

            UpdateField(EquipDatabaseConstant.CUSTOMCLASS_BASECOST_FIELD,
                    customEquipmentClass.nBaseCost, nClassID);

            if (null != customEquipmentClass.strBaseCostUOM
                && customEquipmentClass.strBaseCostUOM.Length > 0)
            {
                UpdateField(EquipDatabaseConstant.CUSTOMCLASS_BASECOSTUOM_FIELD,
                    customEquipmentClass.strBaseCostUOM, nClassID);
            }

            UpdateField(EquipDatabaseConstant.CUSTOMCLASS_BASEYEAR_FIELD,
                    customEquipmentClass.nBaseYear, nClassID);
            UpdateField(EquipDatabaseConstant.CUSTOMCLASS_COSTEXPONENT_FIELD,
                    customEquipmentClass.nCostExponent, nClassID);

            // A null propertyAssociation or dropDownInfo array makes the corresponding helper
            // return without writing.
            m_equipmentCustomClassPropertyAssociationPropertySet.SavePropertyAssociation(
                nClassID, customEquipmentClass.propertyAssociation);

            m_equipmentCustomClassDropDownPropertySet.SaveCustomClassDropDownInfo(
                nClassID, customEquipmentClass.dropDownInfo);
        }

        /// <summary>
        /// Sets one column of the class row. The column name is concatenated into the SQL, so
        /// callers pass only EquipDatabaseConstant names; the value goes as an OleDbType.Variant
        /// parameter and the class ID as the second positional parameter.
        /// </summary>
        private void UpdateField(string strFieldToUpdate,
            object objValue, int nClassID)
        {
            // Each call runs a separate UPDATE, so saving a class touches its row once for each
            // field that is written.
            string strUpdate
                = "UPDATE " + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_TABLE
                + " SET " + strFieldToUpdate + " = ?"
                + " WHERE " + EquipDatabaseConstant.CUSTOMCLASS_CLASSID_FIELD + " = ?";

            OleDbCommand commandUpdate = new OleDbCommand(strUpdate,
                m_connection, m_transaction);
            OleDbParameter parameter
                 = commandUpdate.Parameters.Add(
                 strFieldToUpdate,
                 OleDbType.Variant);
            parameter.Value = objValue;
            parameter
                 = commandUpdate.Parameters.Add(
                 EquipDatabaseConstant.CUSTOMCLASS_CLASSID_FIELD,
                 OleDbType.Integer);
            parameter.Value = nClassID;
            commandUpdate.ExecuteNonQuery();
        }

        #endregion
    }
}
