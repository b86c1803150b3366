/*
 * Static helpers for a string checksum, simple URL escaping, and opening store and landing pages
 * with a referrer built from g.gameID.
 */
using System;
using UnityEngine;

using System.Text;



namespace Snippets
{
	///<summary>
	///Clase con funciones útiles pero que no se encuadran en un módulo concreto
	///</summary>
	internal static class Tools
	{
		/// <summary>
		/// http://en.wikipedia.org/wiki/Checksum
		/// </summary>
		/// <param name="str">Source string</param>
		/// <returns>The 24bit checksum</returns>
		public static int checksum24bits(string str)
		{
			// Sums each UTF-8 byte shifted left by its index modulo 8 and keeps 24 bits: "AB"
			// gives 65 + (66<<1) = 197.
			byte[] bytes=Encoding.UTF8.GetBytes(str);
			
			int checksum=0;
			for(int i=0;i<bytes.Length;i++)
			{
				int b=bytes[i];
				checksum+=b<<(i%8);
			}
			
			return checksum&0xffffff;
		}
		
		public static string getEquals(int nEquals)
		{
			string str=string.Empty;
			for(int i=0;i<nEquals;i++)
			{
				str+="=";
			}
			return str;
		}
		
		
		/// <summary>
		/// Escapes only &amp;, +, = and /: "a=b&amp;c" becomes "a%3db%26c".
		/// </summary>
		public static string urlEncode(string text)
		{
			return text.Replace("&","%26").Replace("+","%2b").Replace("=","%3d").Replace("/","%2f");
		}
		
		
		
		public static void openMarketplace(string gameID,string medium="")
		{
			// this is for android too.
			
			
			string utm=string.Format("utm_source=from_game_{1}&utm_campaign={0}",medium,g.gameID);
			
			
			
			
			// With g.gameID 7 and medium "m", the referrer is
			// "utm_source%3dfrom_game_7%26utm_campaign%3dm", travelling as one parameter.
			string url=string.Format("id={0}&referrer={1}",gameID,urlEncode(utm));

            Application.OpenURL("market://details?" + url);

            
		}
		
		public static void ourGames(string medium="")
		{
			if(medium==string.Empty)
				medium="our_games";
			string  land;
			string utm=string.Format("utm_source=from_game_{1}&utm_campaign={0}",medium,g.gameID);
			string url=string.Format("referrer={0}",urlEncode(utm));
			land=B64.dec("aHR0cDovL3BsYXkuZ29vZ2xlLmNvbS9zdG9yZS9hcHBzL2Rldj9pZD00Njk4NDUxNjQ4NTI4MDE5OTMw");
				
			// Opens the landing page with the referrer appended, then again without it.
			string stDestino=land+@"&"+url;

            Application.OpenURL(stDestino);



            Application.OpenURL(land);
        }
		
		public static void rateUs()
		{
            
            Application.OpenURL("market://details?id="+g.bundleID);
            
		}
		
	}
}
