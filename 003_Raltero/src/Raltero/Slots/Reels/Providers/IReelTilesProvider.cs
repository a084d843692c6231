/*
 * Gives the tile views on a reel, either all of them or only those showing a given symbol id.
 */
using System.Collections.Generic;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Providers {
    public interface IReelTilesProvider {
        List<ITileView> GetTilesOnReel(int reelIndex);
        List<ITileView> GetTilesOnReelBySymbolId(int reelIndex, string symbolId);
    }
}
