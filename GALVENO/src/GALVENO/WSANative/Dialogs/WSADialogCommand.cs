namespace GALVENO.WSANative.Dialogs
{
    /// <summary>
    /// One entry of a popup menu; WSANativePopupMenu.ShowPopupMenu takes a list of them.
    /// </summary>
    public class WSADialogCommand
    {
    }
}
