/*
 * Static file save, load, delete, exists and list calls that keep no state: saves and deletes do
 * nothing, LoadFile returns an empty string, DoesFileExist returns false and GetAllFiles returns a
 * new empty list.
 */
namespace GALVENO.WSANative.FileStorage
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class WSANativeStorage
    {
        public static void SaveFile(string filename, string content)
        {
        }

        public static string LoadFile(string filename)
        {
            return string.Empty;
        }

        public static void DeleteFile(string filename)
        {
        }

        public static bool DoesFileExist(string filename)
        {
            return false;
        }

        public static List<string> GetAllFiles()
        {
            return new List<string>();
        }
    }
}
