/*
 * Enumerations naming horizontal and vertical ad placements and the ad networks selectable for
 * banner and interstitial ads.
 */
namespace GALVENO.WSANative.Advertising
{
    public enum WSAAdHorizontalPlacement
    {
        Left,
        Right,
        Centre,
    }

    public enum WSAAdVerticalPlacement
    {
        Top,
        Bottom,
        Centre,
    }

    public enum WSABannerAdType
    {
        AdDuplex,
        Microsoft,
    }

    public enum WSAInterstitialAdType
    {
        AdDuplex,
        Microsoft,
        Vungle,
    }
}
