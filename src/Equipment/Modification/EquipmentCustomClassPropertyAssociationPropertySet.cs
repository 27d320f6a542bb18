/*
 * Links properties to a custom equipment class by inserting one
 * CustomEquipmentClassPropertyAssociation row per association. Property IDs from 1 to 447 are
 * stored as given; any other ID marks a custom property. A custom property is matched by name
 * against the existing ones and reused when IsSame holds. Otherwise it is first inserted as a new
 * custom property, with its drop-down choices, under a free ID and a unique name, and then linked.
 * All helpers share the connection and transaction given to the constructor.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Equipment.Query;

namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCustomClassPropertyAssociationPropertySet
    {
        #region Member

        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        private EquipLocalQuery m_equipLocalQuery;
        private EquipmentCustomPropertyPropertySet m_customPropertyTableSet;
        private EquipmentCustomPropertyDropDownSet m_customPropertyDropDownTable;

        #endregion

        public EquipmentCustomClassPropertyAssociationPropertySet(OleDbConnection connection,
            OleDbTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;

            m_equipLocalQuery = new EquipLocalQuery(
                connection, transaction);
            m_customPropertyTableSet = new EquipmentCustomPropertyPropertySet(
				connection, transaction);
            m_customPropertyDropDownTable = new EquipmentCustomPropertyDropDownSet(
				connection, transaction);
        }

        /// <summary>
        /// A null array writes nothing and returns at once.
        /// </summary>
        public void SavePropertyAssociation(int nClassID,
            CustomEquipmentClassPropertyAssociation[] propertyAssociation)
        {
            if (null == propertyAssociation)
            {
                return;
            }

            string strInsert;

            foreach (CustomEquipmentClassPropertyAssociation property in propertyAssociation)
            {
                // A fresh command for each association; its connection, transaction and text are
                // set only after all parameters are known.
                OleDbCommand command = new OleDbCommand();

                string strField = EquipDatabaseConstant
                    .CUSTOMCLASS_PROPERTYASSOCIATION_CLASSID_FIELD + ", "
                    + EquipDatabaseConstant
                    .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD;

                // The class ID is added first and the property ID second, matching the column
                // order in strField, because OleDb binds ? markers by position.
                OleDbParameter parameter
                     = command.Parameters.Add(
                     EquipDatabaseConstant.CUSTOMCLASS_PROPERTYASSOCIATION_CLASSID_FIELD,
                     OleDbType.Integer);
                parameter.Value = nClassID;

                // Example: 447 is linked directly as a standard property, while 0, -5 or 448 go
                // through the custom property lookup.
                if (property.nEquipmentPropertyID <= 0
                    || property.nEquipmentPropertyID >= 448)
                {
                    // custom property, check
                    CustomProperty customProperty;
                    // The lookup is by the custom property's name; a match counts only if IsSame
                    // also finds it identical, and then the stored property's ID is linked instead
                    // of the incoming one.
                    bool bCheckResult = m_equipLocalQuery.GetCustomProperty(
                        property.customProperty.strPropertyName, out customProperty);
                    if (bCheckResult)
                    {
                        bCheckResult = CustomProperty.IsSame(property.customProperty,
                            customProperty);
                        if (bCheckResult)
                        {
                            parameter
                                 = command.Parameters.Add(
                                 EquipDatabaseConstant
                                 .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD,
                                 OleDbType.Integer);
                            parameter.Value = customProperty.nPropertyID;
                        }
                    }

                    if (!bCheckResult)
                    {
                        // No same property, need add a new one
                        int nPropertyID = property.nEquipmentPropertyID;
                        bCheckResult = m_equipLocalQuery.IsCustomPropertyExisting(
                            nPropertyID);
                        // If the incoming ID already belongs to a custom property, a new one is
                        // drawn from a GUID string's hash code and redrawn while it is -1, 0 or
                        // between 100001 and 1000000.
                        if (bCheckResult)
                        {
                            do
                            {
                                // Generate new ID
                                nPropertyID = Guid.NewGuid().ToString().GetHashCode();
                            }
                            while ((-1 == nPropertyID) || (0 == nPropertyID)
                                || (nPropertyID >= 100001
                                && nPropertyID <= 1000000));
                        }

                        // Generate unique property name
                        string strNewName = property.customProperty.strPropertyName;
                        int nCount = 1;
                        // The name gets (1), (2) and so on appended to the original until no
                        // custom property has it; e.g. "Speed" becomes "Speed(1)" when "Speed" is
                        // taken by a different property.
                        while (m_equipLocalQuery.GetCustomProperty(strNewName,
                            out customProperty))
                        {
                            // The name already exist, generate new name
                            strNewName = property.customProperty.strPropertyName
                                + "(" + nCount.ToString() + ")";
                            ++nCount;
                        }

                        // Save the new custom property
                        m_customPropertyTableSet.InsertData(nPropertyID,
                            strNewName,
                            property.customProperty.nValidationRule);
                        // The drop-down choices are stored under the same new ID as the property
                        // row inserted just before.
                        m_customPropertyDropDownTable.InsertData(nPropertyID,
                            property.customProperty.strChoices);

                        // Each path through the custom branch adds exactly one property ID
                        // parameter, so every row has its two base values.
                        parameter
                             = command.Parameters.Add(
                             EquipDatabaseConstant
                             .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD,
                             OleDbType.Integer);
                        parameter.Value = nPropertyID;
                    }
                }
                else
                {
                    // default property, insert data
                    parameter
                         = command.Parameters.Add(
                         EquipDatabaseConstant
                         .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD,
                         OleDbType.Integer);
                    parameter.Value = property.nEquipmentPropertyID;
                }

                // The UOM basis column and its third placeholder are added only for a non-empty
                // string.
                string strValues = "VALUES (?, ?)";
                if (null != property.strPropertyUOMBasis
                    && property.strPropertyUOMBasis.Length > 0)
                {
                    strField += ", " + EquipDatabaseConstant
                        .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYUOMBASIS_FIELD;
                    parameter
                         = command.Parameters.Add(
                         EquipDatabaseConstant
                         .CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYUOMBASIS_FIELD,
                         OleDbType.VarChar);
                    parameter.Value = property.strPropertyUOMBasis;
                    strValues = "VALUES (?, ?, ?)";
                }

                strInsert = "INSERT INTO "
                    + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_PROPERTYASSOCIATION_TABLE
                    + " (" + strField + ") " + strValues;

                command.Connection = m_connection;
                command.Transaction = m_transaction;
                command.CommandText = strInsert;
                command.ExecuteNonQuery();
            }
        }
    }
}
