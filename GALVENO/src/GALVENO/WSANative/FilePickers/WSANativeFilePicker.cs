/*
 * Declares two static file-picker calls that take display options and a callback for the chosen
 * WSAStorageFile; both bodies are empty.
 */
using System;
using System.Collections.Generic;
using GALVENO.WSANative.FileStorage;
using UnityEngine;

namespace GALVENO.WSANative.FilePickers
{
    public static class WSANativeFilePicker
    {
        /// <summary>
        /// Returns immediately without invoking response, and PickSaveFile below behaves the same
        /// way, so no file reaches the caller.
        /// </summary>
        public static void PickSingleFile(string commitButtonText, WSAPickerViewMode viewMode, WSAPickerLocationId suggestedStartLocation, string[] filters, Action<WSAStorageFile> response)
        {
        }

        public static void PickSaveFile(string commitButtonText, string defaultFileExtension, string suggestedFileName, WSAPickerLocationId suggestedStartLocation, IList<KeyValuePair<string, IList<string>>> validFileTypes, Action<WSAStorageFile> response)
        {
        }
    }
}
