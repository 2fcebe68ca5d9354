/*
 * Writers that receive the complete list of entries. The console and file writers print one
 * formatted line per entry using the formatter they were given. The database writer runs one
 * generated INSERT per entry on a connection it opens itself.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Installer.InstallTools.Internationalization
{
    public interface IResxWriter
    {
        void Write(IList<ResxData> data);
    }

    public class ConsoleResxWriter : IResxWriter
    {
        private IResxDataFormatter m_Formatter;

        public ConsoleResxWriter(IResxDataFormatter formatter)
        {
            m_Formatter = formatter;
        }

        public void Write(IList<ResxData> data)
        {
            foreach (ResxData item in data)
            {
                Console.WriteLine(m_Formatter.Format(item));
            }
        }
    }

    public class FileResxWriter : IResxWriter
    {
        private IResxDataFormatter m_Formatter;
        private string m_FileName;

        public FileResxWriter(IResxDataFormatter formatter, string fileName)
        {
            m_Formatter = formatter;
            m_FileName = fileName;
        }

        public void Write(IList<ResxData> data)
        {
            // Creates the parent folder from the full path, so a relative name with missing
            // folders still works. WriteAllLines then replaces any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_FileName)));
            File.WriteAllLines(m_FileName, data.Select(m_Formatter.Format));
        }
    }

    public class DatabaseResxWriter : IResxWriter
    {
        private string m_ConnectionString;
        private string m_DatabaseName;

        public DatabaseResxWriter(string connectionString, string databaseName)
        {
            m_ConnectionString = connectionString;
            m_DatabaseName = databaseName;
        }

        public void Write(IList<ResxData> data)
        {
            // Always uses the INSERT formatter; no formatter is injected here.
            IResxDataFormatter formatter = new DbLoaderResxDataFormatter();
            using (SqlConnection connection = new SqlConnection(m_ConnectionString))
            {
                connection.Open();
                // The connection opens first, and then the named database is selected on it.
                connection.ChangeDatabase(m_DatabaseName);
                foreach (ResxData item in data)
                {
                    // Each entry runs as its own statement, so entries before a failing one remain
                    // inserted when the exception reaches the loader.
                    new SqlCommand(formatter.Format(item), connection).ExecuteNonQuery();
                }
            }
        }
    }
}
