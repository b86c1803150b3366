/*
 * Enumeration of the outcomes of asking for location access.
 */
namespace GALVENO.WSANative.Geolocation
{
    public enum WSAGeolocationAccessStatus
    {
        Unspecified,
        Allowed,
        Denied,
    }
}
