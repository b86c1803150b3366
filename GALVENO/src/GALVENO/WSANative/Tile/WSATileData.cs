/*
 * Optional extra logo URIs and name-visibility flags for additional tile sizes, passed as the last
 * argument when a secondary tile is created.
 */
namespace GALVENO.WSANative.Tile
{
    using System;

    public class WSATileData
    {
        public Uri Square310x310Logo { get; set; }
        public Uri Square44x44Logo { get; set; }
        public Uri Square71x71Logo { get; set; }
        public Uri Wide310x150Logo { get; set; }
        public bool ShowNameOnSquare310x310Logo { get; set; }
        public bool ShowNameOnWide310x150Logo { get; set; }
    }
}
