/*
 * Enumeration of the four sides on which a popup menu can be placed.
 */
namespace GALVENO.WSANative.Dialogs
{
    public enum WSAPopupMenuPlacement
    {
        Above,
        Below,
        Left,
        Right,
    }
}
