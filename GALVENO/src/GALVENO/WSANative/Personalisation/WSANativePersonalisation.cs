/*
 * GetSystemAccentColour always returns white; it never consults the public _GetAccentColour
 * delegate.
 */
namespace GALVENO.WSANative.Personalisation
{
    using System;
    using UnityEngine;

    public static class WSANativePersonalisation
    {
        public static Func<Color> _GetAccentColour;

        public static Color GetSystemAccentColour()
        {
            return Color.white;
        }
    }
}
