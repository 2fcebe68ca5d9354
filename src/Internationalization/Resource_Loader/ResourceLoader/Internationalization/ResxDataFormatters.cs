/*
 * Turns one resource entry into one line of text. The line is either a readable "set [culture]
 * name = value" form or a SQL INSERT into ResourceStrings, with each of its four values written as
 * an N-prefixed string literal.
 */
namespace Installer.InstallTools.Internationalization
{
    public interface IResxDataFormatter
    {
        string Format(ResxData data);
    }

    public class DescriptiveResxDataFormatter : IResxDataFormatter
    {
        public string Format(ResxData data)
        {
            return string.Format("{0} [{1}] {2} = \"{3}\"", data.ResourceSet, data.Culture, data.Name, data.Value);
        }
    }

    public class DbLoaderResxDataFormatter : IResxDataFormatter
    {
        public string Format(ResxData data)
        {
            return string.Format("INSERT INTO ResourceStrings (ResourceSet, Culture, Name, Value) VALUES ({0}, {1}, {2}, {3});",
                    Quote(data.ResourceSet), Quote(data.Culture), Quote(data.Name), Quote(data.Value));
        }

        private static string Quote(string text)
        {
            // Doubles every single quote, so it's becomes N'it''s'. A null text throws here
            // because Replace is called on it.
            return "N'" + text.Replace("'", "''") + "'";
        }
    }
}
