using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GALVENO.WSANative.Serialisers;

namespace Snippets
{
	///<summary>
	///Reads KML: an XML element whose children are properties named by key, the value as text
	///(a serialized object as the child element)
	///</summary>
	public class KMLTree
	{
		XElement node;

		KMLTree(XElement _node)
		{
			node=_node;
		}

		///<summary>
		///An empty tree for null; null when the data does not parse
		///</summary>
		public static KMLTree createKMLTree(MemoryStream ms)
		{
			return createKMLTree(ms==null?null:ms.ToArray());
		}

		public static KMLTree createKMLTree(byte[] data)
		{
			if(data==null)
				return new KMLTree(new XElement("kml"));
			try
			{
				return new KMLTree(XDocument.Load(new MemoryStream(data),LoadOptions.PreserveWhitespace).Root);
			}
			catch
			{
				return null;
			}
		}

		public List<KMLTree> findAll(string name)
		{
			return node.Elements().Where(e => e.Name.LocalName==name).Select(e => new KMLTree(e)).ToList();
		}

		public string getValue()
		{
			return node.Value;
		}

		XElement property(string key)
		{
			return node.Elements().FirstOrDefault(x => x.Name.LocalName==key);
		}

		public string getString(string key,string defaultValue)
		{
			XElement e=property(key);
			return (e==null)?defaultValue:e.Value;
		}

		public int getInt(string key,int defaultValue)
		{
			return cpp.atoi(getString(key,null),defaultValue);
		}

		public bool getBool(string key,bool defaultValue)
		{
			string s=getString(key,null);
			return (s==null)?defaultValue:cpp.atob(s);
		}

		public T getSerializedProperty<T>(string key)
		{
			XElement e=property(key)?.Elements().FirstOrDefault();
			if(e==null)
				return default(T);
			try
			{
				return WSANativeSerialisation.DeserialiseXML<T>(e.ToString());
			}
			catch
			{
				return default(T);
			}
		}
	}
}
