/*
 * Static GET and POST calls that report through a success flag plus a string or byte array; every
 * body is empty, so no request is sent and no response callback runs.
 */
namespace GALVENO.WSANative.Web
{
    using GALVENO.WSANative.FileStorage;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public static class WSANativeWebRequest
    {
        public static void GetString(string url, Action<bool, string> response)
        {
        }

        public static void GetBytes(string url, Action<bool, byte[]> response)
        {
        }

        public static void PostReturnString(string url, Dictionary<string, string> content, Action<bool, string> response)
        {
        }

        public static void PostReturnBytes(string url, Dictionary<string, string> content, Action<bool, byte[]> response)
        {
        }
    }
}
