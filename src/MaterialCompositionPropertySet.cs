/*
 * Stores a mixture's composition as MaterialComposition rows, one per child component and phase,
 * inside the caller's OLE DB connection and transaction. UpdateProperty accepts only the
 * composition property and checks the MaterialMixtureInfo arrays with VerifymmiInfo. It then maps
 * each child's phase to a stored name, inserts a key row with CreateRecord, and fills in the
 * amount and unit with InsertAmount. Initialize must run first. DeleteRecord removes every row of
 * one material, and NewRecord writes nothing.
 */
using System;

using System.Data.OleDb;

using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus {
	public class MaterialCompositionPropertySet : IPropertySet
	{
		private OleDbConnection m_dbConnection;
		private OleDbTransaction m_dbTransaction;

	    private const string STR_TABLE_NAME     = "MaterialComposition";
		private const string STR_MATERIAL_ID_FIELD		= "MaterialID";
		private const string STR_COMPONENT_ID_FIELD		= "ComponentID";
		private const string STR_AMOUNT_FIELD					= "Amount";
		private const string STR_AMOUNT_UOM_FIELD			= "AmountUOM";
		private const string STR_PHASE_FIELD							= "Phase";


		private const string STR_PHASE_GAS = "Gas";
		private const string STR_PHASE_LIQUID = "Liquid1";
		private const string STR_PHASE_SOLID = "Solid";
		private const string STR_PHASE_CELL = "Cell1";

		private const int INT_PHASE_LEN = 50;
		private const int INT_PHASE_UOM_LEN = 50;

		public void Initialize(OleDbConnection dbConnection, 
									 OleDbTransaction dbTransaction,
									 string strDataBankName)
		{
			m_dbConnection = dbConnection;
			m_dbTransaction = dbTransaction;
		}

		public void NewRecord(int nComponentID, string strNewName)
		{
		}

		public void DeleteRecord(int nComponentID)
		{
			OleDbCommand cmdMaterialCompositionDelete = new OleDbCommand("DELETE FROM " + STR_TABLE_NAME + 
				" WHERE " + STR_MATERIAL_ID_FIELD+ " = ?", m_dbConnection);
			cmdMaterialCompositionDelete.Parameters.Add(STR_MATERIAL_ID_FIELD, OleDbType.Integer).Value = nComponentID;
			cmdMaterialCompositionDelete.Transaction = m_dbTransaction;

			cmdMaterialCompositionDelete.ExecuteNonQuery();
		}

		/// <summary>
		/// Passes only when there is at least one child and the phase, amount and unit arrays all
		/// match the child array's length, so index i is valid in every array. A null array throws
		/// on Length and is rethrown as the same generic error.
		/// </summary>
		private bool VerifymmiInfo(MaterialMixtureInfo mmi) {
			try {
				if (mmi.nChildComponentIDs.Length == 0
					|| mmi.ePhases.Length != mmi.nChildComponentIDs.Length
					|| mmi.nAmounts.Length != mmi.nChildComponentIDs.Length
					|| mmi.strAmountUOMs.Length != mmi.nChildComponentIDs.Length)
					return false;
			} catch (Exception){throw new Exception("Error mixture info is provided.");}
			return true;
		}

		public void UpdateProperty(int nComponentID, IProperty property)
		{
			// Any other property ID is ignored, so this set can be handed properties meant for
			// other sets without effect.
			if (property.PropertyID != MaterialPropertyConst.MATERIAL_COMPOSITION)
				return;
			
			// PropertyValue must hold a MaterialMixtureInfo; any other type fails this cast.
			MaterialMixtureInfo mmi = (MaterialMixtureInfo)property.PropertyValue;
	
			if (!VerifymmiInfo(mmi))
				throw new Exception("Error mixture info is provided.");

			for (int i = 0; i < mmi.nChildComponentIDs.Length; ++i) {
				string strPhase = null;
				switch (mmi.ePhases[i]) {
					case ECOMPONENTPHASE.COMPONENTPHASE_GAS:
						strPhase = STR_PHASE_GAS;
						break;

					case ECOMPONENTPHASE.COMPONENTPHASE_LIQUID:
						strPhase = STR_PHASE_LIQUID;
						break;

					case ECOMPONENTPHASE.COMPONENTPHASE_SOLID:
						strPhase = STR_PHASE_SOLID;
						break;

					case ECOMPONENTPHASE.COMPONENTPHASE_CELL:
						strPhase = STR_PHASE_CELL;
						break;

					// Unlisted phase values are stored as the liquid phase.
					default:
						strPhase = STR_PHASE_LIQUID;
						break;
				}
				
				if(mmi.nAmounts != null && mmi.strAmountUOMs != null) {
					// The insert must come first, because InsertAmount only updates the row that
					// matches material, component and phase. For example, child 7 in the gas phase
					// of material 3 gets row (3, 7, Gas) and then its amount.
					CreateRecord(nComponentID, mmi.nChildComponentIDs[i], strPhase);
					InsertAmount(nComponentID, mmi.nChildComponentIDs[i], strPhase, mmi.nAmounts[i], mmi.strAmountUOMs[i]);
				}
			}
		}

		/// <summary>
		/// Inserts a row holding only the three key columns; the amount and unit stay empty until
		/// InsertAmount sets them.
		/// </summary>
		private void CreateRecord(int nMaterialID, int nComponentID, string strPhase) {
			OleDbCommand cmdMaterialMasterInsert = new OleDbCommand("INSERT INTO " + STR_TABLE_NAME + " (" 
				+ STR_MATERIAL_ID_FIELD + ", " + STR_COMPONENT_ID_FIELD + ", " + STR_PHASE_FIELD + ") "
			    + " VALUES (?, ?, ?)", m_dbConnection);
			cmdMaterialMasterInsert.Parameters.Add(STR_MATERIAL_ID_FIELD, OleDbType.Integer).Value = nMaterialID;
			cmdMaterialMasterInsert.Parameters.Add(STR_COMPONENT_ID_FIELD, OleDbType.Integer).Value = nComponentID;
			cmdMaterialMasterInsert.Parameters.Add(STR_PHASE_FIELD, OleDbType.VarChar, INT_PHASE_LEN).Value = strPhase;
			cmdMaterialMasterInsert.Transaction = m_dbTransaction;

			cmdMaterialMasterInsert.ExecuteNonQuery();
		}

		/// <summary>
		/// Sets the amount on the row matched by all three keys. Only if the unit is non-empty does
		/// a second update set it, so a null or empty unit leaves that column empty.
		/// </summary>
		private void InsertAmount(int nMaterialID, int nComponentID, string strPhase, double nAmount, string strAmountUOM) {
			OleDbCommand cmdMaterialMasterInsert = new OleDbCommand("UPDATE "+ STR_TABLE_NAME + " SET " + STR_AMOUNT_FIELD + " = ? WHERE " 
				+ STR_MATERIAL_ID_FIELD + " = ? AND " + STR_COMPONENT_ID_FIELD + " = ? AND " + STR_PHASE_FIELD + " = ?",  m_dbConnection);
			// Parameter order follows the placeholders, because OLE DB binds ? by position: the
			// amount first, then the three WHERE keys.
			cmdMaterialMasterInsert.Parameters.Add(STR_AMOUNT_FIELD, OleDbType.Double).Value = nAmount;
			cmdMaterialMasterInsert.Parameters.Add(STR_MATERIAL_ID_FIELD, OleDbType.Integer).Value = nMaterialID;
			cmdMaterialMasterInsert.Parameters.Add(STR_COMPONENT_ID_FIELD, OleDbType.Integer).Value = nComponentID;
			cmdMaterialMasterInsert.Parameters.Add(STR_PHASE_FIELD, OleDbType.VarChar, INT_PHASE_LEN).Value = strPhase;

			cmdMaterialMasterInsert.Transaction = m_dbTransaction;

			cmdMaterialMasterInsert.ExecuteNonQuery();
			
			if (null != strAmountUOM && strAmountUOM.Length > 0)
			{
				cmdMaterialMasterInsert = new OleDbCommand("UPDATE "+ STR_TABLE_NAME + " SET " + STR_AMOUNT_UOM_FIELD + " = ? WHERE " 
					+ STR_MATERIAL_ID_FIELD + " = ? AND " + STR_COMPONENT_ID_FIELD + " = ? AND " + STR_PHASE_FIELD + " = ?", m_dbConnection);
				cmdMaterialMasterInsert.Parameters.Add(STR_AMOUNT_UOM_FIELD, OleDbType.VarChar, INT_PHASE_UOM_LEN).Value = strAmountUOM;
				cmdMaterialMasterInsert.Parameters.Add(STR_MATERIAL_ID_FIELD, OleDbType.Integer).Value = nMaterialID;
				cmdMaterialMasterInsert.Parameters.Add(STR_COMPONENT_ID_FIELD, OleDbType.Integer).Value = nComponentID;
				cmdMaterialMasterInsert.Parameters.Add(STR_PHASE_FIELD, OleDbType.VarChar, INT_PHASE_LEN).Value = strPhase;
				
				cmdMaterialMasterInsert.Transaction = m_dbTransaction;

				cmdMaterialMasterInsert.ExecuteNonQuery();
			}

			
		}
	}
}
