/*
 * Writes rows of the ActualMaterialCommon table, one per material, inside the caller's OLE DB
 * connection and transaction. Initialize must run first, because the insert, delete and update
 * methods all build their commands on the stored connection and transaction. Column names are not
 * fixed here; they come from MaterialPropertyStringTable for each property ID.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus {

public class ActualMaterialCommonPropertySet : IPropertySet
{
	private OleDbConnection m_dbConnection;
	private OleDbTransaction m_dbTransaction;

    private const string STR_TABLE_NAME = "ActualMaterialCommon";

    /// <summary>
    /// strDataBankName is not used; only the connection and transaction are kept.
    /// </summary>
    public void Initialize(OleDbConnection dbConnection, 
								 OleDbTransaction dbTransaction,
								 string strDataBankName)
    {
		m_dbConnection = dbConnection;
		m_dbTransaction = dbTransaction;
	}

    public void NewRecord(int nComponentID,  string strNewName)
    {
		string strCMID = MaterialPropertyStringTable.GetMaterialPropertyName(MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID);
		string strCMName = MaterialPropertyStringTable.GetMaterialPropertyName(MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_NAME);

        // With the two looked-up column names this gives INSERT INTO ActualMaterialCommon
        // (idcol,namecol) VALUES (?, ?). OLE DB binds ? placeholders by position, so the
        // parameters must be added in the same order.
        string strMM = "INSERT INTO " + STR_TABLE_NAME + " (" + strCMID + "," + strCMName; 
		strMM += ") VALUES (?, ?)";

        OleDbCommand cmdMaterialCommonInsert = new OleDbCommand(strMM, m_dbConnection);
		cmdMaterialCommonInsert.Parameters.Add(strCMID, OleDbType.Integer).Value = nComponentID;
		cmdMaterialCommonInsert.Parameters.Add(strCMName, OleDbType.VarChar, 255).Value = strNewName;

		cmdMaterialCommonInsert.Transaction = m_dbTransaction;

		cmdMaterialCommonInsert.ExecuteNonQuery();
    }

    public void DeleteRecord(int nComponentID)
    {
		string strComponentID = MaterialPropertyStringTable.GetMaterialPropertyName(MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID);

		OleDbCommand cmdMaterialCommonDelete = new OleDbCommand("DELETE FROM " + STR_TABLE_NAME + " WHERE " + strComponentID + " = ?", m_dbConnection);
		cmdMaterialCommonDelete.Parameters.Add(strComponentID, OleDbType.Integer).Value = nComponentID;
		cmdMaterialCommonDelete.Transaction = m_dbTransaction;

		cmdMaterialCommonDelete.ExecuteNonQuery();
    }

    public void UpdateProperty(int nComponentID, IProperty property)
    {
		// A DBNull value leaves the stored column unchanged instead of writing null.
		if (Convert.IsDBNull(property.PropertyValue)) {
			return;
        }

		string strComponentID = MaterialPropertyStringTable.GetMaterialPropertyName(MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID);
 
		// The column to set is whichever one MaterialPropertyStringTable maps the property's ID
		// to, so one method serves every column of this table.
		string strPropertyName = MaterialPropertyStringTable.GetMaterialPropertyName(property.PropertyID);
		string strMMUpdate = "UPDATE " + STR_TABLE_NAME + " SET " + strPropertyName + " = ?";
		strMMUpdate  += " WHERE " + strComponentID + " = ?";
		
		OleDbCommand cmdMaterialMasterUpdate = new OleDbCommand(strMMUpdate, m_dbConnection);
		// This parameter is added first because the SET placeholder comes before the WHERE one.
		// Variant lets the value keep its own type.
		cmdMaterialMasterUpdate.Parameters.Add(strPropertyName, OleDbType.Variant).Value = property.PropertyValue;
		cmdMaterialMasterUpdate.Parameters.Add(strComponentID, OleDbType.Integer).Value = nComponentID;
		cmdMaterialMasterUpdate.Transaction = m_dbTransaction;

		cmdMaterialMasterUpdate.ExecuteNonQuery();
	}
}


}
