/*
 * Records layout facts that reel views register and serves them back: tile world positions by grid
 * coordinate, tile size, reel centres and tile counts per reel. Converting win coordinates to
 * world positions depends on those positions being registered first.
 */
using UnityEngine;

namespace Raltero.Slots.Reels.Models {
    public interface ITilesGridInfoModel {
        void RegisterTileWorldPosition(Vector2 coordinates, Vector2 worldPosition);
        Vector2 GetTileWorldPosition(Vector2 coordinates);
        void RegisterTileHeight(float tileHeight);
        float GetTileHeight();
        /// <summary>
        /// Reel centres take a uint index while tile counts take an int, so callers convert between
        /// the two.
        /// </summary>
        void RegisterReelCenterPointWorldPosition(uint reelIndex, Vector2 coords);
        Vector2 GetReelCenterPointWorldPosition(uint reelIndex);
        uint GetReelCount();
        void RegisterTileWidth(float tileWidth);
        float GetTileWidth();
        Vector2[] ConvertWinCoordsToWorldPositions(Vector2[] winCoords);
        void RegisterReelTileCount(int reelIndex, int tilesCount);
        int GetReelTilesCount(int reelId);
    }
}
