/*
 * Stores equipment property values as rows of ActualEquipmentProperty. For custom properties not
 * yet defined, it first writes the definition and its drop-down choices. Initialize must run
 * first: it binds the connection, the transaction, an EquipLocalQuery and the two helper writers,
 * so every write shares one transaction. UpdateProperty resolves an ID and a name through
 * IsCustomProperty. IDs outside 1..447 are handled as custom, by name lookup, or by
 * InsertProjectCustomProperty when the name is null. Other IDs get their name from the local
 * query. An insert is then built holding only the columns that have values. DeleteRecord removes
 * every property row of a component.
 */
using System;
using System.Text;
using BelneLia.BatchPlus;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;


namespace BelneLia.BatchPlus.Equipment.Modification
{
	public class EquipmentMultiPropertySet : IEquipPropertySet
	{
		private OleDbConnection m_dbConnection;
        private OleDbTransaction m_dbTransaction;
		/// <summary>
		/// Name and ID lookups for both standard and custom properties, run inside the same
		/// transaction.
		/// </summary>
		private Equipment.Query.EquipLocalQuery m_localQuery;

        private EquipmentCustomPropertyPropertySet m_customPropertyTableSet;
        private EquipmentCustomPropertyDropDownSet m_customPropertyDropDownTable;

      
		/// <summary>
		/// Until this runs, all fields are null and every other method fails.
		/// </summary>
		public void Initialize(OleDbConnection dbConnection, OleDbTransaction dbTransaction, string strDataBankName)
		{
            m_dbConnection = dbConnection;
            m_dbTransaction = dbTransaction;

			m_localQuery = new Equipment.Query.EquipLocalQuery(m_dbConnection, m_dbTransaction);

            m_customPropertyTableSet = new EquipmentCustomPropertyPropertySet(m_dbConnection, m_dbTransaction);
            m_customPropertyDropDownTable = new EquipmentCustomPropertyDropDownSet(m_dbConnection, m_dbTransaction);
		}

        /// <summary>
        /// Creates no row; a component's property rows come only from UpdateProperty.
        /// </summary>
        public void NewRecord(Int32 nComponentID, string strNewName)
        {
        }

        public void NewRecord(Int32 nPlantID, Int32 nComponentID, string strNewName)
        {
        }

        /// <summary>
        /// Removes every property row of the component, standard and custom alike, within the
        /// transaction.
        /// </summary>
        public void DeleteRecord(Int32 nComponentID)
        {
            OleDbCommand cmdDelete = new OleDbCommand("DELETE FROM ActualEquipmentProperty WHERE ActualEquipmentID = ?", m_dbConnection);
            cmdDelete.Parameters.Add("ActualEquipmentID", OleDbType.Integer).Value = nComponentID;
            cmdDelete.Transaction = m_dbTransaction;
            cmdDelete.ExecuteNonQuery();
        }

        public void UpdateProperty(Int32 nComponentID, IProperty property)
        {         
            // A DBNull value writes nothing, so existing rows are neither replaced nor cleared.
            if (Convert.IsDBNull(property.PropertyValue))
            {
                return;
            }

            // -1 marks "no ID resolved". If it survives resolution, the property is dropped below.
            Int32 nProjectPropertyID = -1;
            string strPropertyName = null;
            object objPropertyValue = null;
            // When the custom path reports false, including a named custom property missing from
            // the database, the property is treated as standard and its own ID is used.
            if (!IsCustomProperty(property, out nProjectPropertyID, out strPropertyName, out objPropertyValue))
            {
                objPropertyValue = property.PropertyValue;
                nProjectPropertyID = property.PropertyID;

                // A missing standard name aborts the whole update. The message names the property
                // if it has a name, or else its ID.
                if (!m_localQuery.GetEquipPropertyName(nProjectPropertyID, out strPropertyName))
                {
                    StringBuilder oMessage = new StringBuilder();
                    oMessage.Append("Cannot find the property name in B+. ");
                    if (null != property.PropertyName)
                    {
                        oMessage.Append("Property Name: ");
                        oMessage.Append(property.PropertyName);
                    }
                    else
                    {
                        oMessage.Append("Property ID: ");
                        oMessage.Append(nProjectPropertyID.ToString());
                    }
                    throw new Exception(oMessage.ToString());
                }
            }

            // Reached, for example, when PropertyID equals CUSTOM_PROPERTY and the name is null.
            // InsertProjectCustomProperty then sets nothing, so the value is skipped silently.
            if (-1 == nProjectPropertyID)
            {
                return;
            }
            
            // Both strings start null, and C# concatenation treats null as empty. Each column name
            // and its ? marker are added together with their parameter, which keeps the positional
            // binding aligned.
            string columnNames = null;
            string columns = null;
            OleDbCommand insertCommand = new OleDbCommand();
            insertCommand.Connection = m_dbConnection;
            insertCommand.Transaction = m_dbTransaction;

            columnNames += "ActualEquipmentID";
            columns += "?";
            insertCommand.Parameters.Add("ActualEquipmentID", OleDbType.Integer).Value = nComponentID;           

            columnNames += ", EquipmentPropertyID";
            columns += ", ?";
            insertCommand.Parameters.Add("EquipmentPropertyID", OleDbType.Integer).Value = nProjectPropertyID;

            // The name column is written only when a non-empty name was resolved.
            if (null != strPropertyName && strPropertyName.Length > 0)
            {
                columnNames += ", PropertyName";
                columns += ", ?";
                insertCommand.Parameters.Add("PropertyName", OleDbType.VarChar).Value = strPropertyName;
            }

            // A non-empty string goes to TextValue and any other type to DoubleValue; an empty
            // string writes no value.
            if (objPropertyValue != null)
            {
                if (objPropertyValue.GetType() == typeof(string) && ((string)objPropertyValue).Length > 0)
                {
                    columnNames += ", TextValue";
                    columns += ", ?";
                    insertCommand.Parameters.Add("TextValue", OleDbType.VarChar).Value = objPropertyValue;
                }
                else if (objPropertyValue.GetType() != typeof(string))
                {
                    columnNames += ", DoubleValue";
                    columns += ", ?";
                    insertCommand.Parameters.Add("DoubleValue", OleDbType.Double).Value = objPropertyValue;
                }
            }

            // The unit is added only when it is non-empty.
            if (null != property.PropertyUOM && property.PropertyUOM.Length > 0)
            {
                columnNames += ", ValueUOM";
                columns += ", ?";
                insertCommand.Parameters.Add("ValueUOM", OleDbType.VarChar).Value = property.PropertyUOM;
            }

            // For a text value with a unit, this produces five columns (ActualEquipmentID,
            // EquipmentPropertyID, PropertyName, TextValue, ValueUOM) and five markers.
            insertCommand.CommandText = "INSERT INTO ActualEquipmentProperty (" + columnNames + ")  VALUES (" + columns + ")";
            insertCommand.ExecuteNonQuery(); 
        }

        /// <summary>
        /// The out values are always overwritten. A false result leaves ID -1 and a null value,
        /// which the caller replaces. A null name always returns true after
        /// InsertProjectCustomProperty. A non-null name must come with the CUSTOM_PROPERTY ID, or
        /// an exception is thrown. Its value is taken only when the name is found among custom
        /// properties.
        /// </summary>
        private bool IsCustomProperty(IProperty property, out Int32 nRealPropertyID, out string strPropertyNameOut, out object objValue)
        {
            bool bIsCustomProperty = false;
            nRealPropertyID = -1;
            strPropertyNameOut = property.PropertyName;
            objValue = null;

            // IDs 1 through 447 return false at once; for example, 447 stops here while 0 and 448
            // go on.
            if (property.PropertyID > 0 && property.PropertyID <= 447)
            {
                return bIsCustomProperty;
            }

            if (null == property.PropertyName)
            {
                InsertProjectCustomProperty(property, out nRealPropertyID, out strPropertyNameOut, out objValue);
                bIsCustomProperty = true;
            }
            else
            {
                if ((Int32)ENUM_EQUIPMENT_PROPERTY_ID.CUSTOM_PROPERTY != property.PropertyID)
                {
                    throw new Exception("undefined property found. Property ID: " + property.PropertyID.ToString());
                }
                
                bIsCustomProperty = m_localQuery.GetCustomPropertyIdByName(strPropertyNameOut, out nRealPropertyID);
                if (bIsCustomProperty)
                {
                    objValue = property.PropertyValue;
                }
            }

            return bIsCustomProperty;
        }
    
        /// <summary>
        /// With ID CUSTOM_PROPERTY it returns with ID -1 and writes nothing. Any other value must
        /// convert to a CustomProperty, or it throws. A stored definition with the same name that
        /// IsSame accepts is reused, and nothing is inserted. Otherwise an ID and a free name are
        /// chosen, and the definition and choices are inserted.
        /// </summary>
        private void InsertProjectCustomProperty(IProperty property, out Int32 nPropertyID, out string strPropertyNameOut, out object objValue)
        {
            nPropertyID = -1;
            strPropertyNameOut = null;
            objValue = null;
            CustomProperty customProperty = new CustomProperty();

            if ((Int32)ENUM_EQUIPMENT_PROPERTY_ID.CUSTOM_PROPERTY != property.PropertyID)
            {
                if (!CustomProperty.TryConvert(property.PropertyValue, ref customProperty))
                {
                    throw new Exception("undefined property found. PropertyId: " + property.PropertyID.ToString());
                }
                else
                {
                    objValue = customProperty.objPropertyValue;

                    CustomProperty customPropertyInDb;
                    if (m_localQuery.GetCustomProperty(customProperty.strPropertyName, out customPropertyInDb))
                    {                        
                        if (CustomProperty.IsSame(customProperty, customPropertyInDb))
                        {
                            nPropertyID = customPropertyInDb.nPropertyID;
                            strPropertyNameOut = customPropertyInDb.strPropertyName;
                            return;
                        }
                    }

                    // If the incoming ID is already taken, IDs are drawn from GUID hash codes
                    // until one is not -1, not 0 and not in 100001..1000000.
                    if (m_localQuery.IsCustomPropertyExisting(customProperty.nPropertyID))
                    {
                        do
                        {
                            nPropertyID = System.Guid.NewGuid().ToString().GetHashCode();
                        } while ( nPropertyID == -1 || nPropertyID == 0 || ( nPropertyID > 100000 && nPropertyID <= 1000000 ) );
                    }
                    else
                    {
                        // A free incoming ID is kept unchanged.
                        nPropertyID = customProperty.nPropertyID;                
                    }
                    strPropertyNameOut = customProperty.strPropertyName;

                    // A taken name gets a counter suffix: if "Temp" and "Temp(1)" exist, "Temp(2)"
                    // is used. This also happens when the name matched but IsSame rejected the
                    // stored definition.
                    int nOffset = 1;
                    while(m_localQuery.GetCustomProperty(strPropertyNameOut,out customPropertyInDb)) //We need to get a new name
                    {                        
                         strPropertyNameOut = customProperty.strPropertyName + "(" + nOffset.ToString() + ")";
                         ++nOffset;
                    }

                    // The definition goes in before its choices. Both use the shared transaction,
                    // so a later failure can be rolled back by the caller.
                    m_customPropertyTableSet.InsertData(nPropertyID, strPropertyNameOut, customProperty.nValidationRule);
                    m_customPropertyDropDownTable.InsertData(nPropertyID, customProperty.strChoices);
                }
            }
        }
	}
}
