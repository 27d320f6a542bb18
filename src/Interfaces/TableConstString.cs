namespace BelneLia.BatchPlus.Interfaces
{
	/// <summary>
	/// Summary description for TableConstString.
	/// </summary>
	internal class TableConstString
	{
		/// <summary>
		/// Table name constant strings
		/// </summary>
		public const string MATERIAL_COMMON_TABLE_NAME						= "ActualMaterialCommon";
		/// <summary>
		/// These names have to match the table names in the local database file.
		/// </summary>
		public const string MATERIAL_PROPERTY_TABLE_NAME					= "ActualMaterialProperty";
		public const string MATERIAL_COMPOSITION_TABLE_NAME					= "MaterialComposition";
		public TableConstString()
		{
		}
		
		// These are to support the custom properties table
		public const string MATERIAL_CUSTOMPROPERTY_DROPDOWN_TABLE			= "CustomMaterialPropertyDropdown";
		public const string MATERIAL_CUSTOM_PROPERTY_TABLE					= "CustomMaterialProperty";

	}
}
