namespace BelneLia.BatchPlus.Interfaces
{
    internal class PropertyNameIdArray
    {
        /// <summary>
        /// The order of this array fixes the index used by GetPropertyNameFromIndex; it matches the
        /// ID sequence, so index i pairs with ID 900 + i.
        /// </summary>
        private static string[] strPropertyNames = new string[] { 
            "MaterialID", "MaterialName", "MaterialTypeID", "Alias", "AvailablePressure", "AvailablePressureUOM", "AvailableTemperature", "AvailableTemperatureUOM", "Class", "Cost", "CostUOM", "WhoEntered", "DataSource", "Description", "SafetyNote", 
            "CompanyCode", "CASCode", "SAPCode", "PurchasingCode", "MSDSCode", "Comments", "TimeStamp"
         };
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
        /// Maps a built-in material field name to its fixed ID in the range 900 to 921; any other
        /// name, or null, gives -1.
        /// </summary>
        public static int GetPropertyIDFromName(string strPropertyName)
        {
            // Stays -1 unless a name matches; comparison is exact and case-sensitive.
            int num = -1;
            string str = strPropertyName;
            if (str != null)
            {
                // MaterialID is tested first and answered in the else branch with 900; every other
                // name falls through the chain below.
                if (!(str == "MaterialID"))
                {
                    if (str == "MaterialName")
                    {
                        return 0x385;
                    }
                    if (str == "MaterialTypeID")
                    {
                        return 0x386;
                    }
                    if (str == "Alias")
                    {
                        return 0x387;
                    }
                    if (str == "AvailablePressure")
                    {
                        return 0x388;
                    }
                    if (str == "AvailablePressureUOM")
                    {
                        return 0x389;
                    }
                    if (str == "AvailableTemperature")
                    {
                        return 0x38a;
                    }
                    if (str == "AvailableTemperatureUOM")
                    {
                        return 0x38b;
                    }
                    if (str == "Class")
                    {
                        return 0x38c;
                    }
                    if (str == "Cost")
                    {
                        return 0x38d;
                    }
                    if (str == "CostUOM")
                    {
                        // Decimal 910 is the same as 0x38E, so the sequence stays unbroken between
                        // Cost and WhoEntered.
                        return 910;
                    }
                    if (str == "WhoEntered")
                    {
                        return 0x38f;
                    }
                    if (str == "DataSource")
                    {
                        return 0x390;
                    }
                    if (str == "Description")
                    {
                        return 0x391;
                    }
                    if (str == "SafetyNote")
                    {
                        return 0x392;
                    }
                    if (str == "CompanyCode")
                    {
                        return 0x393;
                    }
                    if (str == "CASCode")
                    {
                        return 0x394;
                    }
                    if (str == "SAPCode")
                    {
                        return 0x395;
                    }
                    if (str == "PurchasingCode")
                    {
                        return 0x396;
                    }
                    if (str == "MSDSCode")
                    {
                        return 0x397;
                    }
                    if (str == "Comments")
                    {
                        // Decimal 920 equals 0x398, keeping Comments between MSDSCode and
                        // TimeStamp.
                        return 920;
                    }
                    if (str == "TimeStamp")
                    {
                        return 0x399;
                    }
                }
                else
                {
                    return 900;
                }
            }
            return num;
        }

        /// <summary>
        /// Inverse of GetPropertyIDFromName; both must change together or a round trip of name to
        /// ID to name breaks. IDs outside 900 to 921 give null.
        /// </summary>
        public static string GetPropertyNameFromID(int nPropertyID)
        {
            string str = null;
            switch (nPropertyID)
            {
                case 900:
                    return "MaterialID";

                case 0x385:
                    return "MaterialName";

                case 0x386:
                    return "MaterialTypeID";

                case 0x387:
                    return "Alias";

                case 0x388:
                    return "AvailablePressure";

                case 0x389:
                    return "AvailablePressureUOM";

                case 0x38a:
                    return "AvailableTemperature";

                case 0x38b:
                    return "AvailableTemperatureUOM";

                case 0x38c:
                    return "Class";

                case 0x38d:
                    return "Cost";

                case 910:
                    return "CostUOM";

                case 0x38f:
                    return "WhoEntered";

                case 0x390:
                    return "DataSource";

                case 0x391:
                    return "Description";

                case 0x392:
                    return "SafetyNote";

                case 0x393:
                    return "CompanyCode";

                case 0x394:
                    return "CASCode";

                case 0x395:
                    return "SAPCode";

                case 0x396:
                    return "PurchasingCode";

                case 0x397:
                    return "MSDSCode";

                case 920:
                    return "Comments";

                case 0x399:
                    return "TimeStamp";
            }
            return str;
        }

        /// <summary>
        /// Returns null for an index below 0 or at or past the array length instead of throwing.
        /// </summary>
        public static string GetPropertyNameFromIndex(int nIndex)
        {
            string str = null;
            if ((nIndex >= 0) && (nIndex < strPropertyNames.Length))
            {
                str = strPropertyNames[nIndex];
            }
            return str;
        }

        public static int GetPropertySize()
        {
            return strPropertyNames.Length;
        }
    }
}
