using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using BelneLia.BatchPlus.Example;
using BelneLia.BatchPlus.Interfaces;

namespace BelneLia.BatchPlus.Tests
{
    /// <summary>
    /// A new project database from the schema in a temp folder, and the host's own reads and
    /// writes on it.
    /// </summary>
    internal static class TestDatabase
    {
        public static string Create()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            string strPath = Path.Combine(strFolder, "project.mdb");
            ProjectDatabase.Create(strPath);
            return strPath;
        }

        public static OleDbConnection Open(string strPath)
        {
            OleDbConnection connection = new OleDbConnection(ProjectDatabase.ConnectionString(strPath));
            connection.Open();
            return connection;
        }

        public static void Execute(string strPath, string strSql, params object[] values)
        {
            using (OleDbConnection connection = Open(strPath))
            {
                CreateCommand(connection, strSql, values).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows of a query, read as the library's own queries read them.
        /// </summary>
        public static DataRowCollection Query(string strPath, string strSql, params object[] values)
        {
            using (OleDbConnection connection = Open(strPath))
            {
                DataSet dataSet = new DataSet();
                new OleDbDataAdapter(CreateCommand(connection, strSql, values)).Fill(dataSet, "Result");
                return dataSet.Tables["Result"].Rows;
            }
        }

        /// <summary>
        /// Opens the database through NetHelper, saves the component in one transaction and
        /// commits, as the host does; a plant ID of 0 uses the overload without plant.
        /// </summary>
        public static void Save(string strPath, NetHelper.EBPDATABASESELECTOR eSelector, int nPlantID, int nID, string strName, string strDataBank, params IProperty[] properties)
        {
            NetHelper helper = OpenHelper(eSelector, strPath);
            try
            {
                helper.BeginTransaction();
                if (nPlantID == 0)
                {
                    helper.SaveComponent(new Component(properties), nID, strName, strDataBank);
                }
                else
                {
                    helper.SaveComponent(new Component(properties), nPlantID, nID, strName, strDataBank);
                }
                helper.UpdateBpDatabase();
            }
            finally
            {
                helper.CloseBpDatabase();
            }
        }

        /// <summary>
        /// A NetHelper with its database open, as the host makes it.
        /// </summary>
        public static NetHelper OpenHelper(NetHelper.EBPDATABASESELECTOR eSelector, string strPath)
        {
            NetHelper helper = new NetHelper(eSelector);
            helper.SetDestDatabase(strPath);
            if (!helper.OpenBpDatabase())
            {
                throw new InvalidOperationException("Cannot open " + strPath);
            }
            return helper;
        }

        private static OleDbCommand CreateCommand(OleDbConnection connection, string strSql, object[] values)
        {
            OleDbCommand command = new OleDbCommand(strSql, connection);
            foreach (object value in values)
            {
                command.Parameters.Add(null, OleDbType.Variant).Value = value;
            }
            return command;
        }
    }
}
