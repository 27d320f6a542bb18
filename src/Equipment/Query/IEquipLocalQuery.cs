/*
 * Declares the query contract over the local equipment database for names, IDs, facilities, custom
 * properties, timestamps and import state. Most methods report success as a bool and return their
 * data through out parameters; a few return an Int32 directly. The equipment writers in this
 * namespace call methods of these names on EquipLocalQuery while they resolve IDs and names.
 */
using System;
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
    public interface IEquipLocalQuery
    {
        bool IsEquipNameExisting(int nPlantID, string strEquipmentName);
        bool IsFacilityNameExisting(string strFacilityName);
        bool IsIdDuplicated(int nID);

        bool GetClassName(Int32 nClassID, out string strClassName);
        

        bool GetLocalEquipments(Int32 nFacilityID, out Int32[] nClassIdArray, out Int32[] nIdArray, out string[] strNameArray);      
        int GetEquipmentID(string strEquipmentName, Int32 nPlantID);
        bool GetFacilities(out Int32[] nFacilityIdArray, out string[] strFacilityNameArray);
        bool LoadExtraInfo(int nEquipmentID, out string strExtraInfo);
        bool IsCustomPropertyExisting(Int32 nPropertyID);
        bool GetEquipPropertyName(Int32 nPropertyID, out string strPropertyName);
        /// <summary>
        /// Returns the whole stored custom property definition, which callers compare with an
        /// incoming one through CustomProperty.IsSame.
        /// </summary>
        bool GetCustomProperty(string strPropertyName, out Interfaces.CustomProperty customProperty);
        bool GetCustomPropertyIdByName(string strCustomPropertyName, out Int32 nPropertyID);
        Int32 QueryClassIdbyEquipID(int nEquipmentID);
        bool GetLocalTimestamp(Int32 nServerID, out DateTime timestamp);
        Int32 GetFacilityID(string strFacilityName);
        bool GetFacilityName(int nFacilityID, out string strFacilityName);       
        Int32 GetLocalUpdateCount();
        bool LoadUpdateInfo(out Int32[] nBatchPlusIDs, out string[] strBatchPlusNames, out DateTime[] localTimestamps, out Int32[] nServerIDs, out string[] strDataBanks);
        Int32 QueryPlantIdByEquipID(Int32 nEquipmentID);
        /// <summary>
        /// The second overload also returns the local ID and name under which the server equipment
        /// was imported.
        /// </summary>
        bool IsEquipmentImported(Int32 nServerEquipmentID);
        bool IsEquipmentImported(Int32 nServerEquipmentID, out Int32 nLocalID, out string strLocalName);      
    }

}
