/*
 * Writes the common row of an equipment record in ActualEquipmentCommon. NewRecord inserts the ID
 * and name, optionally with the plant, and DeleteRecord removes the row. UpdateProperty sets one
 * column per call, chosen by mapping the property ID through EquipCommonPropertyStringTable.
 * Initialize has to run first: it stores the connection and transaction and builds the custom
 * class query and writer on the same pair. For the class property, CheckCustomClass turns the
 * incoming value into a class ID before the UPDATE, which can first insert a whole new custom
 * class through EquipmentCustomClassPropertySet.
 */
using System;
using System.Data.OleDb;
using System.Data;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Equipment.Query;

namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCommonPropertySet : IEquipPropertySet
    {
        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        private CustomClassTableQuery m_customClassTableQuery;
        private EquipmentCustomClassPropertySet m_equipmentCustomClassPropertySet;

        #region IEquipPropertySet Members

        public void Initialize(
            OleDbConnection dbConnection,
            OleDbTransaction dbTransaction,
            string strDataBankName)
        {
            m_connection = dbConnection;
            m_transaction = dbTransaction;

            m_customClassTableQuery = new CustomClassTableQuery(
                dbConnection, dbTransaction);
            m_equipmentCustomClassPropertySet = new EquipmentCustomClassPropertySet(
                dbConnection, dbTransaction);
        }

        public void NewRecord(
            int nComponentID,
            string strNewName)
        {
            // Inserts a row with only the ID and the BPTag name; the other columns are not set by
            // this insert and are filled later by UpdateProperty.
            OleDbCommand command = new OleDbCommand("INSERT INTO ActualEquipmentCommon"
                + " (ActualEquipmentID,BPTag)" +
                " VALUES (?, ?)", m_connection, m_transaction);
            OleDbParameter parameter
                 = command.Parameters.Add(
                 "ActualEquipmentID", OleDbType.Integer);
            parameter.Value = nComponentID;
            parameter = command.Parameters.Add(
                "BPTag", OleDbType.VarChar);
            parameter.Value = strNewName;
            command.ExecuteNonQuery();
        }

        public void NewRecord(
            int nPlantID,
            int nComponentID,
            string strNewName)
        {
            OleDbCommand command = new OleDbCommand("INSERT INTO ActualEquipmentCommon"
                + " (ActualEquipmentID,BPTag,PlantID)" +
                " VALUES (?, ?, ?)", m_connection, m_transaction);
            OleDbParameter parameter
                 = command.Parameters.Add(
                 "ActualEquipmentID", OleDbType.Integer);
            parameter.Value = nComponentID;
            parameter = command.Parameters.Add(
                "BPTag", OleDbType.VarChar);
            parameter.Value = strNewName;
            parameter = command.Parameters.Add(
                "PlantID", OleDbType.Integer);
            parameter.Value = nPlantID;
            command.ExecuteNonQuery();
        }

        public void DeleteRecord(int nComponentID)
        {
            OleDbCommand command = new OleDbCommand("DELETE"
                + " FROM ActualEquipmentCommon"
                + " WHERE ActualEquipmentID = ?"
                , m_connection, m_transaction);
            OleDbParameter parameter
                = command.Parameters.Add(
                "ActualEquipmentID", OleDbType.Integer);
            parameter.Value = nComponentID;
            command.ExecuteNonQuery();
        }

        public void UpdateProperty(int nComponentID, IProperty property)
        {
            if (Convert.IsDBNull(property.PropertyValue))
            {
                return;
            }

            // Property ID 423 maps to the PlantID column, which this method never changes; the
            // plant is written only by the three-argument NewRecord.
            if (423 == property.PropertyID)
            {
                return;
            }

            string strPropertyName = EquipCommonPropertyStringTable.GetPropertyName(
                property.PropertyID);
            // IDs outside 421 to 442 are not common-table properties and are ignored.
            if (strPropertyName == null)
            {
                return;
            }

            object objRealValue = property.PropertyValue;
            {
                String sValue = property.PropertyValue as String;
                // An empty string is skipped rather than written, so a text column cannot be
                // cleared through this method.
                if (sValue != null && sValue.Length == 0)
                {
                    return;
                }
            }

            // For the class property the value may be a class ID or a CustomEquipmentClass;
            // CheckCustomClass replaces it with the ID to store.
            if (EquipPropertyConst.EQUIPMENT_PROPERTY_CAPABILITY_ID == property.PropertyID)
            {
                CheckCustomClass(property, out objRealValue);
            }

            // The column name is concatenated into the SQL, but it can only come from the fixed
            // strTable entries.
            OleDbCommand command = new OleDbCommand("UPDATE ActualEquipmentCommon"
                + " SET " + strPropertyName + " = ?"
                + " WHERE ActualEquipmentID = ?"
                , m_connection, m_transaction);
            // The type test looks at the original PropertyValue, not objRealValue: a bool is sent
            // as OleDbType.Boolean, anything else as Variant.
            if (property.PropertyValue.GetType() != typeof(bool))
            {
                OleDbParameter parameter
                    = command.Parameters.Add(strPropertyName, OleDbType.Variant);
                parameter.Value = objRealValue;
            }
            else
            {
                OleDbParameter parameter
                    = command.Parameters.Add(strPropertyName, OleDbType.Boolean);
                parameter.Value = objRealValue;
            }

            // OleDb binds ? markers by position, so this ID parameter must be added after the
            // value parameter to match the WHERE clause.
            OleDbParameter parameterID
                 = command.Parameters.Add(
                 "ActualEquipmentID", OleDbType.Integer);
            parameterID.Value = nComponentID;

            command.ExecuteNonQuery();
        }

        #endregion

        #region Method

        /// <summary>
        /// Sets objRealValue to the class ID that the common row should hold. Values that do not
        /// convert to CustomEquipmentClass are treated as integer IDs. For a CustomEquipmentClass,
        /// an existing class with the same name and identical contents is reused; otherwise a new
        /// custom class is saved under a free ID and a unique name.
        /// </summary>
        public void CheckCustomClass(IProperty property, out object objRealValue)
        {
            objRealValue = null;
            CustomEquipmentClass propertyValue = default(CustomEquipmentClass);
            if (!CustomEquipmentClass.TryConvert(property.PropertyValue, ref propertyValue))
            {
                // Convert.ToInt32 throws if the value cannot be converted to an int. IDs 1 to 182
                // pass through unchanged; any other number, e.g. 500, is accepted only when
                // IsCustomClassIdDuplicated(500) returns true, and otherwise the method throws.
                if (Convert.ToInt32(property.PropertyValue) >= 1
                    && Convert.ToInt32(property.PropertyValue) <= 182)
                {
                    // property value is normal equipment class ID
                    objRealValue = property.PropertyValue;
                    return;
                }
                else
                {
                    // property value may be custom class ID
                    int nClassID = Convert.ToInt32(property.PropertyValue);
                    if (!m_customClassTableQuery.IsCustomClassIdDuplicated(nClassID))
                    {
                        // not duplicated, throw exception
                        throw new Exception(
                        "Cannot recognize the class id. Class ID: "
                        + property.PropertyValue.ToString());
                    }
                    // duplicated, may be it's an existent custom class
                    objRealValue = nClassID;
                    return;
                }
            }

            // get custom class value
            CustomEquipmentClass result;
            bool bCheckResult = m_customClassTableQuery.GetCustomClass(
                propertyValue.strClassName, out result);
            // A same-named class that IsSame finds different is not reused; it falls through to
            // creating a new class under a suffixed name.
            if (bCheckResult)
            {
                bCheckResult = CustomEquipmentClass.IsSame(result, propertyValue);
                if (bCheckResult)
                {
                    objRealValue = result.nClassID;
                }
            }

            if (!bCheckResult)
            {
                // No same class, need add a new one
                int nClassID;
                nClassID = propertyValue.nClassID;
                bCheckResult = m_customClassTableQuery.IsCustomClassIdDuplicated(
                    nClassID);
                // When the incoming ID is already taken, a new one is drawn from a GUID string's
                // hash code and redrawn while it is -1, 0 or within 100001 to 1000000.
                if (bCheckResult)
                {
                    do
                    {
                        // Generate new ID
                        nClassID = Guid.NewGuid().ToString().GetHashCode();
                    }
                    while ((-1 == nClassID) || (0 == nClassID)
                        || (nClassID >= 100001
                        && nClassID <= 1000000));
                }

                // Generate unique class name
                string strNewName = propertyValue.strClassName;
                int nCount = 1;
                // Appends (1), (2) and so on to the original name until GetCustomClass finds no
                // class with it; e.g. with "Mixer" and "Mixer(1)" stored, the new class is named
                // "Mixer(2)".
                while (m_customClassTableQuery.GetCustomClass(strNewName,
                    out result))
                {
                    // The name already exist, generate new name
                    strNewName = propertyValue.strClassName
                        + "(" + nCount.ToString() + ")";
                    ++nCount;
                }

                // Save the new custom class
                m_equipmentCustomClassPropertySet.SaveCustomEquipmentClass(
                    nClassID, strNewName, propertyValue);

                // objRealValue
                objRealValue = nClassID;
            }
        }
        #endregion
    }
}
