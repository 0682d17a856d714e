/*
 * Deserializes a whole XML string into a T. XmlSerializer throws InvalidOperationException on
 * malformed XML or an unexpected root.
 */
using System.IO;
using System.Xml.Serialization;

namespace ATFRevitWCFInterface
{
  public static class XmlStringSerializer
  {
    public static T FromXmlString<T>(string xmlString)
    {
      var serializer = new XmlSerializer(typeof(T));
      using (var reader = new StringReader(xmlString))
      {
        return (T)serializer.Deserialize(reader);
      }
    }
  }
}
