/*
 * Loads a GML file into an XML document, then deserializes its full text into a FeatureCollection.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SidusisCoverage.Helper
{
    public class Gml
    {
        public static FeatureCollection Get(string filename)
        {
            XmlSerializer ser = new XmlSerializer(typeof(FeatureCollection));
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external entities or DTDs that the file
            // references.
            doc.XmlResolver = null;
            doc.Load(filename);
            using (StringReader sr = new StringReader(doc.OuterXml))
            {
                return (FeatureCollection)ser.Deserialize(sr);
            }
        }
    }
}
