/*
 * Enumerations for a file picker's starting location and whether it shows items as a list or as
 * thumbnails.
 */
namespace GALVENO.WSANative.FilePickers
{
    public enum WSAPickerLocationId
    {
        DocumentsLibrary,
        ComputerFolder,
        Desktop,
        Downloads,
        HomeGroup,
        MusicLibrary,
        PicturesLibrary,
        VideosLibrary,
    }

    public enum WSAPickerViewMode
    {
        List,
        Thumbnail,
    }
}
