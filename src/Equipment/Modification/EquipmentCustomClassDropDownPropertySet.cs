/*
 * Inserts the drop-down entries of a custom equipment class into CustomEquipmentDropDown, one row
 * per entry, each tagged with the given class ID. The rows are written through the connection and
 * transaction passed to the constructor. Every row gets the category and class ID; the two
 * description columns are added to the column list only when their text is non-empty.
 */
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Modification
{
    public class EquipmentCustomClassDropDownPropertySet
    {

        private OleDbConnection m_connection;
        private OleDbTransaction m_transaction;

        public EquipmentCustomClassDropDownPropertySet(OleDbConnection connection,
            OleDbTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;
        }

        /// <summary>
        /// A null array writes nothing and returns at once; an empty array runs no iterations.
        /// </summary>
        public void SaveCustomClassDropDownInfo(int nClassID,
            CustomEquipmentDropDown[] dropDownInfo)
        {
            if (null == dropDownInfo)
            {
                return;
            }
            foreach (CustomEquipmentDropDown dropDownItem in dropDownInfo)
            {
                // The column list, the placeholder list and the parameter collection are rebuilt
                // for each entry and must grow in step, because OleDb matches ? markers to
                // parameters by position.
                string strField
                    = EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CATEGORY_FIELD + ", "
                    + EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CLASSID_FIELD;

                // A new command is created for each entry, so parameters from one entry never
                // carry into the next.
                OleDbCommand commandAdd = new OleDbCommand();
                commandAdd.Connection = m_connection;
                commandAdd.Transaction = m_transaction;

                OleDbParameter parameter
                     = commandAdd.Parameters.Add(
                     EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CATEGORY_FIELD,
                     OleDbType.VarChar);
                parameter.Value = dropDownItem.strDropDownCategory;
                parameter
                     = commandAdd.Parameters.Add(
                     EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_CLASSID_FIELD,
                     OleDbType.Integer);
                parameter.Value = nClassID;

                string strValues = "?, ?";
                // Example: an entry with only Description2 set yields the columns
                // DropDownCategory, EquipClassID, Description2 and the placeholders ?, ?, ?, with
                // its parameters added in that same order.
                if (null != dropDownItem.strDescription1
                    && dropDownItem.strDescription1.Length > 0)
                {
                    strField += ", " + EquipDatabaseConstant
                        .CUSTOMCLASS_DROPDOWN_DESCRIPTIONONE_FIELD;
                    parameter
                         = commandAdd.Parameters.Add(
                         EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_DESCRIPTIONONE_FIELD,
                         OleDbType.VarChar);
                    parameter.Value = dropDownItem.strDescription1;
                    strValues = strValues + ", ?";
                }
                if (null != dropDownItem.strDescription2
                    && dropDownItem.strDescription2.Length > 0)
                {
                    strField += ", " + EquipDatabaseConstant
                        .CUSTOMCLASS_DROPDOWN_DESCRIPTIONTWO_FIELD;
                    parameter
                         = commandAdd.Parameters.Add(
                         EquipDatabaseConstant.CUSTOMCLASS_DROPDOWN_DESCRIPTIONTWO_FIELD,
                         OleDbType.VarChar);
                    parameter.Value = dropDownItem.strDescription2;
                    strValues = strValues + ", ?";
                }

                // The table and column names come from the constants, so only the values travel as
                // parameters.
                string strInsert =
                    "INSERT INTO " + EquipDatabaseConstant.EQUIPMENT_CUSTOMCLASS_DROPDOWN_TABLE
                    + " (" + strField + ") VALUES (" + strValues + ")";

                commandAdd.CommandText = strInsert;

                commandAdd.ExecuteNonQuery();
            }
        }
    }
}
