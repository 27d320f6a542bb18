using System.Collections;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Hands the local ID and name of each child of a component (the members of a pool, or the
	/// associated equipment) from the host to the property sets. The host saves them before the
	/// component is saved.
	/// </summary>
	public class ChildInfoManager
	{
		private const int DEFAULT_SIZE_OF_HASHTABLE		= 50;

		private static ChildInfoManager m_poolManager = new ChildInfoManager();
		private static ChildInfoManager m_associationManager = new ChildInfoManager();

		/// <summary>
		/// Shared by every caller in the process until ClearData is called.
		/// </summary>
		private Hashtable m_hashTable = new Hashtable( DEFAULT_SIZE_OF_HASHTABLE );

		public static ChildInfoManager GetPoolManager()
		{
			return m_poolManager;
		}

		public static ChildInfoManager GetAssociationManager()
		{
			return m_associationManager;
		}

		public void SaveChildInfo( int nParentID, int nChildID, int nNewID, string strNewName, bool bIsReplace )
		{
			NewDataInfo newDataInfo;
			newDataInfo.nID = nNewID;
			newDataInfo.strName = strNewName;
			newDataInfo.bIsReplace = bIsReplace;
			// Hashtable.Add throws on a duplicate pair, so ClearData has to run before the same
			// children are saved again.
			m_hashTable.Add( GetKey( nParentID, nChildID ), newDataInfo );
		}

		/// <summary>
		/// Returns false, with -1, null and false, when the child was not saved for this parent.
		/// </summary>
		public bool LoadChildInfo( int nParentID, int nChildID, out int nNewID, out string strNewName, out bool bIsReplace )
		{
			nNewID = -1;
			strNewName = null;
			bIsReplace = false;

			object key = GetKey( nParentID, nChildID );
			if ( !m_hashTable.ContainsKey( key ) ) {
				return false;
			}
			NewDataInfo newDataInfo = (NewDataInfo)m_hashTable[key];
			nNewID = newDataInfo.nID;
			strNewName = newDataInfo.strName;
			bIsReplace = newDataInfo.bIsReplace;
			return true;
		}

		public void ClearData()
		{
			m_hashTable.Clear();
		}

		private static object GetKey( int nParentID, int nChildID )
		{
			return ( (long)nParentID << 32 ) | (uint)nChildID;
		}
	}
}
