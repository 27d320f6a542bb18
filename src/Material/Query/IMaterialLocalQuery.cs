/*
 * Read-only questions about the local material data: names, IDs, custom properties, and update and
 * import information linked to server IDs.
 */
using System;

namespace BelneLia.BatchPlus.Material.Query
{
    public interface IMaterialLocalQuery
    {
        bool IsMaterialNameExisting(string strMaterialName);
        bool IsIdDuplicated(int nID);
                
        /// <summary>
        /// The two arrays are index-paired, so nIdArray[i] and strNameArray[i] describe the same
        /// material.
        /// </summary>
        bool GetLocalMaterials(out Int32[] nIdArray, out string[] strNameArray);
        int GetMaterialID(string strMaterialName);
        bool LoadExtraInfo(int nMaterialID, out string strExtraInfo);
        bool IsCustomPropertyExisting(Int32 nPropertyID);
        bool GetMaterialPropertyName(Int32 nPropertyID, out string strPropertyName);
        bool GetCustomProperty(string strPropertyName, out Interfaces.CustomProperty customProperty);
        bool GetCustomPropertyIdByName(string strCustomPropertyName, out Int32 nPropertyID);

        bool GetLocalTimestamp(Int32 nServerID, out DateTime timestamp);
        Int32 GetLocalUpdateCount();
        bool LoadUpdateInfo(out Int32[] nBatchPlusIDs, out string[] strBatchPlusNames, out DateTime[] localTimestamps, out Int32[] nServerIDs, out string[] strDataBanks);
        bool IsMaterialImported(Int32 nServerMaterialID);
        /// <summary>
        /// Same check as the overload above, but it also returns the local ID and name of the
        /// imported material.
        /// </summary>
        bool IsMaterialImported(Int32 nServerMaterialID, out Int32 nLocalID, out string strLocalName);
        string GetMaterialName(Int32 nMaterialID);
    }
}
