/*
 * Sets up material storage by registering four property sets in the base class's property-set
 * table: server info, common fields, property values and composition. It maps each property ID to
 * its set through MaterialPropertySetMapper. GetLocalQuery hands out a query object bound to the
 * manager's current connection and transaction.
 */
using BelneLia.BatchPlus.Material.Query;

namespace BelneLia.BatchPlus
{
    public class MaterialDatabaseManager : DatabaseManager
    {
        public MaterialDatabaseManager()
        {
            AddPropertySet();
        }

        protected override bool FindSetName(int nPropertyID, out EPROPERTYSETNAME eSetName)
        {
            return MaterialPropertySetMapper.FindSetName(nPropertyID, out eSetName);
        }

        #region helper functions

        private void AddPropertySet()
        {
            IPropertySet componentPropertySet =
                new MaterialServerInfoPropertySet();
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_SERVERINFO, componentPropertySet);

            componentPropertySet =
                new ActualMaterialCommonPropertySet();
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_COMMON, componentPropertySet);

            componentPropertySet = new ActualMaterialPropertySet();
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_PROPERTY, componentPropertySet);

            componentPropertySet = new MaterialCompositionPropertySet();
            m_hashTablePropertySet.Add(EPROPERTYSETNAME.E_PROPERTY_COMPOSITION, componentPropertySet);
        }
        #endregion

        public BelneLia.BatchPlus.Material.Query.IMaterialLocalQuery GetLocalQuery()
        {
            // A new query object is built on each call, so it uses whatever connection and
            // transaction the manager holds at that moment.
            IMaterialLocalQuery localMaterialQuery = new MaterialLocalQuery(m_oleConnection, m_oleTransaction);
            return localMaterialQuery;
        }

        /// <summary>
        /// Creating a material writes nothing here.
        /// </summary>
        public override void NewComponent(int nPlantID, int nComponentID, string strNewName)
        {
        }
    }
}
