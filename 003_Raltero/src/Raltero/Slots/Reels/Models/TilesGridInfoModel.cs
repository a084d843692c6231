/*
 * Layout registry filled while the reel grid is built. It maps grid coordinates to world
 * positions, and reel indices to world center points and tile counts. It also holds one tile
 * height and one tile width for the whole grid. Coordinate and reel lookups throw typed exceptions
 * when nothing is registered. Tile height and width read as 0 until set. The reel count comes from
 * the registered center points.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models.Exceptions;
using UnityEngine;

namespace Raltero.Slots.Reels.Models
{
    public class TilesGridInfoModel : ITilesGridInfoModel
    {
        private Dictionary<int, int> reelTilesCount = new Dictionary<int, int>();

        /// <summary>
        /// Vector2 keys use exact float equality, so lookups must use the same values that were
        /// registered, for example (2, 1).
        /// </summary>
        private Dictionary<Vector2, Vector2> tileWorldPositions = new Dictionary<Vector2, Vector2>();
        private Dictionary<uint, Vector2> reelWorldCenterPositions = new Dictionary<uint, Vector2>();

        private float tileHeight;
        private float tileWidth;

        /// <summary>
        /// Registering a coordinate again overwrites its position.
        /// </summary>
        public void RegisterTileWorldPosition(Vector2 gridCoordinates, Vector2 worldPosition)
        {
            tileWorldPositions[gridCoordinates] = worldPosition;
        }

        public Vector2 GetTileWorldPosition(Vector2 coordinates)
        {
            Vector2 worldPositions;
            if (tileWorldPositions.TryGetValue(coordinates, out worldPositions))
            {
                return worldPositions;
            }
            throw new NoWorldPositionsForCoordinatesException("There is no world positions for the coordinates: " + coordinates.x + " - " + coordinates.y);
        }

        public void RegisterTileHeight(float tileHeight)
        {
            this.tileHeight = tileHeight;
        }

        public float GetTileHeight()
        {
            return tileHeight;
        }

        public void RegisterTileWidth(float tileWidth)
        {
            this.tileWidth = tileWidth;
        }

        public float GetTileWidth()
        {
            return tileWidth;
        }

        /// <summary>
        /// Output keeps input order. One unregistered coordinate throws and no partial array is
        /// returned.
        /// </summary>
        public Vector2[] ConvertWinCoordsToWorldPositions(Vector2[] winCoords)
        {
            Vector2[] convertedCoords = new Vector2[winCoords.Length];

            for (int i = 0; i < winCoords.Length; i++)
            {
                convertedCoords[i] = GetTileWorldPosition(winCoords[i]);
            }

            return convertedCoords;
        }

        public void RegisterReelCenterPointWorldPosition(uint reelIndex, Vector2 centerPoint)
        {
            reelWorldCenterPositions[reelIndex] = centerPoint;
        }

        public Vector2 GetReelCenterPointWorldPosition(uint reelIndex)
        {
            Vector2 centerPoint;
            if (reelWorldCenterPositions.TryGetValue(reelIndex, out centerPoint))
            {
                return centerPoint;
            }
            throw new NoWorldPositionsForCoordinatesException(
                "There is no center position registered for reel " + reelIndex);
        }

        /// <summary>
        /// Counts only reels that have a registered center point, not reels with a registered tile
        /// count.
        /// </summary>
        public uint GetReelCount()
        {
            return (uint) reelWorldCenterPositions.Count;
        }

        public void RegisterReelTileCount(int reelIndex, int tilesCount)
        {
            // Unlike the other register methods, this one throws ArgumentException when the same
            // reel is registered twice.
            reelTilesCount.Add(reelIndex, tilesCount);
        }

        public int GetReelTilesCount(int reelIndex)
        {
            if (!reelTilesCount.TryGetValue(reelIndex, out int tilesCount))
            {
                throw new NoReelTilesCountRegisteredException(
                    "There is no tile count registered for reel " + reelIndex);
            }
            return tilesCount;
        }
    }
}
