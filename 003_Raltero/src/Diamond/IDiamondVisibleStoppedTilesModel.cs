/*
 * Contract for querying tile views on stopped reels. Each reel's IDiamondTileView array is
 * registered by reel index, and tiles, symbol IDs and coordinates are then looked up by Vector2
 * coordinate, by symbol ID or by reel.
 */
using System.Collections.Generic;

namespace Diamond
{
    public interface IDiamondVisibleStoppedTilesModel
    {
        void RegisterReelInStopPosition(int reelIndex, IDiamondTileView[] tileViewList);
        IDiamondTileView GetTileForCoord(UnityEngine.Vector2 coord);
        List<IDiamondTileView> GetTilesForCoords(UnityEngine.Vector2[] coords);
        List<string> GetSymbolIdsForCoords(UnityEngine.Vector2[] coords);
        List<UnityEngine.Vector2> GetCoordsForTilesWithSymbolID(string symbolID);
        List<IDiamondTileView> GetTilesWithSymbolID(string symbolID);
        List<IDiamondTileView> GetTilesWithSymbolIDOnReel(int reelIndex, string symbolID);
        List<IDiamondTileView> GetTilesOnReel(int reelIndex);
        int GetNumReels();

        void RestoreSavedVisibleTiles();
        void SaveVisibleTiles();
    }
}
