/*
 * Maps each equipment property id to the property set (EPROPERTYSETNAME) that stores it, using a
 * static table filled once in the type initializer. Named ids go to the server-info, common,
 * composition or association sets. The numbered block from 1 through
 * BUILDIN_PROPERTY_USER_SPECIFICATION + 9 * OFFSET, plus the single CUSTOM_PROPERTY_MIN_ID, go to
 * the property set. FindSetName is the only reader, and nothing changes the table after
 * construction.
 */
using System;
using System.Collections;
using BelneLia.BatchPlus.Equipment;

namespace BelneLia.BatchPlus
{
	public class EquipmentPropertySetMapper
	{
		/// <summary>
		/// This is only the initial capacity. Hashtable grows past it, so the numbered block below
		/// may hold more than 500 entries without failing.
		/// </summary>
		private const int DEFAULT_SIZE_OF_HASHTABLE = 500;

		private static Hashtable m_hashTable;
		/// <summary>
		/// Runs once, before the first FindSetName call. Hashtable.Add throws on a repeated key, so
		/// every constant here must be distinct and lie outside the numbered block added by the
		/// loop. One collision makes the type initializer fail, and every later use of the class
		/// then throws.
		/// </summary>
		static EquipmentPropertySetMapper() 
		{
			m_hashTable = new Hashtable( DEFAULT_SIZE_OF_HASHTABLE );

			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CAP_NAME_SERVER_INFO , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_ASS_NAME_SERVER_INFO , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_ASS_NAME_SER_ASS_ID , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CAP_NAME_SER_CAP_ID , EPROPERTYSETNAME.E_PROPERTY_SERVERINFO );

			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_ASSOCIATION_ID , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_ASSOCIATION_NAME , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CAPABILITY_ID , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CAPABILITY_NAME , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_EXPLOSIVE_ATMOSPHERE , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_RECIPE_PRECISION , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_COST , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_COST_UNITS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_USAGE_COST , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_USAGE_COST_UNITS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_AUDIT_PATH , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CLEANING_CLASS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_CAPABILITY_TYPE, EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_COMPANY_CODE , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_NAMEPLATE , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_LOCATION , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_AREA , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_MANUFACTURER , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_GRIDCTRLRECIPE_STEPS , EPROPERTYSETNAME.E_PROPERTY_COMMON );
			m_hashTable.Add(EquipPropertyConst.EQUIPMENT_PROPERTY_GRIDCTRLPROCEDURE_STEPS , EPROPERTYSETNAME.E_PROPERTY_COMMON );

			// The bound is inclusive. With, say, a base of 100 and an offset of 10, ids 1 through
			// 190 all map to the property set.
			for( int i = 1; i <= EquipPropertyConst.BUILDIN_PROPERTY_USER_SPECIFICATION + 9 * EquipPropertyConst.OFFSET; ++ i )
			{	
				m_hashTable.Add( i , EPROPERTYSETNAME.E_PROPERTY_PROPERTY );
			}
			// Only this one id is registered, not the range above it, so larger custom ids are not
			// found by FindSetName.
			m_hashTable.Add( EquipPropertyConst.CUSTOM_PROPERTY_MIN_ID , EPROPERTYSETNAME.E_PROPERTY_PROPERTY );

			m_hashTable.Add( EquipPropertyConst.EQUIPMENT_PROPERTY_COMPOSITION , EPROPERTYSETNAME.E_PROPERTY_COMPOSITION );
			m_hashTable.Add( EquipPropertyConst.EQUIPMENT_PROPERTY_DOCCODE , EPROPERTYSETNAME.E_PROPERTY_ASSOCIATION );
			m_hashTable.Add( EquipPropertyConst.EQUIPMENT_PROPERTY_FUNCTIONALLOCATION , EPROPERTYSETNAME.E_PROPERTY_ASSOCIATION );
		}

		/// <summary>
		/// For an unknown id this returns false and leaves E_PROPERTY_NONAME in the out value, so
		/// callers must test the result rather than the set name.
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
