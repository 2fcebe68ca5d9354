/*
 * Appends each message as one line to a log file per local day, named yyyyMMdd.log. Each line is
 * prefixed with the sortable local timestamp.
 */
using System;
using System.IO;

namespace PowerMeasurement.Utilities
{
    public interface ILogger
    {
        void Log(string message);
    }

    public class TextFileLogger : ILogger
    {
        private string m_LogDirectory;

        public TextFileLogger(string logDirectory)
        {
            m_LogDirectory = logDirectory;
            // The folder is created once here, so Log appends without checking it.
            Directory.CreateDirectory(logDirectory);
        }

        public void Log(string message)
        {
            string fileName = Path.Combine(m_LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log");
            File.AppendAllText(fileName, DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
        }
    }
}
