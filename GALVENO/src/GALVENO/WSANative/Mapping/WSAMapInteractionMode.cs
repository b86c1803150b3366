/*
 * Enumeration of how far a map responds to user gestures and on-screen controls.
 */
namespace GALVENO.WSANative.Mapping
{
    public enum WSAMapInteractionMode
    {
        Disabled,
        GestureOnly,
        GestureAndControl,
    }
}
