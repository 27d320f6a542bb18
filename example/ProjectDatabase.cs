/*
 * Creates a project database by writing an empty file, opening it through the Jet OLE DB provider
 * and running each statement of schema.sql, read from the application's base directory.
 */
using System.Data.OleDb;
using System.IO;

namespace BelneLia.BatchPlus.Example
{
    /// <summary>
    /// The host's part: makes a new, empty project database from the schema that ships with the
    /// library.
    /// </summary>
    public static class ProjectDatabase
    {
        public static string ConnectionString(string strPath)
        {
            return "Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + strPath;
        }

        public static void Create(string strPath)
        {
            // Any existing file at the path is overwritten with zero bytes.
            File.WriteAllBytes(strPath, new byte[0]);
            string strSchema = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "schema.sql"));
            using (OleDbConnection connection = new OleDbConnection(ConnectionString(strPath)))
            {
                connection.Open();
                foreach (string strStatement in strSchema.Split(';'))
                {
                    // Skips blank pieces, such as the one after the final semicolon, because
                    // executing an empty command text throws.
                    if (strStatement.Trim().Length > 0)
                    {
                        new OleDbCommand(strStatement, connection).ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
