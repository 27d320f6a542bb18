/*
 * Turns a material property id in the range 900 to 921 into its column-style name by indexing a
 * fixed array offset by the lower bound. Every member is static, so the public constructor gives
 * an object with no state of its own.
 */
using System;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Summary description for MaterialPropertyStringTable.
	/// </summary>
	public class MaterialPropertyStringTable
	{
		// common property keys
		private const string STR_MATERIAL_ID							= "MaterialID";
		private const string STR_MATERIAL_NAME							= "MaterialName";
		private const string STR_MATERIAL_TYPE_ID						= "MaterialTypeID";
		private const string STR_MATERIAL_ALIAS							= "Alias";
		private const string STR_MATERIAL_AVAILPRESSURE					= "AvailablePressure";
		private const string STR_MATERIAL_AVAILPRESSURE_UOM				= "AvailablePressureUOM";
		private const string STR_MATERIAL_AVAILTEMPERATURE				= "AvailableTemperature";
		private const string STR_MATERIAL_AVAILTEMPERATURE_UOM			= "AvailableTemperatureUOM";
		private const string STR_MATERIAL_CLASS							= "Class";
		private const string STR_MATERIAL_COST							= "Cost";
		private const string STR_MATERIAL_COST_UOM						= "CostUOM";
		private const string STR_MATERIAL_WHO_ENTERED					= "WhoEntered";
		private const string STR_MATERIAL_DATASOURCE					= "DataSource";
		private const string STR_MATERIAL_DESCRIPTION					= "Description";
		private const string STR_MATERIAL_SAFETYNOTE					= "SafetyNote";
		private const string STR_MATERIAL_COMPANYCODE					= "CompanyCode";
		private const string STR_MATERIAL_CASCODE						= "CASCode";
		private const string STR_MATERIAL_SAPCODE						= "SAPCode";
		private const string STR_MATERIAL_PURCHASINGCODE				= "PurchasingCode";
		private const string STR_MATERIAL_MSDSCODE						= "MSDSCode";
		private const string STR_MATERIAL_COMMENTS						= "Comments";
		private const string STR_MATERIAL_TIMESTAMP						= "TimeStamp";

		/// <summary>
		/// Both bounds are inclusive, giving 22 ids, which equals the number of entries in
		/// strPropertyNames. Changing one without the other breaks the mapping or risks an index
		/// outside the array.
		/// </summary>
		private const int MIN_VAILABLE_ID_FOR_SEARCH					= 900;
		private const int MAX_VAILABLE_ID_FOR_SEARCH					= 921;

		/// <summary>
		/// Position matters: entry k is the name for id 900 + k. So 900 is "MaterialID", 913 is
		/// "Description" and 921 is "TimeStamp". New names must be appended and the maximum raised
		/// to match.
		/// </summary>
		private static string[] strPropertyNames = {
												   STR_MATERIAL_ID,
												   STR_MATERIAL_NAME,
												   STR_MATERIAL_TYPE_ID,
												   STR_MATERIAL_ALIAS,
												   STR_MATERIAL_AVAILPRESSURE,
												   STR_MATERIAL_AVAILPRESSURE_UOM,
												   STR_MATERIAL_AVAILTEMPERATURE,
												   STR_MATERIAL_AVAILTEMPERATURE_UOM,
												   STR_MATERIAL_CLASS,
												   STR_MATERIAL_COST,
												   STR_MATERIAL_COST_UOM,
												   STR_MATERIAL_WHO_ENTERED,
												   STR_MATERIAL_DATASOURCE,
												   STR_MATERIAL_DESCRIPTION,
												   STR_MATERIAL_SAFETYNOTE,
												   STR_MATERIAL_COMPANYCODE,
												   STR_MATERIAL_CASCODE,
												   STR_MATERIAL_SAPCODE,
												   STR_MATERIAL_PURCHASINGCODE,
												   STR_MATERIAL_MSDSCODE,
												   STR_MATERIAL_COMMENTS,
												   STR_MATERIAL_TIMESTAMP
											   };


		/// <summary>
		/// Holds nothing; GetMaterialPropertyName is static and needs no instance.
		/// </summary>
		public MaterialPropertyStringTable()
		{
		}

		/// <summary>
		/// This function returns the propertyName for the given material property.
		/// It's only going to work on the properties available for import, so it's really not
		/// the right place to put this. It'll do for now.
		/// </summary>
		/// <param name="nPropertyID">ID for the property</param>
		/// <returns>the Name for the property, null if it's not in the list</returns>
		public static string GetMaterialPropertyName( int nPropertyID ) 
		{
			String strRetVal = null;

			// Ids below 900 or above 921, including zero and negatives, skip the lookup and return
			// null.
			if ( nPropertyID >= MIN_VAILABLE_ID_FOR_SEARCH && nPropertyID <= MAX_VAILABLE_ID_FOR_SEARCH ) {
				// For id 905 the index is 5, giving "AvailablePressureUOM".
				strRetVal = strPropertyNames[nPropertyID - MIN_VAILABLE_ID_FOR_SEARCH];
			}
			return strRetVal;
		}

	}
}
