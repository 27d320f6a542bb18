/*
 * Defines the integer IDs that tag material properties when they are saved and looked up by name.
 * The common fields sit in the 900s, with 910 and 913 left unassigned. The composition and
 * server-import fields run from 921 to 924, and custom properties start at 1000. The last two
 * constants bound the built-in ID range.
 */
namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Material property IDs. The common IDs are the positions in MaterialPropertyStringTable
	/// (900 is MaterialID); built-in property IDs run from 1 to
	/// BUILDIN_PROPERTY_USER_SPECIFICATION + 9 * OFFSET.
	/// </summary>
	public class MaterialPropertyConst
	{
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ID			= 900;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_NAME			= 901;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_MATERIALTYPE_ID		= 902;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_MATERIAL_ALIAS		= 903;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_PRESSURE				= 904;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_PRESSURE_UNITS		= 905;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_TEMPERATURE			= 906;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_TEMPERATURE_UNITS		= 907;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_CLASS					= 908;
		/// <summary>
		/// Cost and the code fields below lack the COMMONPROPERTY part of the name but share the
		/// same 900-based numbering.
		/// </summary>
		public const int MATERIAL_PROPERTY_COST									= 909;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_WHO_ENTERED			= 911;
		public const int MATERIAL_PROPERTY_DATASOURCE							= 912;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_SAFETY_NOTE			= 914;
		public const int MATERIAL_PROPERTY_COMPANYCODE							= 915;
		public const int MATERIAL_PROPERTY_CASCODE								= 916;
		public const int MATERIAL_PROPERTY_SAPCODE								= 917;
		public const int MATERIAL_PROPERTY_PURCHASINGCODE						= 918;
		public const int MATERIAL_PROPERTY_MSDSCODE								= 919;
		public const int MATERIAL_COMMONPROPERTY_PROPERTY_COMMENTS				= 920;

		/// <summary>
		/// The tests save these as Property(921, timestamp), (922, mixture), (923, 42) and (924,
		/// "BRINE-S"). They read them back from MaterialServerInfo and MaterialComposition rather
		/// than from the common row.
		/// </summary>
		public const int MATERIAL_TIMESTAMP										= 921;
		public const int MATERIAL_COMPOSITION									= 922;
		public const int MATERIAL_SERVERINFO_SOURCE_MATERIAL_ID					= 923;
		public const int MATERIAL_SERVERINFO_SOURCE_MATERIAL_NAME				= 924;

		/// <summary>
		/// The tests save a custom property under this ID, while the stored row carries the custom
		/// definition's own ID (5001 in the material tests).
		/// </summary>
		public const int CUSTOM_PROPERTY_MIN_ID									= 1000;
		public const int BUILDIN_PROPERTY_USER_SPECIFICATION					= 89;
		/// <summary>
		/// With the range in the class summary, the top built-in ID is 89 + 9 * 90 = 899, one below
		/// the first common ID 900.
		/// </summary>
		public const int OFFSET													= 90;
	}
}
