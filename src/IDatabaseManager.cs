/*
 * Declares the contracts for writing components to the database. IDatabaseManager covers opening,
 * transactions, creating and deleting components and adding properties. IPropertySet is a writer
 * that is initialized with a shared connection and transaction and then creates, deletes or
 * updates rows for one component. IEquipPropertySet adds a plant-aware NewRecord, which every
 * equipment writer shown implements.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Material.Query;

namespace BelneLia.BatchPlus
{
    public interface IDatabaseManager
    {
        bool OpenDatabase(string strDatabase);
        void CloseDatabase();
        bool AddProperty(int nComponentID, Interfaces.IProperty property);

        void BeginTransaction();
        void RollBack();
        void UpdateDatabase();
        void DeleteComponent(int nComponentID);
        void Initialize(string strDataBankName);

        void NewComponent(Int32 nComponentID, string strNewName);
        void NewComponent(Int32 nPlantID, Int32 nComponentID, string strNewName);
    }

    public interface IEquipPropertySet : IPropertySet
    {
        /// <summary>
        /// Implementations may ignore the plant: the server-info writer forwards to the other
        /// overload, and the pool and multi-property writers do nothing.
        /// </summary>
        void NewRecord(Int32 nPlantID, Int32 nComponentID, string strNewName);
    }

    public interface IPropertySet
    {
        /// <summary>
        /// Must precede the other calls, because the implementations shown store the connection and
        /// transaction here and use them in every command.
        /// </summary>
        void Initialize(OleDbConnection dbConnection, OleDbTransaction dbTransaction, string strDataBankName);
        void NewRecord(Int32 nComponentID, string strNewName);
        void DeleteRecord(Int32 nComponentID);
        void UpdateProperty(Int32 nComponentID, Interfaces.IProperty property);
    }

    public enum EPROPERTYSETNAME
    {
        E_PROPERTY_NONAME,
        E_PROPERTY_COMMON,
        E_PROPERTY_PROPERTY,
        E_PROPERTY_SERVERINFO,
        E_PROPERTY_COMPOSITION,
        E_PROPERTY_ASSOCIATION
    }

    /// <summary>
    /// With no access modifier the struct is internal, so it is visible only inside its own
    /// assembly.
    /// </summary>
    struct NewDataInfo
    {
        public Int32 nID;
        public string strName;
        public bool bIsReplace;
    }

    public interface IComponentValidator
    {
        bool IsComponentExisting(string strComponentName);
        bool IsIdOccupied(Int32 nComponentID);
        int GetComponentID(string strComponentName);
    }
}
