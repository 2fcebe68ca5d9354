/*
 * Parses switches of the form /key or /key:value, and also accepts -key. Each switch is matched
 * against a fixed array of declared arguments. Boolean arguments are bare flags, and every other
 * type requires a value after the colon. After ProcessArguments, callers read Present and Value
 * through the indexer. GetArgumentHelp lists every declared argument under the title that
 * ProcessArguments stored.
 */
using System;

namespace PowerMeasurement.Utilities
{
    public class CommandLineArgumentType
    {
        public CommandLineArgumentType(string defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public string DefaultValue { get; }
    }

    /// <summary>
    /// A null default means a flag starts with a null Value, and an absent flag is seen only
    /// through Present.
    /// </summary>
    public class CommandLineArgumentTypeBoolean : CommandLineArgumentType
    {
        public CommandLineArgumentTypeBoolean()
            : base(null)
        {
        }
    }

    public class CommandLineArgument
    {
        public CommandLineArgument(string key, CommandLineArgumentType type, string help)
        {
            Key = key;
            Type = type;
            Help = help;
            Value = type.DefaultValue;
        }

        public string Key { get; }
        public CommandLineArgumentType Type { get; }
        public string Help { get; }
        public bool Present { get; internal set; }
        public string Value { get; internal set; }
    }

    public class CommandLine
    {
        private CommandLineArgument[] m_Arguments;
        private string m_Title;

        public CommandLine(CommandLineArgument[] arguments)
        {
            m_Arguments = arguments;
        }

        public CommandLineArgument this[string key]
        {
            // Gives null for an undeclared key. Matching is case-sensitive, and if keys are
            // duplicated the first one wins.
            get { return Array.Find(m_Arguments, argument => argument.Key == key); }
        }

        public bool ProcessArguments(string[] args, string title, bool showHelpOnError)
        {
            m_Title = title;
            foreach (string arg in args)
            {
                // Splits only at the first colon, so /out:C:\x gives key /out and value C:\x.
                string[] parts = arg.Split(new char[] { ':' }, 2);
                string value = parts.Length > 1 ? parts[1] : null;
                CommandLineArgument argument = Array.Find(m_Arguments,
                        candidate => parts[0] == "/" + candidate.Key || parts[0] == "-" + candidate.Key);
                // Rejects an unknown key, a boolean given a value such as /db:1, and a non-boolean
                // given none such as /dir.
                if (argument == null || (value == null) != (argument.Type is CommandLineArgumentTypeBoolean))
                {
                    Console.WriteLine("Invalid argument: " + arg);
                    if (showHelpOnError)
                    {
                        Console.WriteLine(GetArgumentHelp(true));
                    }
                    // Stops at the first bad argument, but arguments before it stay marked
                    // Present.
                    return false;
                }
                argument.Present = true;
                argument.Value = value;
            }
            return true;
        }

        public string GetArgumentHelp(bool includeTitle)
        {
            // m_Title is set only by ProcessArguments, so before that call the title line is
            // empty.
            string help = includeTitle ? m_Title + Environment.NewLine : "";
            foreach (CommandLineArgument argument in m_Arguments)
            {
                // Keys are always shown with a slash and are left-padded to four characters.
                help += string.Format("  /{0,-4} {1}{2}", argument.Key, argument.Help, Environment.NewLine);
            }
            return help;
        }
    }
}
