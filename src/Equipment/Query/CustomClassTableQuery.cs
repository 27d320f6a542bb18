/*
 * Reads custom equipment class definitions from CustomEquipmentClass by name or by ID.
 * GetCustomClass loads one row into a CustomEquipmentClass and then uses two helper queries held
 * in fields to attach the class's drop-down info and property associations, so all three queries
 * run on the same connection and transaction. The other methods are single-column lookups and an
 * existence check, and each uses only the first matching row.
 */
using System;
using System.Data.OleDb;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class CustomClassTableQuery
	{
		#region Definition
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private const string STR_TABLE_NAME = "CustomEquipmentClass";
		private const string STR_CLASSID_FIELD = "EquipmentClassID";
		private const string STR_CLASSNAME_FIELD = "ClassName";

		private const string STR_EQUIPMENTTYPE_FIELD = "EquipmentType";
		private const string STR_CAPACITYSIZINGBASIS_FIELD = "CapacitySizingBasis";
		private const string STR_DESCRIPTION_FIELD = "Description";
		private const string STR_BASECAPACITY_FIELD = "BaseCapacity";
		private const string STR_BASECAPACITYUOM_FIELD = "BaseCapacityUOM";
		private const string STR_BASECOST_FIELD = "BaseCost";
		private const string STR_BASECOSTUOM_FIELD = "BaseCostUOM";
		private const string STR_BASEYEAR_FIELD = "BaseYear";
		private const string STR_COSTEXPONENT_FIELD = "CostExponent";

		/// <summary>
		/// Both helpers are built in the constructors with the same connection and transaction as
		/// this object, so every command issued during a class load joins the same transaction.
		/// </summary>
		private CustomClassPropertyAssociationTableQuery	m_customClassPropertyAssociationTableQuery;
		private CustomClassDropDownTableQuery				m_customClassDropDownTableQuery;
		#endregion

		public CustomClassTableQuery(OleDbConnection connection)
		{
			m_connection = connection;

			m_customClassPropertyAssociationTableQuery  = new CustomClassPropertyAssociationTableQuery(connection);
			m_customClassDropDownTableQuery				= new CustomClassDropDownTableQuery(connection);
		}
		/// <summary>
		/// Passing the transaction on matters: ADO.NET refuses to execute a command on a connection
		/// with a pending local transaction unless the command carries that transaction.
		/// </summary>
		public CustomClassTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;

			m_customClassDropDownTableQuery				= new CustomClassDropDownTableQuery(connection, transaction);
			m_customClassPropertyAssociationTableQuery	= new CustomClassPropertyAssociationTableQuery(connection, transaction);
		}


		public bool GetCustomClass(string strClassName, out CustomEquipmentClass customEquipmentClass)
		{
			bool bResult = false;
			customEquipmentClass = null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT * FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_CLASSNAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_CLASSNAME_FIELD,OleDbType.VarChar).Value = strClassName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			// Only the first matching row is used. A name that matches no row leaves the out value
			// null and returns false.
			if (myOleDbDataReader.Read())
			{

				customEquipmentClass = new CustomEquipmentClass();
				// ID and name are unboxed directly, so a DBNull in either column throws
				// InvalidCastException.
				customEquipmentClass.nClassID				= (int)myOleDbDataReader[STR_CLASSID_FIELD];
				customEquipmentClass.strClassName           = (string)myOleDbDataReader[STR_CLASSNAME_FIELD];
				// Optional columns go through GetData, so a DBNull leaves the field at the default
				// it has in the new object instead of failing the cast.
				GetData(ref customEquipmentClass.strEquipmentType,		myOleDbDataReader,STR_EQUIPMENTTYPE_FIELD);
				GetData(ref customEquipmentClass.strCapacitySizingBasis,myOleDbDataReader,STR_CAPACITYSIZINGBASIS_FIELD);
				GetData(ref customEquipmentClass.strDescription,		myOleDbDataReader,STR_DESCRIPTION_FIELD);
				GetData(ref customEquipmentClass.nBaseCapacity,			myOleDbDataReader,STR_BASECAPACITY_FIELD);
				GetData(ref customEquipmentClass.strBaseCapacityUOM,	myOleDbDataReader,STR_BASECAPACITYUOM_FIELD);
				GetData(ref customEquipmentClass.nBaseCost,				myOleDbDataReader,STR_BASECOST_FIELD);
				GetData(ref customEquipmentClass.strBaseCostUOM,		myOleDbDataReader,STR_BASECOSTUOM_FIELD);
				GetData(ref customEquipmentClass.nBaseYear,				myOleDbDataReader,STR_BASEYEAR_FIELD);
				GetData(ref customEquipmentClass.nCostExponent,			myOleDbDataReader,STR_COSTEXPONENT_FIELD);


				// A missing drop-down record aborts the load with an exception that carries the
				// class ID.
				if (! m_customClassDropDownTableQuery.GetDropDownInfo(customEquipmentClass.nClassID,out customEquipmentClass.dropDownInfo))
				{
					throw new Exception("Fail to get the custom class drop info. Class ID: "+customEquipmentClass.nClassID);
				}


				// This call's return value is not checked, so the class is still returned when the
				// association lookup finds nothing.
				m_customClassPropertyAssociationTableQuery.GetPropertyAssociation(customEquipmentClass.nClassID,out customEquipmentClass.propertyAssociation);
				
				bResult		= true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}

		/// <summary>
		/// A DBNull column leaves the receiver as it is.
		/// </summary>
		private void GetData<T>(ref T objReceiver, OleDbDataReader reader, string strColumnName)
		{
			// GetOrdinal throws IndexOutOfRangeException when the column is absent, so every name
			// passed here must exist in the selected row.
			int nColumnIndex = reader.GetOrdinal(strColumnName);
			if (reader.IsDBNull(nColumnIndex))
			{
				return;
			}
			// The unboxing cast needs T to match the provider's column type exactly; for example,
			// an Integer column must go into an int field.
			objReceiver = (T)reader[strColumnName];
		}
		
		public bool GetCustomClassIdByName(string strClassName, out int nClassID)
		{
			bool bResult = false;
			// nClassID stays -1 when no row matches.
			nClassID			= -1;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_CLASSID_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_CLASSNAME_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_CLASSNAME_FIELD,OleDbType.VarChar).Value = strClassName;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

			if (myOleDbDataReader.Read())
			{
				nClassID	= (int)myOleDbDataReader[STR_CLASSID_FIELD];
				bResult		= true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}

		public bool GetCustomClassNamebyID(int nClassID, out string strClassName)
		{
			bool bResult = false;
			strClassName = null;

			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT "+STR_CLASSNAME_FIELD+" FROM " + STR_TABLE_NAME
				+ " WHERE " + STR_CLASSID_FIELD + " = ?",m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_CLASSID_FIELD,OleDbType.Integer).Value = nClassID;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			if (myOleDbDataReader.Read())
			{
				strClassName	= (string)myOleDbDataReader[STR_CLASSNAME_FIELD];
				bResult			= true;
			}

			myOleDbDataReader.Close();

			return bResult;
		}
        /// <summary>
        /// Returns true when at least one row already carries this class ID. Only existence is
        /// checked; the row's values are not read.
        /// </summary>
        public bool IsCustomClassIdDuplicated(int nClassID)
        {
            bool bResult = false;

            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT " + STR_CLASSID_FIELD + " FROM " + STR_TABLE_NAME
                + " WHERE " + STR_CLASSID_FIELD + " = ?", m_connection, m_transaction);
            myOleDbCommand.Parameters.Add(STR_CLASSID_FIELD, OleDbType.Integer).Value = nClassID;

            OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();

            if (myOleDbDataReader.Read())
            {
                bResult = true;
            }

            myOleDbDataReader.Close();

            return bResult;
        }
	}
}
