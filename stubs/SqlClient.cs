// Stand-in for SQL Server (System.Data.SqlClient): runs the loader's statements on the SQLite file <database>.db.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        /// <summary>
        /// Ignores the connection string, which the real SqlConnection uses to connect.
        /// </summary>
        public SqlConnection(string connectionString)
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            Close();
            ConnectionString = "Data Source=" + databaseName + ".db;Mode=ReadWrite";
            Open();
        }
    }

    public class SqlCommand : SqliteCommand
    {
        /// <summary>
        /// Strips the N prefix from quoted literals before running the text; the real SqlCommand
        /// passes command text through unchanged.
        /// </summary>
        public SqlCommand(string commandText, SqlConnection connection)
            : base(Regex.Replace(commandText, "N('(?:[^']|'')*')", "$1"), connection)
        {
        }
    }
}
