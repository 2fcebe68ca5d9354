/*
 * Reads the data elements of one .resx file into flat ResxData records. The resource set and the
 * culture come from the file name, and the name and value come from each element. The loader
 * gathers these records from every file before any writer runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Installer.InstallTools.Internationalization
{
    public class ResxData
    {
        public string ResourceSet { get; set; }
        public string Culture { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public interface IResxFileReader
    {
        IList<ResxData> Read(string fileName);
    }

    public class ResxFileReader : IResxFileReader
    {
        public IList<ResxData> Read(string fileName)
        {
            // For Strings.fr.resx, name is Strings.fr, so ResourceSet is Strings and Culture is
            // fr. For Strings.resx the Culture is empty.
            string name = Path.GetFileNameWithoutExtension(fileName);
            List<ResxData> data = new List<ResxData>();
            // A data element without a name attribute or a value child gives a null Name or Value
            // through the explicit string conversions, and does not throw.
            foreach (XElement element in XDocument.Load(fileName).Root.Elements("data"))
            {
                data.Add(new ResxData
                {
                    ResourceSet = Path.GetFileNameWithoutExtension(name),
                    Culture = Path.GetExtension(name).TrimStart('.'),
                    Name = (string)element.Attribute("name"),
                    Value = (string)element.Element("value")
                });
            }
            return data;
        }
    }
}
