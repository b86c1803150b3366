using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Snippets
{
	///<summary>
	///Texts from content files &lt;texts&gt;&lt;t k="key"&gt;text&lt;/t&gt;...&lt;/texts&gt;; the language file over the default one
	///</summary>
	public static class Lang
	{
		static Dictionary<string,string> texts=new Dictionary<string,string>();

		public static void initializeXML(string defaultFile,string languageFile,string lang)
		{
			texts.Clear();
			load(defaultFile);
			load(languageFile);
		}

		static void load(string fn)
		{
			MemoryStream ms=FileIO.readContentFile(fn);
			if(ms==null) return;
			try
			{
				foreach(XElement e in XDocument.Load(ms).Root.Elements("t"))
					texts[(string)e.Attribute("k")]=e.Value;
			}
			catch
			{
			}
		}

		///<summary>
		///The key itself when no file has it
		///</summary>
		public static string getText(string key)
		{
			string s;
			if(key!=null && texts.TryGetValue(key,out s))
				return s;
			return key;
		}
	}
}
