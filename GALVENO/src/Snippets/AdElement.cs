/*
 * Holds one ad entry and loads its picture into tex. The picture is looked for first among content
 * files, under a fixed folder by the base name of mediaFile without its extension. If it is not
 * there, it is looked for among local files under mediaFile itself. isTextureFileAvailable checks
 * the same two places without reading either file.
 */
using System;
using System.IO;

using System.Diagnostics;
using UnityEngine;


namespace Snippets{
	[DebuggerDisplay("{gameID} {gameLink}")]
	public class AdElement
	{
		public int gameID=-1;
		public string mediaFile=string.Empty;
		public string gameLink1=string.Empty;
		public string gameLink2=string.Empty;

		public Texture2D tex;
		
		bool loadingImage=false;

		public string mediaFileOnContent
		{
			get
			{
				string fn=mediaFile;

				//get basename
				int sep=fn.LastIndexOf('/');
				if(sep!=-1)
					fn=fn.Substring(sep+1);

                // For example, mediaFile "ads/promo.jpg" gives
                // "KTools/DorrarenIntAds/builtInAds/promo".
                return string.Format("KTools/DorrarenIntAds/builtInAds/{0}", Path.GetFileNameWithoutExtension(fn));
                
			}
		}
		
		public AdElement ()
		{
		}	
		
		

		
		
		public bool loadImage()
		{
			if(loadingImage==true)
				return false;
			if(FileIO.contentFileExists(mediaFileOnContent))
			{
				return loadImage(mediaFileOnContent);
			}
			else if(FileIO.localFileExists(mediaFile))
			{
				return loadImage(mediaFile);
			}
			else if(FileIO.localFileExists(mediaFile))
			{
				return loadImage(mediaFile);
			}
			
			
			return false;
		}
		
		
		bool loadImage(string fn)
		{	

            MemoryStream ms;

            // The source is chosen by comparing fn with the content name, so a local file is read
            // only when fn differs from it.
            if (fn == mediaFileOnContent)
            {
                ms = FileIO.readContentFile(fn);
            }
            else
            {
                ms = FileIO.readLocalFile(fn);
                if (ms == null) ms = FileIO.readLocalFile(fn);
            }

            // When the file cannot be read, the current tex stays in place and the method returns
            // false.
            if (ms == null) return false;

            unloadImage();
            tex = new Texture2D(4, 4);
            tex.LoadImage(ms.ToArray());
            

            return true;
		}

		
		public void unloadImage()
		{
		}

		

		public bool isTextureFileAvailable()
		{
			if(FileIO.contentFileExists(mediaFileOnContent))
				return true;
			
			if(FileIO.localFileExists(mediaFile))
				return true;
			return false;
		}

	}
}
