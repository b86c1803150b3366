/*
 * Declares a static popup-menu entry point; its body is empty, so it returns at once and never
 * invokes response.
 */
namespace GALVENO.WSANative.Dialogs
{
    using GALVENO.WSANative.FilePickers;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public static class WSANativePopupMenu
    {
        public static void ShowPopupMenu(double xPos, double yPos, List<WSADialogCommand> commands, WSAPopupMenuPlacement placement, Action<WSADialogResult> response)
        {
        }
    }
}
