/*
 * Reads and writes whole files as MemoryStreams, with content paths under "Assets/" and local
 * paths under Unity's persistent data folder. initialize must run before any local-file call,
 * since it fills the static persistentPath those calls prefix. Failures come back as null or false
 * rather than exceptions.
 */
using System;
using System.IO;

namespace Snippets
{
    public static class FileIO
    {
		static string persistentPath;
        public static void initialize ()
        {
			persistentPath=UnityEngine.Application.persistentDataPath;

        }

        /// <summary>
        /// Adds "Assets/" only when missing: "ui/a.png" becomes "Assets/ui/a.png", relative to the
        /// working directory.
        /// </summary>
        public static MemoryStream readContentFile(string fn)
        {            
            if (!fn.StartsWith("Assets/")) fn="Assets/"+fn;
            return genericReadFile(fn);
        }



        

        public static MemoryStream readLocalFile(string fn)
        {
            string path = persistentPath + "/" + fn;
            return genericReadFile(path);
        }

        /// <summary>
        /// Loads the whole file into memory and returns a stream at position 0 over it; a missing
        /// or unreadable file yields null.
        /// </summary>
        static MemoryStream genericReadFile(string fn)
        {
            try
            {
                 using (FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read))
                {
                    KDebug.Log("3");

                    long opened_file_size = fs.Length;
                    byte[] data = new byte[opened_file_size];
                    fs.Read(data, 0, (int)opened_file_size);
					MemoryStream ms=new MemoryStream(data);
					return ms;
                }

            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// FileMode.Create replaces an existing file; all of ms is written regardless of its
        /// Position.
        /// </summary>
        public static bool writeLocalFile(string fn, MemoryStream ms)
        {
            try
            {
                string path = persistentPath + "/" + fn;
                KDebug.Log("Write test " + path);
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    byte[] bytes = ms.ToArray();
                    file.Write(bytes, 0, (int)ms.Length);
                }
                KDebug.Log("Write OK");
                return true;
            }
            catch (Exception e)
            {
                KDebug.Log("Write exception " + e.Message);
                return false;
            }

        }

        public static bool eraseLocalFile(string fn)
        {
            try
            {
                // File.Delete does not throw for a missing file, so that case returns true too.
                File.Delete(persistentPath + "/" + fn);

                return true;
            }
            catch
            {
                return false;
            }
        }




        public static bool localFileExists(string fn)
        {

            try
            {
                return System.IO.File.Exists(persistentPath+"/"+fn);
            }
            catch
            {
                return false;
            }
        }

        public static bool contentFileExists(string fn)
        {
            if (!fn.StartsWith("Assets/")) fn="Assets/"+fn;
            try
            {
                return System.IO.File.Exists(fn);
            }
            catch
            {
                return false;
            }

        }

    }
}
