/*
 * Reads command-line switches, then builds a logger, a resx reader and three writers (console, SQL
 * script file, database) and hands them to a ResxLoader, which loads the resx files from a
 * directory. Control runs from Main to GetCommandLine, which declares the switches and their
 * defaults, then to ProcessArguments, then to an optional help exit, and finally to
 * ProcessResources. The static s_CommandLine is shared state: Main must fill it before
 * ProcessResources reads it. The c, s and d switches become the three output flags passed to
 * LoadResources.
 */
using System;
using System.IO;
using Installer.InstallTools.Internationalization;
using PowerMeasurement.Utilities;

namespace ResourceLoader
{
    class Program
    {
        /// <summary>
        /// Switch names used both when declaring arguments in GetCommandLine and when looking them
        /// up through the indexer, so a key added here needs an entry in that array too.
        /// </summary>
        private const string c_ShowHelpKey = "?";
        private const string c_ResourceDirectoryKey = "rd";
        private const string c_SqlOutputFileKey = "sql";
        private const string c_ConnectionStringKey = "cs";
        private const string c_DatabaseNameKey = "db";
        private const string c_LogDirectoryKey = "ld";
        private const string c_OutputToConsoleKey = "c";
        private const string c_OutputToSqlKey = "s";
        private const string c_OutputToDbKey = "d";
        private const string c_ShowHelpHelp = "Show this help";
        private const string c_ResourceDirectoryHelp = "Directory in which the resx files reside";
        private const string c_SqlOutputFileHelp = "SQL output filename and path";
        private const string c_LogDirectoryHelp = "Log file output directory";
        private const string c_ConnectionStringHelp = "Connection string to database that will host the resource strings";
        private const string c_DatabaseNameHelp = "Name of database that will host the resource strings";
        private const string c_OutputToConsoleHelp = "Output results to console";
        private const string c_OutputToSqlHelp = "Output results to sql output file";
        private const string c_OutputToDbHelp = "Output results to database";
        /// <summary>
        /// Backslash-separated relative paths, so they resolve against the current working
        /// directory rather than the executable's folder.
        /// </summary>
        private const string c_ResourceDirectoryDefault = ".\\Resources";
        private const string c_SqlOutputFileDefault = ".\\SqlOutput\\ResxDbScript.sql";
        private const string c_LogDirectoryDefault = ".\\Logs";
        /// <summary>
        /// Uses Windows integrated authentication against master on the local server; the target
        /// database name is passed separately to DatabaseResxWriter.
        /// </summary>
        private const string c_ConnectionStringDefault = "server=(local);database=master;Integrated Security=true;";
        private const string c_DatabaseNameDefault = "ApplicationModules";

        /// <summary>
        /// Assigned only inside ProcessResources, so it stays null on the help and argument-error
        /// exits.
        /// </summary>
        private static ResxLoader s_ResxLoader;
        private static CommandLine s_CommandLine;

        static void Main(string[] args)
        {
            Console.WriteLine("Resource Loader - (c)2010 Example Corp");

            s_CommandLine = GetCommandLine();
            // A false result ends the program before the help check or any resource work.
            if (!s_CommandLine.ProcessArguments(args, "Resource Loader Help", true))
            {
                return;
            }

            // Checked before processing, so -? together with other switches only prints help.
            if (s_CommandLine[c_ShowHelpKey].Present)
            {
                Console.WriteLine(s_CommandLine.GetArgumentHelp(true));
                return;
            }

            // Failure details go to the log file written by TextFileLogger; the console shows only
            // a generic line.
            bool success = ProcessResources();
            if (!success)
            {
                Console.WriteLine("Error loading resources, please view log file for details");
                return;
            }
            Console.WriteLine("Resources processed");
        }

        private static bool ProcessResources()
        {
            // Value switches whose argument types were built in GetCommandLine with the matching
            // c_*Default constant.
            string resourceDirectory = s_CommandLine[c_ResourceDirectoryKey].Value;
            string sqlOutputFile = s_CommandLine[c_SqlOutputFileKey].Value;
            string logDirectory = s_CommandLine[c_LogDirectoryKey].Value;
            string connectionString = s_CommandLine[c_ConnectionStringKey].Value;
            string databaseName = s_CommandLine[c_DatabaseNameKey].Value;

            // Flag switches are read only through Present, so with none of c, s or d given all
            // three outputs are false.
            bool outputToConsole = s_CommandLine[c_OutputToConsoleKey].Present;
            bool outputToSql = s_CommandLine[c_OutputToSqlKey].Present;
            bool outputToDb = s_CommandLine[c_OutputToDbKey].Present;

            // All three writers are built regardless of the flags, so the SQL writer gets the
            // sqlOutputFile path and the database writer gets the connection string even when
            // those outputs are off.
            ILogger logger = new TextFileLogger(logDirectory);
            IResxFileReader reader = new ResxFileReader();
            IResxWriter consoleWriter = new ConsoleResxWriter(new DescriptiveResxDataFormatter());
            IResxWriter sqlWriter = new FileResxWriter(new DbLoaderResxDataFormatter(), sqlOutputFile);
            IResxWriter dbWriter = new DatabaseResxWriter(connectionString, databaseName);

            // Constructor order is database, SQL, console writer, which differs from the order the
            // writers are created above.
            s_ResxLoader = new ResxLoader(logger, reader, dbWriter, sqlWriter, consoleWriter);

            // This result is Main's only signal of success or failure.
            return s_ResxLoader.LoadResources(resourceDirectory, outputToDb, outputToSql, outputToConsole);
        }

        private static CommandLine GetCommandLine()
        {
            CommandLine commandLine;
            CommandLineArgumentType logFileDirectory;
            CommandLineArgumentType sqlOutputFile;
            CommandLineArgumentType resourceDirectory;
            CommandLineArgumentType connectionString;
            CommandLineArgumentType databaseName;
            CommandLineArgument[] arguments;

            // Each value switch gets its own argument-type instance holding its default.
            logFileDirectory = new CommandLineArgumentType(c_LogDirectoryDefault);
            sqlOutputFile = new CommandLineArgumentType(c_SqlOutputFileDefault);
            resourceDirectory = new CommandLineArgumentType(c_ResourceDirectoryDefault);
            connectionString = new CommandLineArgumentType(c_ConnectionStringDefault);
            databaseName = new CommandLineArgumentType(c_DatabaseNameDefault);

            // Each entry pairs a key, a type and a help text; the Boolean types are used for the
            // flag-only switches ?, c, s and d.
            arguments = new CommandLineArgument[]
                            {
                                new CommandLineArgument(c_ShowHelpKey, new CommandLineArgumentTypeBoolean(), 
                                        c_ShowHelpHelp),
                                new CommandLineArgument(c_LogDirectoryKey, logFileDirectory, 
                                        c_LogDirectoryHelp),
                                new CommandLineArgument(c_ResourceDirectoryKey, resourceDirectory, 
                                        c_ResourceDirectoryHelp),
                                new CommandLineArgument(c_SqlOutputFileKey, sqlOutputFile, 
                                        c_SqlOutputFileHelp),
                                new CommandLineArgument(c_ConnectionStringKey, connectionString, 
                                        c_ConnectionStringHelp),
                                new CommandLineArgument(c_DatabaseNameKey, databaseName, 
                                        c_DatabaseNameHelp),
                                new CommandLineArgument(c_OutputToConsoleKey, new CommandLineArgumentTypeBoolean(), 
                                        c_OutputToConsoleHelp),
                                new CommandLineArgument(c_OutputToSqlKey, new CommandLineArgumentTypeBoolean(), 
                                        c_OutputToSqlHelp),
                                new CommandLineArgument(c_OutputToDbKey, new CommandLineArgumentTypeBoolean(), 
                                        c_OutputToDbHelp)
                            };

            // Returned without parsing; Main passes args to ProcessArguments afterwards.
            commandLine = new CommandLine(arguments);

            return commandLine;
        }
    }
}
