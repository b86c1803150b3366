namespace GALVENO.WSANative.Dialogs
{
    /// <summary>
    /// The answer of a popup menu, handed to the response of WSANativePopupMenu.ShowPopupMenu.
    /// </summary>
    public class WSADialogResult
    {
    }
}
