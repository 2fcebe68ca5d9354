/*
 * Reads every .resx file in one directory, then passes the combined list to whichever of the
 * console, SQL-file and database writers are switched on. Reading and writing run inside one try
 * block. Any exception is logged and turned into a false result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PowerMeasurement.Utilities;

namespace Installer.InstallTools.Internationalization
{
    public class ResxLoader
    {
        private ILogger m_Logger;
        private IResxFileReader m_Reader;
        private IResxWriter m_DbWriter;
        private IResxWriter m_SqlWriter;
        private IResxWriter m_ConsoleWriter;

        public ResxLoader(ILogger logger, IResxFileReader reader, IResxWriter dbWriter, IResxWriter sqlWriter,
                IResxWriter consoleWriter)
        {
            m_Logger = logger;
            m_Reader = reader;
            m_DbWriter = dbWriter;
            m_SqlWriter = sqlWriter;
            m_ConsoleWriter = consoleWriter;
        }

        public bool LoadResources(string directory, bool outputToDb, bool outputToSql, bool outputToConsole)
        {
            try
            {
                List<ResxData> data = new List<ResxData>();
                // Only the top directory is searched. All files are read before anything is
                // written, so a bad file means no writer runs.
                foreach (string fileName in Directory.GetFiles(directory, "*.resx"))
                {
                    data.AddRange(m_Reader.Read(fileName));
                }
                // Writers run in the fixed order console, SQL file, database. An exception in one
                // writer skips the later ones.
                if (outputToConsole)
                {
                    m_ConsoleWriter.Write(data);
                }
                if (outputToSql)
                {
                    m_SqlWriter.Write(data);
                }
                if (outputToDb)
                {
                    m_DbWriter.Write(data);
                }
                // The count is the number of entries read, whether or not any writer was enabled.
                m_Logger.Log(string.Format("Loaded {0} resource strings from {1}", data.Count, directory));
                return true;
            }
            catch (Exception exception)
            {
                m_Logger.Log(exception.ToString());
                return false;
            }
        }
    }
}
