using System.Collections.Generic;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Reels.Models {
    /// <summary>
    /// This Interface is for keeping track of the state of the reels, which tiles
    /// are visible after a spin has stopped.
    /// </summary>
    public interface IVisibleStoppedTilesModel
    {
        /// <summary>
        /// Each reel registers the tiles left visible after it stops; coordinate lookups use these
        /// tiles.
        /// </summary>
        void RegisterReelInStopPosition(int reelIndex, ITileView[] tileViewList);
        ITileView GetTileForCoord(Vector2 coord);
        List<ITileView> GetTilesForCoords(Vector2[] coords);
        /// <summary>
        /// Returns one symbol id for each coordinate passed in.
        /// </summary>
        List<string> GetSymbolIdsForCoords(Vector2[] coords);
        List<Vector2> GetCoordsForTilesWithSymbolID(string symbolID);
        List<ITileView> GetTilesWithSymbolID(string symbolID);
        List<ITileView> GetTilesWithSymbolIDOnReel(int reelIndex, string symbolID);
        List<ITileView> GetTilesOnReel(int reelIndex);
        int GetNumReels();
        /// <summary>
        /// Restore pairs with SaveVisibleTiles, taken before the grid is changed for a while.
        /// </summary>
        void RestoreSavedVisibleTiles();
        void SaveVisibleTiles();
    }
}
