/*
 * Keeps, in a static table keyed by an original id, the new id, name and replace flag recorded for
 * it, until ClearData empties the table.
 */
using System.Collections;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Summary description for MixtureDataSaver.
	/// </summary>
	public class MixtureDataSaver
	{
		private static Hashtable m_hashTable;
		private const int DEFAULT_SIZE_OF_HASHTABLE		= 50;

		static MixtureDataSaver() 
		{
			m_hashTable = new Hashtable( DEFAULT_SIZE_OF_HASHTABLE );
		}

		/// <summary>
		/// Add throws on an id that is already saved, so ClearData must run before the same id is
		/// saved again.
		/// </summary>
		public static void SaveNewData( int nID, int nNewID, string strNewName, bool bIsReplace ) 
		{
			NewDataInfo newDataInfo;
			newDataInfo.nID = nNewID;
			newDataInfo.strName = strNewName;
			newDataInfo.bIsReplace = bIsReplace;
			m_hashTable.Add( nID, newDataInfo );
		}
		/// <summary>
		/// An id that was never saved yields -1, null and false.
		/// </summary>
		public static void LoadNewData( int nID, out int nNewID, out string strNewName, out bool bIsReplace ) 
		{
			// default 
			nNewID = -1;
			strNewName = null;
			bIsReplace = false;

			// check if the hash table has the data
			if ( m_hashTable.ContainsKey( nID ) ) {
				NewDataInfo newDataInfo = (NewDataInfo)m_hashTable[nID];
				nNewID = newDataInfo.nID;
				strNewName = newDataInfo.strName;
				bIsReplace = newDataInfo.bIsReplace;
			}
		}
		public static void ClearData()
		{
			m_hashTable.Clear();
		}
	}

}
