/*
 * Stores per-material property values as ActualMaterialProperty rows, one row per material and
 * property, and registers project custom properties on demand. UpdateProperty uses
 * IsCustomProperty to sort an incoming property into built-in or custom. A nameless custom
 * property carries a whole definition in its value, which InsertProjectCustomProperty writes to
 * the custom property and drop-down tables before the value row is inserted. Initialize must be
 * called first, because it builds the local query and the two custom-table writers on the caller's
 * connection and transaction.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;
using BelneLia.BatchPlus.Material.Query;
using BelneLia.BatchPlus.Material.Modification;

namespace BelneLia.BatchPlus {
	public class ActualMaterialPropertySet : IPropertySet
	{
		private OleDbConnection		m_dbConnection;
		private OleDbTransaction	m_dbTransaction;

		private MaterialLocalQuery	m_localQuery;
	
		private MaterialCustomPropertyPropertySet		m_customPropertyTableSet;
		private MaterialCustomPropertyDropDownSet		m_customPropertyDropDownTable;

	    private const string STR_TABLE_NAME     = "ActualMaterialProperty";
		private const string STR_MATERIAL_ID_FIELD		= "MaterialID";
		private const string STR_PROPERTY_ID_FIELD		= "MaterialPropertyID";
		private const string STR_DOUBLE_VALUE_FIELD		= "DoubleValue";
		private const string STR_TEXT_VALUE_FIELD			= "TextValue";
		private const string STR_INTEGER_VALUE_FIELD	= "IntegerValue";
		private const string STR_VALUE_UOM_FIELD			= "ValueUOM";
        
		private const string STR_CUSTOM_TABLE_NAME       = "CustomMaterialProperty";
		private const string STR_CUSTOM_PROPERTY_ID      = "MaterialPropertyID";
		private const string STR_CUSTOM_PROPERTY_NAME    = "PropertyName";

		public void Initialize(OleDbConnection dbConnection, 
									 OleDbTransaction dbTransaction,
									 string strDataBankName)
		{
			m_dbConnection = dbConnection;
			m_dbTransaction = dbTransaction;
			
			m_localQuery = new MaterialLocalQuery(m_dbConnection, m_dbTransaction);
            
			m_customPropertyTableSet = new MaterialCustomPropertyPropertySet(m_dbConnection, m_dbTransaction);
			m_customPropertyDropDownTable = new MaterialCustomPropertyDropDownSet(m_dbConnection, m_dbTransaction);
		}

		public void NewRecord(int nComponentID, string strNewName)
		{
            
        }
		
		public void DeleteRecord(int nComponentID)
		{
			string strComponentID = MaterialPropertyStringTable.GetMaterialPropertyName(MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID);

			OleDbCommand cmdMaterialPropertyDelete = new OleDbCommand("DELETE FROM " + STR_TABLE_NAME + " WHERE " + strComponentID + " = ?", m_dbConnection);
			cmdMaterialPropertyDelete.Parameters.Add(strComponentID, OleDbType.Integer).Value = nComponentID;
			cmdMaterialPropertyDelete.Transaction = m_dbTransaction;

			cmdMaterialPropertyDelete.ExecuteNonQuery();
		}

		public void UpdateProperty(int nComponentID, IProperty property)
		{
			// A DBNull value writes no row at all.
			if (Convert.IsDBNull(property.PropertyValue)) {
				return;
			}

			int nRealPropertyID = -1;
			string strRealPropertyName = null;
			object realPropertyValue = null;

			// For a property that is not custom, its own ID and value are used, and the ID must
			// resolve to a project property name. Otherwise the method throws, naming the property
			// (or its ID when it has no name) and the material.
			if (!IsCustomProperty(property, out nRealPropertyID, out strRealPropertyName, out realPropertyValue)) {
				realPropertyValue = property.PropertyValue;
				nRealPropertyID = property.PropertyID;
				if (!m_localQuery.GetMaterialPropertyName(nRealPropertyID, out strRealPropertyName)) {
					string strMaterialName = m_localQuery.GetMaterialName(nComponentID);
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					if (property.PropertyName != null)  {
						sb.Append("The property ");
						sb.Append(property.PropertyName.ToString());
					} else {
						sb.Append("Undifined property ID: ");
						sb.Append(property.PropertyID.ToString());
					}
					sb.Append(" for material ");
					sb.Append(strMaterialName.ToString());
					sb.Append(" is not in the project.");
					throw new Exception(sb.ToString());
				}
			}


			// For example, a nameless property whose ID lies outside 1 to 922 and is not
			// CUSTOM_PROPERTY_MIN_ID is reported as custom with ID -1, and it ends here without a
			// row.
			if (nRealPropertyID == -1) {
				return;
			}

			string strField = null;
			string strQ = null;
			OleDbCommand cmdMaterialPropertyInsert = new OleDbCommand();
			cmdMaterialPropertyInsert.Connection = m_dbConnection;
			cmdMaterialPropertyInsert.Transaction = m_dbTransaction;

			// strField and strQ start as null, and concatenating onto null gives just the appended
			// text. The lists therefore start as "MaterialID" and "?" and grow in step with the
			// parameters, which OLE DB binds by position.
			strField += STR_MATERIAL_ID_FIELD;
			strQ += "?";
			cmdMaterialPropertyInsert.Parameters.Add(STR_MATERIAL_ID_FIELD, OleDbType.Integer).Value = nComponentID;
			strField += ", " + STR_PROPERTY_ID_FIELD;
			strQ += ", ?";
			cmdMaterialPropertyInsert.Parameters.Add(STR_PROPERTY_ID_FIELD, OleDbType.Integer).Value = nRealPropertyID;

			// Strings go to TextValue and every other non-null value goes to DoubleValue. A null
			// value leaves both columns out, so the row holds only the IDs and perhaps the unit.
			if (null != realPropertyValue) {
				if (realPropertyValue.GetType() == typeof(System.String)) {
					strField += ", " + STR_TEXT_VALUE_FIELD;
					strQ += ", ?";
					cmdMaterialPropertyInsert.Parameters.Add(STR_TEXT_VALUE_FIELD, OleDbType.VarChar).Value = realPropertyValue;
				} else {
					strField += ", " + STR_DOUBLE_VALUE_FIELD;
					strQ += ", ?";
					cmdMaterialPropertyInsert.Parameters.Add(STR_DOUBLE_VALUE_FIELD, OleDbType.Double).Value = realPropertyValue;
				}
			}

			if (null != property.PropertyUOM) {
				strField += ", " + STR_VALUE_UOM_FIELD;
				strQ += ", ?";
				cmdMaterialPropertyInsert.Parameters.Add(STR_VALUE_UOM_FIELD, OleDbType.VarChar).Value = property.PropertyUOM;
			}
	
			cmdMaterialPropertyInsert.CommandText = "INSERT INTO " + STR_TABLE_NAME + " (" + strField + ") " + " VALUES (" + strQ + ")";
			
			cmdMaterialPropertyInsert.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns true for a custom property and fills in the real ID, name and value to store. On
		/// false the caller falls back to the property's own ID and value.
		/// </summary>
		private Boolean IsCustomProperty(IProperty property, out int nRealPropertyID, out string strPropertyNameOut, out object objValue) 
		{
			Boolean isCustom = false;
			nRealPropertyID = -1;
			strPropertyNameOut = property.PropertyName;
			objValue = null;

			// IDs 1 through 922 are taken as built-in and are never treated as custom.
			if (property.PropertyID >= 1 && property.PropertyID <= 922) {
				return isCustom;
			}

			// A nameless property outside that range is handled as a new custom-property
			// definition and is always reported as custom.
			if (property.PropertyName == null) {
				InsertProjectCustomProperty(property, out nRealPropertyID, out strPropertyNameOut, out objValue);
				isCustom = true;
			} else {
				// A named custom property must carry exactly CUSTOM_PROPERTY_MIN_ID; any other ID
				// outside 1 to 922 throws.
				if (property.PropertyID != MaterialPropertyConst.CUSTOM_PROPERTY_MIN_ID) {
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Undefined property found. Property ID: ");
					sb.Append(property.PropertyID.ToString());
					if (property.PropertyName != null) {
						sb.Append("Property Name: ");
						sb.Append(property.PropertyName.ToString());
					}
					throw new Exception(sb.ToString());
				}
				// An unknown name yields false, and the caller then treats the property as
				// built-in.
				isCustom = m_localQuery.GetCustomPropertyIdByName(strPropertyNameOut, out nRealPropertyID);
				if (isCustom == true) {
					objValue = property.PropertyValue;
				}
			}


			return isCustom;
		}
		private void InsertProjectCustomProperty(IProperty property, out int nPropertyID,  out string strPropertyNameOut, out object objValue) 
		{
			nPropertyID = -1;
			strPropertyNameOut = null;
			objValue = null;

			if (MaterialPropertyConst.CUSTOM_PROPERTY_MIN_ID != property.PropertyID)
				return;

			CustomProperty cp = new CustomProperty();

			// The value must convert to a CustomProperty or the method throws. The definition's
			// own value becomes the value to store.
			if (!CustomProperty.TryConvert(property.PropertyValue, ref cp)) {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("undefined property found. Property ID: ");
				sb.Append(property.PropertyID.ToString());
				if (property.PropertyName != null) {
					sb.Append("Property Name: ");
					sb.Append(property.PropertyName.ToString());
				}
				throw new Exception(sb.ToString());
			}

			objValue = cp.objPropertyValue;

			CustomProperty tempCP;
			// An existing property with the same name that CustomProperty.IsSame judges equal is
			// reused as it is, and nothing is inserted.
			if (m_localQuery.GetCustomProperty(cp.strPropertyName, out tempCP)) {
				if (CustomProperty.IsSame(cp, tempCP)) {
					nPropertyID = tempCP.nPropertyID;
					strPropertyNameOut = tempCP.strPropertyName;
					return;
				}
			}

			// The definition's own ID is kept unless it is already taken. A taken ID is replaced
			// by the hash of a new GUID string, retried until it is not -1, not 0 to 100000 and
			// not above 1000000, so it lands in 100001 to 1000000 or below -1.
			if (m_localQuery.IsCustomPropertyExisting(cp.nPropertyID)) {
				do {
					nPropertyID = System.Guid.NewGuid().ToString().GetHashCode();
				} while (nPropertyID == -1 
					     || nPropertyID == 0 
						 || (nPropertyID >= 0 && nPropertyID < 100001) 
						 || (nPropertyID > 1000000));
			} else {
				nPropertyID = cp.nPropertyID;
			}
            
			strPropertyNameOut = cp.strPropertyName;
			// Each attempt appends a counter to the original name. If "Density" and "Density(1)"
			// exist, the loop tries "Density(1)" and then settles on "Density(2)".
			int nCount = 1;
			while (m_localQuery.GetCustomProperty(strPropertyNameOut, out tempCP)) {
				strPropertyNameOut = cp.strPropertyName + "(" + nCount.ToString() + ")";
				++nCount;
			}

			// The property row and its drop-down choices are both written under the chosen ID.
			m_customPropertyTableSet.InsertData(nPropertyID, strPropertyNameOut, cp.nValidationRule);
			m_customPropertyDropDownTable.InsertData(nPropertyID, cp.strChoices);
		}
	}

}
