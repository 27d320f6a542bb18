/*
 * Names the equipment database's tables and columns as string constants, grouped by table, so the
 * SQL built in the modification classes can refer to them. It also maps the numeric IDs 421 to 442
 * of the common equipment properties onto column names of ActualEquipmentCommon.
 * EquipmentCommonPropertySet turns a property ID into the column it updates through
 * GetPropertyName. The custom class, association and drop-down writers build their INSERT and
 * UPDATE text from the CUSTOMCLASS constants. Renaming a common column means changing both the
 * constant and the matching entry in the lookup array, which is kept separately.
 */
namespace BelneLia.BatchPlus.Equipment.Modification
{
    /// <summary>
    /// Holds only const members; every value is a table or column name, and each group below starts
    /// with the table name followed by the columns of that table.
    /// </summary>
    public class EquipDatabaseConstant
    {
        // Equipment Basic
        public const string EQUIPMENT_COMMON_TABLE = "ActualEquipmentCommon";
        /// <summary>
        /// ActualEquipmentID is the key that every UPDATE and DELETE on the common table filters
        /// on; the same column name recurs in the property and association tables as their link
        /// back to a common row.
        /// </summary>
        public const string COMMON_EQUIP_ID_FIELD = "ActualEquipmentID";
        public const string COMMON_CLASS_ID_FIELD = "EquipmentClassID";
        public const string COMMON_PLANT_ID_FIELD = "PlantID";
        public const string COMMON_AREA_ID_FIELD = "AreaID";
        public const string COMMON_FACTORY_ID_FIELD = "FactoryID";
        public const string COMMON_BUILDING_ID_FIELD = "BuildingID";
        /// <summary>
        /// The equipment's name lives in the BPTag column: both
        /// EquipmentCommonPropertySet.NewRecord overloads write the new name here.
        /// </summary>
        public const string COMMON_NAME_FIELD = "BPTag";
        public const string COMMON_MANUFACTURER_FIELD = "Manufacturer";
        public const string COMMON_SERIALNUMBER_FIELD = "SerialNumber";
        public const string COMMON_MODELNUMBER_FIELD = "ModelNumber";
        public const string COMMON_DESCRIPTION_FIELD = "Description";
        public const string COMMON_SAFETYNOTE_FIELD = "SafetyNote";
        public const string COMMON_COMPANYCODE_FIELD = "CompanyCode";
        public const string COMMON_COMMENTS_FIELD = "COMMENTS";
        public const string COMMON_SAPNUMBER_FIELD = "SAPNumber";
        public const string COMMON_MIN_PRESSURE_FIELD = "MinimumDesignPressure";
        public const string COMMON_MAX_PRESSURE_FIELD = "MaximumDesignPressure";
        public const string COMMON_MIN_TEMP_FIELD = "MinimumDesignTemperature";
        public const string COMMON_MAX_TEMP_FIELD = "MaximumDesignTemperature";
        public const string COMMON_PRESSUREUOM_FIELD = "PressureUOM";
        public const string COMMON_TEMPERATUREUOM_FIELD = "TemperatureUOM";
        public const string COMMON_POOL_FIELD = "Pool";

        // Equipment Server Information
        public const string EQUIPMENT_SERVER_TABLE = "EquipmentServerInfo";
        /// <summary>
        /// ServerInfoTableQuery does not use these constants but repeats the same table and column
        /// names in its own fields, so a rename here has to be repeated there.
        /// </summary>
        public const string SERVER_BPID_FIELD = "BatchPlusEquipmentID";
        public const string SERVER_ID_FIELD = "ServerEquipmentID";
        public const string SERVER_EQUIPNAME_FIELD = "ServerEquipmentName";
        public const string SERVER_SERVERNAME_FIELD = "ServerName";
        public const string SERVER_DATABANK_FIELD = "ServerDataBankName";
        public const string SERVER_TIMESTAMP_FIELD = "EquipmentTimeStamp";

        // Equipment Property
        public const string EQUIPMENT_PROPERTY_TABLE = "ActualEquipmentProperty";
        public const string PROPERTY_EQUIPID_FIELD = "ActualEquipmentID";
        public const string PROPERTY_PROPERTYID_FIELD = "EquipmentPropertyID";
        public const string PROPERTY_PROPERTYNAME_FIELD = "PropertyName";
        public const string PROPERTY_DOUBLE_FIELD = "DoubleValue";
        public const string PROPERTY_VALUEUOM_FIELD = "ValueUOM";
        public const string PROPERTY_TEXT_FIELD = "TextValue";

        // Equipment Custom Property Info
        public const string EQUIPMENT_CUSTOMPROPERTY_TABLE = "CustomEquipmentProperty";
        public const string CUSTOMPROPERTY_PROPERTYID_FIELD = "EquipmentPropertyID";
        public const string CUSTOMPROPERTY_PROPERTYNAME_FIELD = "PropertyName";
        public const string CUSTOMPROPERTY_VALIDATION_FIELD = "ValidationRule";

        // Equipment Custom Property Drop Down Info
        public const string EQUIPMENT_CUSTOMPROPERTY_DROPDOWN_TABLE =
            "CustomEquipmentPropertyDropDown";
        public const string CUSTOMPROPERTY_DROPDOWN_PROPERTYID_FIELD = "EquipmentPropertyID";
        public const string CUSTOMPROPERTY_DROPDOWN_CHOICE_FIELD = "PropertyDropDownChoices";

        // Equipment Property Info
        public const string EQUIPMENT_EQUIPMENTPROPERTY_TABLE = "EquipmentProperty";
        public const string EQUIPMENTPROPERTY_PROPERTYID_FIELD = "EquipmentPropertyID";
        public const string EQUIPMENTPROPERTY_PROPERTYNAME_FIELD = "PropertyName";

        // Equipment Pool
        public const string EQUIPMENT_POOL_TABLE = "EquipmentPool";
        public const string EQUIPMENT_POOL_POOLID_FIELD = "EquipmentPoolID";
        public const string EQUIPMENT_POOL_EQUIPID_FIELD = "EquipmentID";

        // Equipment Custom Class Info
        public const string EQUIPMENT_CUSTOMCLASS_TABLE = "CustomEquipmentClass";
        public const string CUSTOMCLASS_CLASSID_FIELD = "EquipmentClassID";
        public const string CUSTOMCLASS_CLASSNAME_FIELD = "ClassName";
        public const string CUSTOMCLASS_EQUIPTYPE_FIELD = "EquipmentType";
        public const string CUSTOMCLASS_CAPACITYSIZINGBASIS_FIELD = "CapacitySizingBasis";
        public const string CUSTOMCLASS_DESCRIPTION_FIELD = "Description";
        public const string CUSTOMCLASS_BASECAPACITY_FIELD = "BaseCapacity";
        public const string CUSTOMCLASS_BASECAPACITYUOM_FIELD = "BaseCapacityUOM";
        public const string CUSTOMCLASS_BASECOST_FIELD = "BaseCost";
        public const string CUSTOMCLASS_BASECOSTUOM_FIELD = "BaseCostUOM";
        public const string CUSTOMCLASS_BASEYEAR_FIELD = "BaseYear";
        public const string CUSTOMCLASS_COSTEXPONENT_FIELD = "CostExponent";

        // Equipment Custom Class Property Association Info
        public const string EQUIPMENT_CUSTOMCLASS_PROPERTYASSOCIATION_TABLE =
            "CustomEquipmentClassPropertyAssociation";
        public const string CUSTOMCLASS_PROPERTYASSOCIATION_CLASSID_FIELD =
            "EquipmentClassID";
        public const string CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYID_FIELD =
            "EquipmentPropertyID";
        public const string CUSTOMCLASS_PROPERTYASSOCIATION_PROPERTYUOMBASIS_FIELD =
            "PropertyUOMBasis";

        // Custom Class Drop Down Info
        public const string EQUIPMENT_CUSTOMCLASS_DROPDOWN_TABLE = "CustomEquipmentDropDown";
        public const string CUSTOMCLASS_DROPDOWN_CATEGORY_FIELD = "DropDownCategory";
        /// <summary>
        /// Unlike the other class tables, whose class column is EquipmentClassID, the drop-down
        /// table names it EquipClassID; the drop-down INSERT builds its column list from this
        /// constant.
        /// </summary>
        public const string CUSTOMCLASS_DROPDOWN_CLASSID_FIELD = "EquipClassID";
        public const string CUSTOMCLASS_DROPDOWN_DESCRIPTIONONE_FIELD = "Description1";
        public const string CUSTOMCLASS_DROPDOWN_DESCRIPTIONTWO_FIELD = "Description2";

        // Plant
        public const string EQUIPMENT_PLANT_TABLE = "Plant";
        public const string PLANT_ID_FIELD = "PlantID"; // int
        public const string PLANT_NAME_FIELD = "PlantName"; // string

        // Project
        public const string EQUIPMENT_PLANT_TO_PROJECT_TABLE = "Plant-To-Project";
        public const string PROJECT_ID_FIELD = "ProjectID";

        // Equipment Association Information
        public const string EQUIPMENT_ASSOCIATION_TABLE = "AssociatedEquipment";
        public const string ASSOCIATION_ACTUALEQUIPMENTID = "ActualEquipmentID";
        public const string ASSOCIATION_ASSOCIATEDEQUIPMENTID = "AssociatedEquipmentID";

        public EquipDatabaseConstant()
        {
        }
    }

    public class EquipCommonPropertyStringTable
    {
        /// <summary>
        /// Positional table: the entry at index i is the column for property ID 421 + i, and the
        /// entries follow the same order as the COMMON field constants above, so inserting or
        /// reordering an entry shifts every later ID onto a different column.
        /// </summary>
        static string[] strTable = {"ActualEquipmentID",
			"EquipmentClassID",
			"PlantID",
            "AreaID",
            "FactoryID",
            "BuildingID",
			"BPTag",
			"Manufacturer",
			"SerialNumber",
			"ModelNumber",
            "Description",
            "SafetyNote",
            "CompanyCode",
			"COMMENTS",
            "SAPNumber",
			"MinimumDesignPressure",
            "MaximumDesignPressure",
            "MinimumDesignTemperature",
            "MaximumDesignTemperature",
            "PressureUOM",
            "TemperatureUOM",
			"Pool"
        };

        /// <summary>
        /// Returns the common-table column for a property ID, or null for any ID outside 421 to
        /// 442; EquipmentCommonPropertySet.UpdateProperty treats that null as not a common property
        /// and skips the update. Example: 430 gives index 9, "ModelNumber"; 442 gives index 21,
        /// "Pool"; 443 gives null.
        /// </summary>
        public static string GetPropertyName(int nPropertyID)
        {
            string strPropertyName = null;
            // The bounds match the 22 entries of strTable, so every ID in range indexes inside the
            // array.
            if (nPropertyID >= 421
                && nPropertyID <= 442)
            {
                strPropertyName = strTable[nPropertyID - 421];
            }
            return strPropertyName;
        }
    }
}
