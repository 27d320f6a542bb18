/*
 * Maps each material property id to the property set (EPROPERTYSETNAME) that holds it, using a
 * static table built once in the type initializer. The server id, name and timestamp go to server
 * info. Common material fields and codes go to the common set. A numbered block starting at 1,
 * plus CUSTOM_PROPERTY_MIN_ID, goes to the property set, and the composition id goes to
 * composition. FindSetName only reads the finished table.
 */
using System;
using System.Collections;

namespace BelneLia.BatchPlus
{
	public class MaterialPropertySetMapper
	{
		/// <summary>
		/// This is the starting capacity, not a limit; the table resizes as the loop adds more
		/// entries.
		/// </summary>
		private const int DEFAULT_SIZE_OF_HASHTABLE = 500;

		private static Hashtable m_hashTable;
		/// <summary>
		/// Add throws on a key that is already present. Any constant equal to another, or falling
		/// inside the numbered range from the loop, makes the initializer throw, and the class then
		/// cannot be used at all.
		/// </summary>
		static MaterialPropertySetMapper( ) 
		{
			m_hashTable = new Hashtable( DEFAULT_SIZE_OF_HASHTABLE );

			m_hashTable.Add( MaterialPropertyConst.MATERIAL_SERVERINFO_SOURCE_MATERIAL_ID , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_SERVERINFO_SOURCE_MATERIAL_NAME , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_TIMESTAMP , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );

			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIALTYPE_ID , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_NAME , EPROPERTYSETNAME.E_PROPERTY_COMMON);
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ALIAS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_SAFETY_NOTE , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_COMMENTS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_WHO_ENTERED , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_TEMPERATURE , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_TEMPERATURE_UNITS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_PRESSURE , EPROPERTYSETNAME.E_PROPERTY_COMMON);
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_PRESSURE_UNITS , EPROPERTYSETNAME.E_PROPERTY_COMMON);
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMMONPROPERTY_PROPERTY_CLASS , EPROPERTYSETNAME.E_PROPERTY_COMMON);
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_DATASOURCE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_COST, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_COMPANYCODE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_CASCODE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_SAPCODE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_PURCHASINGCODE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_PROPERTY_MSDSCODE, EPROPERTYSETNAME.E_PROPERTY_COMMON );

			// Both ends are included. For example, a base of 50 with an offset of 5 registers ids
			// 1 through 95.
			for( int i = 1; i <= MaterialPropertyConst.BUILDIN_PROPERTY_USER_SPECIFICATION + 9 * MaterialPropertyConst.OFFSET; ++ i )
			{	
				m_hashTable.Add( i, EPROPERTYSETNAME.E_PROPERTY_PROPERTY );
			}
			// Registers only the minimum custom id itself; ids above it get false from
			// FindSetName.
			m_hashTable.Add( MaterialPropertyConst.CUSTOM_PROPERTY_MIN_ID , EPROPERTYSETNAME.E_PROPERTY_PROPERTY );
			m_hashTable.Add( MaterialPropertyConst.MATERIAL_COMPOSITION, EPROPERTYSETNAME.E_PROPERTY_COMPOSITION );
		}

		/// <summary>
		/// The out value is set to E_PROPERTY_NONAME before the lookup, so it is defined even when
		/// the id is missing and false is returned.
		/// </summary>
		public static bool FindSetName( int nPropertyID, out EPROPERTYSETNAME ePropertySetName )
		{
			ePropertySetName = EPROPERTYSETNAME.E_PROPERTY_NONAME;
			if( m_hashTable.Contains(nPropertyID) ) {
	
				ePropertySetName = (EPROPERTYSETNAME)m_hashTable[nPropertyID];
				return true;
			}
			return false;		
		}
	}
}
