/*
 * Implements IEquipLocalQuery as a front over the table query classes in this namespace. The
 * constructor builds one instance of each on the same connection and transaction, and most public
 * methods pass straight through to one of them. A few methods combine lookups. Class names fall
 * back from the standard class table to the custom one, a custom property is assembled from its
 * definition plus its drop-down choices, and one imported-equipment check also resolves the local
 * name of the mapped item. Because every helper shares the transaction, all reads run inside the
 * caller's transaction.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class EquipLocalQuery : IEquipLocalQuery
	{
		private OleDbConnection m_connection;
		private CommonTableQuery m_commonTableQuery;
		private FacilityTableQuery m_facilityTableQuery;
		private EquipClassTableQuery m_equipClassTableQuery;
		private ActualPropertyTableQuery m_propertyTableQuery;
		private CustomPropertyTableQuery m_customPropertyTableQuery;
		private EquipPropertyTableQuery m_equipPropertyTableQuery;
		private CustomPropertyDropDownTableQuery m_customPropertyDropDownTableQuery;
		private CustomClassTableQuery m_customClassTableQuery;
		private ServerInfoTableQuery m_serverInfoTableQuery;
		
		/// <summary>
		/// Callers without a transaction pass null here, and each helper then stores null, which is
		/// the same state its connection-only constructor leaves.
		/// </summary>
		public EquipLocalQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_commonTableQuery			= new CommonTableQuery(m_connection, transaction);
			m_facilityTableQuery		= new FacilityTableQuery(m_connection, transaction);
			m_equipClassTableQuery		= new EquipClassTableQuery(m_connection, transaction);
			m_propertyTableQuery		= new ActualPropertyTableQuery(m_connection, transaction);
			m_equipPropertyTableQuery	= new EquipPropertyTableQuery(m_connection, transaction);
			m_customPropertyTableQuery	= new CustomPropertyTableQuery(m_connection, transaction);
			m_customPropertyDropDownTableQuery = new CustomPropertyDropDownTableQuery(m_connection, transaction);
			m_serverInfoTableQuery		= new ServerInfoTableQuery(m_connection, transaction);
			m_customClassTableQuery		= new CustomClassTableQuery(m_connection,transaction);
		}

		public bool IsEquipNameExisting(int nPlantID, string strEquipmentName)
		{
			return m_commonTableQuery.QueryName(nPlantID, strEquipmentName);
		}

		public bool IsFacilityNameExisting(string strFacilityName)
		{
			return m_facilityTableQuery.QueryFacilityName(strFacilityName);
		}
        
        public bool IsIdDuplicated(int nID)
        {
            return m_commonTableQuery.QueryID(nID);
        }

		/// <summary>
		/// The standard EquipmentClass table is checked first, so an ID found there never reaches
		/// the custom table. strClassName ends up null when neither table holds the ID.
		/// </summary>
		public bool GetClassName(int nClassID, out string strClassName)
		{
			strClassName = null;
			
			// from EquipmentClass?
			if (m_equipClassTableQuery.GetNameByID(nClassID, out strClassName))
			{
				return true;
			}

			// from CustomEquipmentClass?
			if (m_customClassTableQuery.GetCustomClassNamebyID(nClassID,out strClassName))
			{
				return true;
			}
            
			return false;
		}

		public bool GetLocalEquipments(int nFacilityID, out int[] nClassIdArray, out int[] nIdArray, out string[] strNameArray)
		{
			return m_commonTableQuery.GetEquipmentsByFacilityID(nFacilityID, out nClassIdArray, out nIdArray, out strNameArray);
		}
		
		public int GetEquipmentID(string strEquipmentName, int nPlantID)
		{
			return m_commonTableQuery.QueryIdByName(strEquipmentName, nPlantID);
		}
		
		public bool GetFacilities(out int[] nFacilityIdArray, out string[] strFacilityNameArray)
		{
			return m_facilityTableQuery.GetAllFacilities(out nFacilityIdArray, out strFacilityNameArray);
		}
		
		public int GetFacilityID(string strFacilityName)
		{
			return m_facilityTableQuery.GetFacilityID(strFacilityName);
		}
		
		/// <summary>
		/// Delegates to ActualPropertyTableQuery.GetExtraInfo, which joins the number-with-unit
		/// property and the text property into one string.
		/// </summary>
		public bool LoadExtraInfo(int nEquipmentID, out string strExtraInfo)
		{
			return m_propertyTableQuery.GetExtraInfo(nEquipmentID, out strExtraInfo);
		}

		public bool IsCustomPropertyExisting(int nPropertyID)
		{
			return m_customPropertyTableQuery.IsCustomPropertyIdExist(nPropertyID);
		}

		public bool GetEquipPropertyName(int nPropertyID, out string strPropertyName)
		{
			return m_equipPropertyTableQuery.GetEquipPropertyNameByID(nPropertyID, out strPropertyName);		
		}

		public bool GetCustomPropertyIdByName(string strPropertyName, out int nPropertyID)
		{
			return m_customPropertyTableQuery.GetCustomPropertyIdByName(strPropertyName, out nPropertyID);
		}

		public int QueryClassIdbyEquipID(int nEquipmentID)
		{
			return m_commonTableQuery.QueryClassIdbyEquipID(nEquipmentID);
		}

		public bool GetLocalTimestamp(int nServerID, out System.DateTime timestamp)
		{
			return m_serverInfoTableQuery.GetLocalTimestamp(nServerID, out timestamp);
		}

		public bool GetFacilityName(int nFacilityID, out string strFacilityName)
		{
			return m_facilityTableQuery.GetFacilityName(nFacilityID, out strFacilityName);
		}

		/// <summary>
		/// Both steps must succeed. A property defined by name but without any drop-down choice
		/// rows returns false and a null result, because GetCustomPropertyChoices reports an empty
		/// list as a failure.
		/// </summary>
		public bool GetCustomProperty(string strPropertyName, out CustomProperty customProperty)
		{
			customProperty = null;

			int nPropertyID;
			int nValidationRule;

			if(!m_customPropertyTableQuery.GetCustomPropertyByName(strPropertyName, 
				out nPropertyID, out nValidationRule))
			{
				return false;
			}
			
			string[] strChoices;
			
			if (!m_customPropertyDropDownTableQuery.GetCustomPropertyChoices(nPropertyID,
				out strChoices))
			{
				return false;
			}

			customProperty					= new CustomProperty();
			customProperty.nPropertyID		= nPropertyID;
			// The caller's name is stored here, not a name read back from the table.
			customProperty.strPropertyName  = strPropertyName;
			customProperty.strChoices		= strChoices;
			customProperty.nValidationRule	= nValidationRule;
			return true;
		}

		public int GetLocalUpdateCount()
		{
			return m_serverInfoTableQuery.GetLocalUpdateCount();
		}

		public bool LoadUpdateInfo(out int[] nBatchPlusIDs, out string[] strBatchPlusNames, out System.DateTime[] localTimestamps, out int[] nServerIDs,
			out string[] strDataBanks)
		{
			return m_serverInfoTableQuery.LoadUpdateInfo(out nBatchPlusIDs, out  strBatchPlusNames, out  localTimestamps, out  nServerIDs, out  strDataBanks);
		}

		public int QueryPlantIdByEquipID(int nEquipmentID)
		{
			return m_commonTableQuery.QueryPlantIdByEquipID(nEquipmentID);
		}

		public bool IsEquipmentImported(int nServerEquipmentID)
		{
			return m_serverInfoTableQuery.IsEquipmentImported(nServerEquipmentID);
		}

		/// <summary>
		/// This is a two-step check: the server-to-local mapping must exist, and the local ID it
		/// yields must resolve to a name. Otherwise the result is false.
		/// </summary>
		public bool IsEquipmentImported(int nServerEquipmentID, out int nLocalID, out string strLocalName)
		{
			bool bResult = false;
			nLocalID = -1;
			strLocalName = null;
			// nLocalID keeps whatever the mapping query wrote, so it can hold a real ID even when
			// the method returns false because no name was found.
			if(m_serverInfoTableQuery.IsEquipmentImported(nServerEquipmentID,out nLocalID))
			{
				strLocalName = m_commonTableQuery.QueryNameByID(nLocalID);			
				
				if ((strLocalName != null))
				{
					bResult = true;
				}
			}

			return bResult;
		}

	}
}
