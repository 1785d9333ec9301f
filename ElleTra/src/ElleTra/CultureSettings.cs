/*
 * XML-serialized root named Settings that holds only the chosen Language string.
 */
using System.Xml.Serialization;

namespace ElleTra
{
    [XmlRoot("Settings")]
    public class CultureSettings
    {
        public string Language { get; set; }

        public CultureSettings()
        {
        }
    }
}
