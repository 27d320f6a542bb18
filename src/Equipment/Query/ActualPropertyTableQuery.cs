/*
 * Builds a short display string for one equipment item from two of its property rows in
 * ActualEquipmentProperty. Property 1 supplies a number with its unit, and property 65 supplies
 * free text. GetExtraInfo runs one parameterized query on the stored connection, inside the
 * transaction when one was given, and returns false when neither row contributed anything.
 */
using System;
using System.Data.OleDb;

namespace BelneLia.BatchPlus.Equipment.Query
{
	public class ActualPropertyTableQuery
	{
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;

		private const string STR_TABLE_NAME			= "ActualEquipmentProperty";
		private const string STR_ID_FIELD			= "ActualEquipmentID";
		private const string STR_PROPERTYID_FIELD	= "EquipmentPropertyID";
		private const string STR_DOUBLEVAL_FIELD	= "DoubleValue";
		private const string STR_PROPERTYNAME_FIELD	= "PropertyName";
		private const string STR_VALUEUOM_FIELD		= "ValueUOM";
		private const string STR_TEXTVAL_FIELD		= "TextValue";

		public ActualPropertyTableQuery(OleDbConnection connection)
		{
			m_connection = connection;
		}
		public ActualPropertyTableQuery(OleDbConnection connection, OleDbTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}
		public bool GetExtraInfo(int nEquipmentID, out string strExtraInfo)
		{
			bool bResult		= false;
			strExtraInfo		= null;

			// OLE DB binds ? placeholders by position, not by name, so the three Add calls must
			// stay in this order: equipment ID, then 1, then 65. The repeated parameter name does
			// no harm.
			OleDbCommand myOleDbCommand = new OleDbCommand("SELECT * FROM "+STR_TABLE_NAME
				+ " WHERE " + STR_ID_FIELD + " = ? AND ("
				+ STR_PROPERTYID_FIELD + " = ? OR " + STR_PROPERTYID_FIELD + " = ?) ORDER BY " + STR_PROPERTYID_FIELD,m_connection,m_transaction);
			myOleDbCommand.Parameters.Add(STR_ID_FIELD,OleDbType.Integer).Value = nEquipmentID;
			myOleDbCommand.Parameters.Add(STR_PROPERTYID_FIELD,OleDbType.Integer).Value = 1;
			myOleDbCommand.Parameters.Add(STR_PROPERTYID_FIELD,OleDbType.Integer).Value = 65;

			OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            
			// Property 1 is read before property 65, so the text follows the number.
			while (myOleDbDataReader.Read())
			{
				int nPropertyID = (int)myOleDbDataReader[STR_PROPERTYID_FIELD];

				switch (nPropertyID)
				{
					case 1 :
						if (! System.Convert.IsDBNull(myOleDbDataReader[STR_DOUBLEVAL_FIELD]))
						{
							// Formats to two decimals: a value of 12.345 with unit m3 gives "12.35
							// m3", and a later property 65 row with text Steel makes it "12.35 m3;
							// Steel".
							strExtraInfo = ((double)myOleDbDataReader[STR_DOUBLEVAL_FIELD]).ToString("0.00");
						}

						if (! System.Convert.IsDBNull(myOleDbDataReader[STR_VALUEUOM_FIELD]))
						{
							strExtraInfo = strExtraInfo + " " + myOleDbDataReader[STR_VALUEUOM_FIELD].ToString();
						}
						break;

					case 65 :
					{
						// The separator is added only when property 1 produced something, so text
						// on its own comes out with no leading "; ".
						if (strExtraInfo != null)
						{
							strExtraInfo = strExtraInfo + "; ";
						}

						if (! System.Convert.IsDBNull(myOleDbDataReader[STR_TEXTVAL_FIELD]))
						{
							strExtraInfo = strExtraInfo + myOleDbDataReader[STR_TEXTVAL_FIELD].ToString();
						}
					}
						break;
				}
			}

			myOleDbDataReader.Close();

			// null means no row contributed anything. An empty TextValue string still counts as
			// found, because null + "" yields "".
			if (strExtraInfo != null)
			{
				bResult = true;
			}

			return bResult;
		}
	}
}
