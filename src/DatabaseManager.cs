/*
 * Holds one OLE DB connection, one transaction and a table of property sets keyed by
 * EPROPERTYSETNAME, which the subclass fills in its constructor. The calls must come in this
 * order: OpenDatabase, BeginTransaction, Initialize (which hands the connection and transaction to
 * every set), then AddProperty, NewComponent or DeleteComponent, then UpdateDatabase to commit or
 * RollBack, and finally CloseDatabase. AddProperty sends each property to a set chosen by the
 * subclass's FindSetName.
 */
using System;
using BelneLia.BatchPlus.Interfaces;
using System.Data.OleDb;
using System.Collections;

namespace BelneLia.BatchPlus
{
    /// <summary>
    /// The connection, the transaction and the property sets of one kind of component; the
    /// material and equipment managers add their own property sets and set mapper.
    /// </summary>
    public abstract class DatabaseManager : IDatabaseManager
    {
        /// <summary>
        /// Hashtable enumeration order is undefined, so the loops below visit the sets in no fixed
        /// order.
        /// </summary>
        protected Hashtable m_hashTablePropertySet;
        protected OleDbConnection m_oleConnection;
        protected OleDbTransaction m_oleTransaction;
        protected DatabaseManager()
        {
            m_hashTablePropertySet = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Returning false sends the property to the E_PROPERTY_PROPERTY set in AddProperty.
        /// </summary>
        protected abstract bool FindSetName(int nPropertyID, out EPROPERTYSETNAME eSetName);

        public abstract void NewComponent(int nPlantID, int nComponentID, string strNewName);

        /// <summary>
        /// On failure the exception is logged, the connection is left null and false is returned,
        /// so BeginTransaction must not be called afterwards.
        /// </summary>
        public Boolean OpenDatabase(String strDatabase)
        {
            Boolean bRet = false;
            try {
                String strConn = "Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + strDatabase;
                m_oleConnection = new OleDbConnection(strConn);
                m_oleConnection.Open();

                bRet = true;
            } 
            catch (Exception e) {
                LogHelper.Log(e + " Cannot open " + strDatabase);
                bRet = false;
                m_oleConnection = null;
            }

            return bRet;
        }

        public void BeginTransaction()
        {
            // This needs an open connection and must come before Initialize, otherwise the sets
            // receive a null transaction.
            m_oleTransaction = m_oleConnection.BeginTransaction();
        }

        public void CloseDatabase()
        {
            if (m_oleConnection != null) {
				m_oleConnection.Close();
                m_oleConnection.Dispose();
				m_oleConnection = null;
			}
        }
        public Boolean AddProperty(Int32 nComponentID, IProperty property)
        {
            EPROPERTYSETNAME eSetName = EPROPERTYSETNAME.E_PROPERTY_NONAME;
            IPropertySet componentPropertySet = null;
            if(FindSetName(property.PropertyID, out eSetName))
            {
                // A mapped set name that is not in the table gives false, with no fallback to the
                // general property set.
                if (m_hashTablePropertySet.Contains(eSetName)) {
                    componentPropertySet = (IPropertySet) m_hashTablePropertySet[eSetName];
                }
                
            }
            else
            {
                if (m_hashTablePropertySet.Contains(EPROPERTYSETNAME.E_PROPERTY_PROPERTY)) {
					componentPropertySet = (IPropertySet)m_hashTablePropertySet[EPROPERTYSETNAME.E_PROPERTY_PROPERTY];
				}
            }
				
			if (componentPropertySet != null) {
                componentPropertySet.UpdateProperty(nComponentID, property);
                return true;
			}

			return false;
        }

        public void RollBack()
        {
            // OleDbTransaction.Connection becomes null once the transaction is committed or rolled
            // back, so a second call does nothing.
            if (m_oleTransaction != null 
                && m_oleTransaction.Connection != null)
            {
                m_oleTransaction.Rollback();    
            }
        }

        public void UpdateDatabase()
        {
            if (m_oleTransaction != null 
                && m_oleTransaction.Connection != null)
            {
                m_oleTransaction.Commit();    
            }
        }
        public void DeleteComponent(Int32 nComponentID)
        {
            // The component's record is removed from every registered set.
            foreach(DictionaryEntry de in m_hashTablePropertySet) 
            {
                IPropertySet componentPropertySet = (IPropertySet)de.Value;
                componentPropertySet.DeleteRecord(nComponentID); 
            }

        }
        public void NewComponent(Int32 nComponentID, String strNewName)
        {
            // Only the common and server info sets insert anything here; the other sets do
            // nothing in NewRecord.
            foreach(DictionaryEntry de in m_hashTablePropertySet) 
            {
                IPropertySet componentPropertySet = (IPropertySet)de.Value;
                componentPropertySet.NewRecord(nComponentID, strNewName); 
            }
        }
     
        public void Initialize(String strDataBankName)
        {
            foreach(DictionaryEntry de in m_hashTablePropertySet) 
            {
                IPropertySet componentPropertySet = (IPropertySet)de.Value;
                componentPropertySet.Initialize(m_oleConnection, m_oleTransaction,strDataBankName); 
            }
        }
    }
}
