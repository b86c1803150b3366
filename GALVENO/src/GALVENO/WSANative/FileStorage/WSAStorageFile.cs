/*
 * A class with the same name and members as the FilePickers one, kept apart by namespace; reads
 * return empty data and writes discard their input, so nothing is stored.
 */
namespace GALVENO.WSANative.FileStorage
{
    using System;

    public class WSAStorageFile
    {
        public DateTimeOffset DateCreated;
        public string DisplayName;
        public string FileType;
        public string Name;
        public string Path;
        public string DisplayType;
        public bool IsAvailable;

        public byte[] ReadBytes()
        {
            return new byte[] { };
        }

        public string ReadText()
        {
            return string.Empty;
        }

        public void WriteBytes(byte[] bytes)
        {
        }

        public void WriteText(string text)
        {
        }
    }
}
