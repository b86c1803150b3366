/*
 * Static secondary-tile create, remove and find calls; create and remove do nothing, and
 * FindAllSecondaryTiles returns a new empty list, so no tile id is ever reported.
 */
namespace GALVENO.WSANative.Tile
{
    using Snippets;
    using System;
    using System.Collections.Generic;

    public static class WSANativeTile
    {
        public static void CreateSecondaryTile(string tileId, string displayName, Uri Square150x150Logo, bool ShowNameOnSquare150x150Logo, WSATileData additionalTilesSizes = null)
        {
        }

        public static void RemoveSecondaryTile(string tileId)
        {
        }

        public static IEnumerable<string> FindAllSecondaryTiles()
        {
            return new List<string>();
        }
    }
}
