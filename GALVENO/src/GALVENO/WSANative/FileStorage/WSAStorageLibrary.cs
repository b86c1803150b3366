/*
 * Enumeration naming the local store and the music, pictures and videos libraries.
 */
namespace GALVENO.WSANative.FileStorage
{
    public enum WSAStorageLibrary
    {
        Local,
        Music,
        Pictures,
        Videos,
    }
}
