// Stand-in for the host's Jet (Microsoft.Jet.OLEDB.4.0) OLE DB classes, which do not run on Linux.
// Only the System.Data.OleDb members that the library calls are here; each hands its work on to
// Microsoft.Data.Sqlite and behaves as Jet does for the library: "Data Source" names the database
// file, a file that does not exist fails to open, "?" placeholders bind by position, integers read
// back as Int32 and DATETIME columns as DateTime, and a finished transaction counts as none.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer,
        VarChar,
        Variant,
        Double,
        Boolean,
        Date
    }

    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection m_connection;

        public OleDbConnection(string strConnectionString)
        {
            // Only the Data Source key is read, so Provider and any other keys are dropped, and a
            // string without Data Source throws here; OleDbConnection instead hands the whole
            // string to the named provider.
            DbConnectionStringBuilder jetBuilder = new DbConnectionStringBuilder();
            jetBuilder.ConnectionString = strConnectionString;
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = (string)jetBuilder["Data Source"];
            builder.Mode = SqliteOpenMode.ReadWrite;
            builder.Pooling = false;
            m_connection = new SqliteConnection(builder.ToString());
        }

        public void Open()
        {
            m_connection.Open();
        }

        public void Close()
        {
            m_connection.Close();
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this, m_connection.BeginTransaction());
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }
    }

    public class OleDbTransaction
    {
        internal SqliteTransaction m_transaction;
        private OleDbConnection m_connection;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;
        }

        /// <summary>
        /// Null once the transaction is committed or rolled back.
        /// </summary>
        public OleDbConnection Connection
        {
            get { return m_connection; }
        }

        public void Commit()
        {
            m_transaction.Commit();
            m_connection = null;
        }

        public void Rollback()
        {
            m_transaction.Rollback();
            m_connection = null;
        }
    }

    public class OleDbParameter
    {
        public object Value;
    }

    public class OleDbParameterCollection
    {
        internal ArrayList m_parameters = new ArrayList();

        /// <summary>
        /// The name and type are ignored and the parameter is only appended, to be bound by its
        /// position in CreateSqliteCommand; OleDbParameterCollection.Add stores the name and
        /// OleDbType on the new parameter.
        /// </summary>
        public OleDbParameter Add(string strName, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter();
            m_parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// The size is dropped too, where the library's overload keeps it in the parameter's Size.
        /// </summary>
        public OleDbParameter Add(string strName, OleDbType type, int nSize)
        {
            return Add(strName, type);
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection;
        public OleDbTransaction Transaction;
        public string CommandText;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string strCommandText)
        {
            CommandText = strCommandText;
        }

        public OleDbCommand(string strCommandText, OleDbConnection connection)
        {
            CommandText = strCommandText;
            Connection = connection;
        }

        public OleDbCommand(string strCommandText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = strCommandText;
            Connection = connection;
            Transaction = transaction;
        }

        public int ExecuteNonQuery()
        {
            return CreateSqliteCommand().ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(CreateSqliteCommand().ExecuteReader());
        }

        /// <summary>
        /// Numbers the "?" placeholders, since SQLite binds an unnamed "?" by name only.
        /// </summary>
        private SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand command = Connection.m_connection.CreateCommand();
            if (Transaction != null && Transaction.Connection != null)
            {
                command.Transaction = Transaction.m_transaction;
            }
            StringBuilder text = new StringBuilder();
            int nIndex = 0;
            foreach (char c in CommandText)
            {
                if (c == '?')
                {
                    command.Parameters.AddWithValue("@p" + nIndex, ((OleDbParameter)Parameters.m_parameters[nIndex]).Value ?? DBNull.Value);
                    text.Append("@p" + nIndex++);
                }
                else
                {
                    text.Append(c);
                }
            }
            command.CommandText = text.ToString();
            return command;
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader m_reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
        }

        public bool Read()
        {
            return m_reader.Read();
        }

        public void Close()
        {
            m_reader.Close();
        }

        public object this[int nIndex]
        {
            get
            {
                if (m_reader.IsDBNull(nIndex))
                {
                    return DBNull.Value;
                }
                Type type = GetFieldType(nIndex);
                if (type == typeof(DateTime))
                {
                    return DateTime.Parse(m_reader.GetString(nIndex), CultureInfo.CurrentCulture);
                }
                return type == typeof(object) ? m_reader.GetValue(nIndex) : Convert.ChangeType(m_reader.GetValue(nIndex), type);
            }
        }

        public object this[string strName]
        {
            get { return this[GetOrdinal(strName)]; }
        }

        public int GetOrdinal(string strName)
        {
            return m_reader.GetOrdinal(strName);
        }

        public bool IsDBNull(int nIndex)
        {
            return m_reader.IsDBNull(nIndex);
        }

        internal int FieldCount
        {
            get { return m_reader.FieldCount; }
        }

        internal string GetName(int nIndex)
        {
            return m_reader.GetName(nIndex);
        }

        /// <summary>
        /// The type that Jet gives a column, from the type the schema declares for it.
        /// </summary>
        internal Type GetFieldType(int nIndex)
        {
            string strType = m_reader.GetDataTypeName(nIndex).ToUpperInvariant();
            if (strType.Contains("INT"))
            {
                return typeof(Int32);
            }
            if (strType.Contains("DATE"))
            {
                return typeof(DateTime);
            }
            if (strType.Contains("DOUB") || strType.Contains("REAL") || strType.Contains("FLOA"))
            {
                return typeof(Double);
            }
            return typeof(object);
        }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand m_selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            m_selectCommand = selectCommand;
        }

        public OleDbDataAdapter(string strSelectCommandText, OleDbConnection connection)
        {
            m_selectCommand = new OleDbCommand(strSelectCommandText, connection);
        }

        /// <summary>
        /// Adds a table of typed columns that holds every row of the query.
        /// </summary>
        public int Fill(DataSet dataSet, string strSrcTable)
        {
            // Tables.Add throws if the data set already holds a table of this name, whereas
            // OleDbDataAdapter.Fill appends the rows to that existing table.
            DataTable table = dataSet.Tables.Add(strSrcTable);
            // The command's connection is used as it is, so it must already be open;
            // OleDbDataAdapter.Fill opens a closed connection itself and closes it again
            // afterwards.
            OleDbDataReader reader = m_selectCommand.ExecuteReader();
            for (int i = 0; i < reader.FieldCount; ++i)
            {
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }
            while (reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; ++i)
                {
                    values[i] = reader[i];
                }
                table.Rows.Add(values);
            }
            reader.Close();
            return table.Rows.Count;
        }
    }
}
