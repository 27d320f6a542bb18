using System.Data.OleDb;
using BelneLia.BatchPlus.Equipment.Modification;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Material.Modification
{
    /// <summary>
    /// Writes the definition row of one custom material property on the shared connection and
    /// transaction, as its equipment twin does.
    /// </summary>
    public class MaterialCustomPropertyPropertySet : EquipmentCustomPropertyPropertySet
    {
        public MaterialCustomPropertyPropertySet(OleDbConnection connection, OleDbTransaction transaction)
            : base(connection, transaction, "INSERT INTO " + TableConstString.MATERIAL_CUSTOM_PROPERTY_TABLE
                + " (" + PropertyNameIdArray.STR_CUSTOM_PROPERTYID + ", PropertyName, ValidationRule) VALUES (?, ?, ?)")
        {
        }
    }
}
