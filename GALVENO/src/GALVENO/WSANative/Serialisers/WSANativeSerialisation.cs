/*
 * Converts objects to and from XML text with XmlSerializer, using in-memory string writers and
 * readers.
 */
using System.IO;
using System.Xml.Serialization;

namespace GALVENO.WSANative.Serialisers
{
    public static class WSANativeSerialisation
    {
        public static string SerialiseToXML<T>(T item)
        {
            // The serializer is built from item's runtime type rather than T, so a derived
            // instance keeps its own members; a null item throws here.
            var xmlSerializer = new XmlSerializer(item.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, item);
                return textWriter.ToString();
            }
        }

        public static T DeserialiseXML<T>(string xml)
        {
            var xs = new XmlSerializer(typeof(T));
            using (StringReader rdr = new StringReader(xml))
            {
                return (T)xs.Deserialize(rdr);
            }
        }
    }
}
