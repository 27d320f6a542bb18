/*
 * Maps the 22 built-in material field names to numeric property IDs and back. The private name
 * array fixes the order, and the two lookup methods give the name at index i the ID 900 + i. The
 * public string constants repeat those names and add column names for the composition,
 * custom-property and property-value tables. All members are static, hold no changing state, and
 * can be called in any order.
 */
namespace BelneLia.BatchPlus.Interfaces
{
    internal class PropertyNameIdArray
    {
        /// <summary>
        /// The order of this array is a contract: GetPropertyNameFromIndex reads it directly, and
        /// index i pairs with ID 900 + i in the two ID lookups. For example, index 0 is
        /// "MaterialID"/900 and index 21 is "TimeStamp"/921. Inserting or reordering names here
        /// without changing both switch chains breaks that pairing.
        /// </summary>
        private static string[] strPropertyNames = new string[] { 
            "MaterialID", "MaterialName", "MaterialTypeID", "Alias", "AvailablePressure", "AvailablePressureUOM", "AvailableTemperature", "AvailableTemperatureUOM", "Class", "Cost", "CostUOM", "WhoEntered", "DataSource", "Description", "SafetyNote", 
            "CompanyCode", "CASCode", "SAPCode", "PurchasingCode", "MSDSCode", "Comments", "TimeStamp"
         };
        /// <summary>
        /// Several constants share a value, such as STR_MATERIAL_ID and STR_PROPERTY_MATID, both
        /// "MaterialID". Testing a column name against either one is the same check.
        /// </summary>
        public const string STR_COMPOSITION_AMOUNT = "Amount";
        public const string STR_COMPOSITION_AMOUNTUOM = "AmountUOM";
        public const string STR_COMPOSITION_COMPONENTID = "ComponentID";
        public const string STR_COMPOSITION_PHASE = "Phase";
        public const string STR_CUSTOM_PROPERTY_DROPDOWN_CHOICES = "PropertyDropDownChoices";
        public const string STR_CUSTOM_PROPERTYID = "MaterialPropertyID";
        public const string STR_MATERIAL_ALIAS = "Alias";
        public const string STR_MATERIAL_AVAILPRESSURE = "AvailablePressure";
        public const string STR_MATERIAL_AVAILPRESSURE_UOM = "AvailablePressureUOM";
        public const string STR_MATERIAL_AVAILTEMPERATURE = "AvailableTemperature";
        public const string STR_MATERIAL_AVAILTEMPERATURE_UOM = "AvailableTemperatureUOM";
        public const string STR_MATERIAL_CASCODE = "CASCode";
        public const string STR_MATERIAL_CLASS = "Class";
        public const string STR_MATERIAL_COMMENTS = "Comments";
        public const string STR_MATERIAL_COMPANYCODE = "CompanyCode";
        public const string STR_MATERIAL_COST = "Cost";
        public const string STR_MATERIAL_COST_UOM = "CostUOM";
        public const string STR_MATERIAL_DATASOURCE = "DataSource";
        public const string STR_MATERIAL_DESCRIPTION = "Description";
        public const string STR_MATERIAL_ID = "MaterialID";
        public const string STR_MATERIAL_MSDSCODE = "MSDSCode";
        public const string STR_MATERIAL_NAME = "MaterialName";
        public const string STR_MATERIAL_PURCHASINGCODE = "PurchasingCode";
        public const string STR_MATERIAL_SAFETYNOTE = "SafetyNote";
        public const string STR_MATERIAL_SAPCODE = "SAPCode";
        public const string STR_MATERIAL_TIMESTAMP = "TimeStamp";
        public const string STR_MATERIAL_TYPE_ID = "MaterialTypeID";
        public const string STR_MATERIAL_WHO_ENTERED = "WhoEntered";
        public const string STR_PROPERTY_MATID = "MaterialID";
        public const string STR_PROPERTY_NUMVALUE = "DoubleValue";
        public const string STR_PROPERTY_PROPERTYID = "MaterialPropertyID";
        public const string STR_PROPERTY_TEXTVALUE = "TextValue";
        public const string STR_PROPERTY_VALUEUOM = "ValueUOM";

        /// <summary>
        /// Resolves a name with a chain of case-sensitive, ordinal equality tests, so "Cost" gives
        /// 909 but "cost" or " Cost" gives -1. A null argument skips every test and also returns
        /// -1. Every ID it can return lies in 900–921.
        /// </summary>
        public static int GetPropertyIDFromName(string strPropertyName)
        {
            int nPropertyID = -1;
            if (strPropertyName != null)
            {
                // "MaterialID" is handled by the else branch below, which returns 900. Every other
                // known name returns from inside this block.
                if (strPropertyName != "MaterialID")
                {
                    if (strPropertyName == "MaterialName")
                    {
                        return 901;
                    }
                    if (strPropertyName == "MaterialTypeID")
                    {
                        return 902;
                    }
                    if (strPropertyName == "Alias")
                    {
                        return 903;
                    }
                    if (strPropertyName == "AvailablePressure")
                    {
                        return 904;
                    }
                    if (strPropertyName == "AvailablePressureUOM")
                    {
                        return 905;
                    }
                    if (strPropertyName == "AvailableTemperature")
                    {
                        return 906;
                    }
                    if (strPropertyName == "AvailableTemperatureUOM")
                    {
                        return 907;
                    }
                    if (strPropertyName == "Class")
                    {
                        return 908;
                    }
                    if (strPropertyName == "Cost")
                    {
                        return 909;
                    }
                    if (strPropertyName == "CostUOM")
                    {
                        return 910;
                    }
                    if (strPropertyName == "WhoEntered")
                    {
                        return 911;
                    }
                    if (strPropertyName == "DataSource")
                    {
                        return 912;
                    }
                    if (strPropertyName == "Description")
                    {
                        return 913;
                    }
                    if (strPropertyName == "SafetyNote")
                    {
                        return 914;
                    }
                    if (strPropertyName == "CompanyCode")
                    {
                        return 915;
                    }
                    if (strPropertyName == "CASCode")
                    {
                        return 916;
                    }
                    if (strPropertyName == "SAPCode")
                    {
                        return 917;
                    }
                    if (strPropertyName == "PurchasingCode")
                    {
                        return 918;
                    }
                    if (strPropertyName == "MSDSCode")
                    {
                        return 919;
                    }
                    if (strPropertyName == "Comments")
                    {
                        return 920;
                    }
                    if (strPropertyName == "TimeStamp")
                    {
                        return 921;
                    }
                }
                else
                {
                    return 900;
                }
            }
            // Reached only for a null name or a name that matched none of the 22 tests, so it
            // returns -1.
            return nPropertyID;
        }

        /// <summary>
        /// Inverse of GetPropertyIDFromName. For example, 910 gives "CostUOM", and any ID outside
        /// 900–921, including -1, falls through the switch and returns null. Round trips hold for
        /// all 22 names: GetPropertyNameFromID(GetPropertyIDFromName("Alias")) is "Alias".
        /// </summary>
        public static string GetPropertyNameFromID(int nPropertyID)
        {
            string strPropertyName = null;
            switch (nPropertyID)
            {
                case 900:
                    return "MaterialID";

                case 901:
                    return "MaterialName";

                case 902:
                    return "MaterialTypeID";

                case 903:
                    return "Alias";

                case 904:
                    return "AvailablePressure";

                case 905:
                    return "AvailablePressureUOM";

                case 906:
                    return "AvailableTemperature";

                case 907:
                    return "AvailableTemperatureUOM";

                case 908:
                    return "Class";

                case 909:
                    return "Cost";

                case 910:
                    return "CostUOM";

                case 911:
                    return "WhoEntered";

                case 912:
                    return "DataSource";

                case 913:
                    return "Description";

                case 914:
                    return "SafetyNote";

                case 915:
                    return "CompanyCode";

                case 916:
                    return "CASCode";

                case 917:
                    return "SAPCode";

                case 918:
                    return "PurchasingCode";

                case 919:
                    return "MSDSCode";

                case 920:
                    return "Comments";

                case 921:
                    return "TimeStamp";
            }
            return strPropertyName;
        }

        /// <summary>
        /// The bounds check turns negative or too-large indexes into null instead of an exception.
        /// For example, 3 gives "Alias" (ID 903), 22 gives null and -1 gives null.
        /// </summary>
        public static string GetPropertyNameFromIndex(int nIndex)
        {
            string strPropertyName = null;
            if ((nIndex >= 0) && (nIndex < strPropertyNames.Length))
            {
                strPropertyName = strPropertyNames[nIndex];
            }
            return strPropertyName;
        }

        /// <summary>
        /// Returns 22, so valid indexes for GetPropertyNameFromIndex run from 0 through 21.
        /// </summary>
        public static int GetPropertySize()
        {
            return strPropertyNames.Length;
        }
    }
}
