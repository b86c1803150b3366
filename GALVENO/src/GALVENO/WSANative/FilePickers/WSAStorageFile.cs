/*
 * Holds a file's metadata in public fields, with read and write methods that touch no storage:
 * reads return an empty array or empty string, and writes discard their argument.
 */
namespace GALVENO.WSANative.FilePickers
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
