/*
 * Implements IMaterialLocalQuery as a facade over the table query classes. The constructor gives
 * every helper the same connection and transaction, so every lookup here runs inside one
 * transactional context. Most methods forward to one helper. GetCustomProperty and the
 * three-argument IsMaterialImported each chain two helpers, passing the first lookup's result into
 * the second.
 */
namespace BelneLia.BatchPlus.Material.Query
{
    using BelneLia.BatchPlus.Interfaces;
    using System;
    using System.Data.OleDb;

    public class MaterialLocalQuery : IMaterialLocalQuery
    {
        private CommonTableQuery m_commonTableQuery;
        private OleDbConnection m_connection;
        private CustomPropertyDropDownTableQuery m_customPropertyDropDownTableQuery;
        private CustomPropertyTableQuery m_customPropertyTableQuery;
        private MaterialPropertyTableQuery m_materialPropertyTableQuery;
        private ActualPropertyTableQuery m_propertyTableQuery;
        private ServerInfoTableQuery m_serverInfoTableQuery;

        /// <summary>
        /// The transaction may be null. All six helpers receive the same value, so the shared
        /// context cannot differ between them.
        /// </summary>
        public MaterialLocalQuery(OleDbConnection connection, OleDbTransaction transaction)
        {
            this.m_connection = connection;
            this.m_commonTableQuery = new CommonTableQuery(this.m_connection, transaction);
            this.m_propertyTableQuery = new ActualPropertyTableQuery(this.m_connection, transaction);
            this.m_materialPropertyTableQuery = new MaterialPropertyTableQuery(this.m_connection, transaction);
            this.m_customPropertyTableQuery = new CustomPropertyTableQuery(this.m_connection, transaction);
            this.m_customPropertyDropDownTableQuery = new CustomPropertyDropDownTableQuery(this.m_connection, transaction);
            this.m_serverInfoTableQuery = new ServerInfoTableQuery(this.m_connection, transaction);
        }

        /// <summary>
        /// Counts the rows in MaterialServerInfo, one per recorded server import.
        /// </summary>
        public int GetLocalUpdateCount()
        {
            return this.m_serverInfoTableQuery.GetLocalUpdateCount();
        }

        /// <summary>
        /// Needs both a definition row and at least one drop-down choice. A custom property that
        /// exists but has no choices returns false and leaves customProperty null. The returned
        /// object is built only after both lookups succeed.
        /// </summary>
        public bool GetCustomProperty(string strPropertyName, out CustomProperty customProperty)
        {
            customProperty = null;
            int nPropertyID;
            int nValidationRule;
            if (!this.m_customPropertyTableQuery.GetCustomPropertyByName(strPropertyName, out nPropertyID, out nValidationRule))
            {
                return false;
            }
            string[] strChoices = null;
            // The ID found by name is the key for the choices lookup, so this call must follow the
            // definition lookup.
            if (!this.m_customPropertyDropDownTableQuery.GetCustomPropertyChoices(nPropertyID, out strChoices))
            {
                return false;
            }
            customProperty = new CustomProperty();
            customProperty.nPropertyID = nPropertyID;
            customProperty.strPropertyName = strPropertyName;
            customProperty.strChoices = strChoices;
            customProperty.nValidationRule = nValidationRule;
            return true;
        }

        public bool GetCustomPropertyIdByName(string strPropertyName, out int nPropertyID)
        {
            return this.m_customPropertyTableQuery.GetCustomPropertyIdByName(strPropertyName, out nPropertyID);
        }

        public bool GetLocalMaterials(out int[] nIdArray, out string[] strNameArray)
        {
            return this.m_commonTableQuery.GetMaterials(out nIdArray, out strNameArray);
        }

        public bool GetLocalTimestamp(int nServerID, out DateTime timestamp)
        {
            return this.m_serverInfoTableQuery.GetLocalTimestamp(nServerID, out timestamp);
        }

        public string GetMaterialName(int nMaterialID)
        {
            return this.m_commonTableQuery.QueryNameByID(nMaterialID);
        }

        public bool GetMaterialPropertyName(int nPropertyID, out string strPropertyName)
        {
            return this.m_materialPropertyTableQuery.GetMaterialPropertyNameByID(nPropertyID, out strPropertyName);
        }

        public int GetMaterialID(string strMaterialName)
        {
            return this.m_commonTableQuery.QueryIdByName(strMaterialName);
        }

        public bool IsCustomPropertyExisting(int nPropertyID)
        {
            return this.m_customPropertyTableQuery.IsCustomPropertyIdExist(nPropertyID);
        }

        /// <summary>
        /// True when the ID is already present in ActualMaterialCommon.
        /// </summary>
        public bool IsIdDuplicated(int nID)
        {
            return this.m_commonTableQuery.QueryID(nID);
        }

        /// <summary>
        /// True when any MaterialServerInfo row records this server material ID.
        /// </summary>
        public bool IsMaterialImported(int nServerMaterialID)
        {
            return this.m_serverInfoTableQuery.IsMaterialImported(nServerMaterialID);
        }

        /// <summary>
        /// Succeeds only when the server ID is recorded and the recorded local ID still has a row
        /// in ActualMaterialCommon. If the server-info row points at a missing local material, the
        /// result is false but nLocalID keeps the recorded value.
        /// </summary>
        public bool IsMaterialImported(int nServerMaterialID, out int nLocalID, out string strLocalName)
        {
            bool bResult = false;
            nLocalID = -1;
            strLocalName = null;
            if (this.m_serverInfoTableQuery.IsMaterialImported(nServerMaterialID, out nLocalID))
            {
                strLocalName = this.m_commonTableQuery.QueryNameByID(nLocalID);
                if (strLocalName != null)
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        public bool IsMaterialNameExisting(string strMaterialName)
        {
            return this.m_commonTableQuery.QueryName(strMaterialName);
        }

        /// <summary>
        /// Forwards to ActualPropertyTableQuery.GetExtraInfo, which builds the combined summary
        /// string.
        /// </summary>
        public bool LoadExtraInfo(int nMaterialID, out string strExtraInfo)
        {
            return this.m_propertyTableQuery.GetExtraInfo(nMaterialID, out strExtraInfo);
        }

        /// <summary>
        /// Returns five parallel arrays, one element per MaterialServerInfo row, or false with all
        /// of them null when the table is empty.
        /// </summary>
        public bool LoadUpdateInfo(out int[] nBatchPlusIDs, out string[] strBatchPlusNames, out DateTime[] localTimestamps, out int[] nServerIDs, out string[] strDataBanks)
        {
            return this.m_serverInfoTableQuery.LoadUpdateInfo(out nBatchPlusIDs, out strBatchPlusNames, out localTimestamps, out nServerIDs, out strDataBanks);
        }
    }
}
