using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Material.Modification
{
    /// <summary>
    /// Writes the drop-down choices of one custom material property, one row per choice, as its
    /// equipment twin does.
    /// </summary>
    public class MaterialCustomPropertyDropDownSet : EquipmentCustomPropertyDropDownSet
    {
        public MaterialCustomPropertyDropDownSet(OleDbConnection connection, OleDbTransaction transaction)
            : base(connection, transaction, "INSERT INTO " + TableConstString.MATERIAL_CUSTOMPROPERTY_DROPDOWN_TABLE
                + " (" + PropertyNameIdArray.STR_CUSTOM_PROPERTYID + ", " + PropertyNameIdArray.STR_CUSTOM_PROPERTY_DROPDOWN_CHOICES + ") VALUES (?, ?)")
        {
        }
    }
}
