using System.Globalization;
using System.IO;
using System.Xml.Linq;
using GALVENO.WSANative.Serialisers;

namespace Snippets
{
	///<summary>
	///Writes KML, read back by KMLTree: a kml root with one child element per property
	///(a serialized object goes inside it as XML)
	///</summary>
	public class KMLWriter
	{
		MemoryStream ms;
		XElement root=new XElement("kml");

		public KMLWriter() : this(new MemoryStream())
		{
		}

		public KMLWriter(MemoryStream _ms)
		{
			ms=_ms;
		}

		public void writeProperty(string key,string value)
		{
			root.Add(new XElement(key,value));
		}

		public void writeProperty(string key,int value)
		{
			writeProperty(key,value.ToString(CultureInfo.InvariantCulture));
		}

		public void writeSerializedProperty(string key,object value)
		{
			root.Add(new XElement(key,XElement.Parse(WSANativeSerialisation.SerialiseToXML(value))));
		}

		///<summary>
		///The stream holding the whole document (UTF-8), at position 0
		///</summary>
		public MemoryStream getMemoryStream()
		{
			byte[] data=cpp.stringToBytes(root.ToString());
			ms.SetLength(0);
			ms.Write(data,0,data.Length);
			ms.Position=0;
			return ms;
		}
	}
}
