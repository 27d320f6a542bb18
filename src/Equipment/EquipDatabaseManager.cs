/*
 * Equipment manager: the constructor registers five property sets, and FindSetName uses
 * EquipmentPropertySetMapper to decide which set stores a property. GetLocalQuery builds a query
 * on the current connection and transaction, so it is meant to be called after OpenDatabase and
 * BeginTransaction.
 */
using System;
using System.Collections;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Equipment.Query;

namespace BelneLia.BatchPlus.Equipment
{
    public class EquipDatabaseManager : DatabaseManager
    {
        public EquipDatabaseManager()
        {
            AddPropertySet();
        }

        protected override bool FindSetName(int nPropertyID, out EPROPERTYSETNAME eSetName)
        {
            return EquipmentPropertySetMapper.FindSetName(nPropertyID, out eSetName);
        }

        private void AddPropertySet()
        {
            // Each key can appear only once, since Hashtable.Add throws on a duplicate;
            // E_PROPERTY_PROPERTY is the fallback set that AddProperty uses for unmapped IDs.
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_SERVERINFO, new EquipmentServerInfoPropertySet());
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_COMMON, new EquipmentCommonPropertySet());
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_PROPERTY, new EquipmentMultiPropertySet());
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_COMPOSITION, new EquipmentPoolPropertySet());
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_ASSOCIATION, new EquipmentAssociationPropertySet());
        }

        public IEquipLocalQuery GetLocalQuery()
        {
            return new EquipLocalQuery(m_oleConnection, m_oleTransaction);
        }

        /// <summary>
        /// Creates the equipment in the given plant; only the common and server info sets insert
        /// anything here.
        /// </summary>
        public override void NewComponent(Int32 nPlantID, Int32 nComponentID, String strNewName)
        {
            // Every registered set is cast to IEquipPropertySet, so a set that does not implement
            // it throws InvalidCastException here.
            foreach (DictionaryEntry de in m_hashTablePropertySet)
            {
                ((IEquipPropertySet)de.Value).NewRecord(nPlantID, nComponentID, strNewName);
            }
        }
    }
}
