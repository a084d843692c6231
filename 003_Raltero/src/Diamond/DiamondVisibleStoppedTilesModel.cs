/*
 * Stores, for each reel, the tile views left visible when that reel stopped. Lookups work by grid
 * coordinate, where x is the reel index and y is the row in that reel's list, or by symbol id. The
 * per-reel array is sized from the reels model on the first registration, and each reel becomes
 * available only once it is registered. SaveVisibleTiles and RestoreSavedVisibleTiles copy the
 * array in and out, and Dispose returns every entry to unavailable.
 */
namespace Diamond
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Raltero.Slots.Reels.Models;
    using Raltero.Slots.Reels.Models.Exceptions;
    using UnityEngine;
    using Zenject;

    public class DiamondVisibleStoppedTilesModel : IDiamondVisibleStoppedTilesModel, IDisposable
    {
        /// <summary>
        /// IsAvailable stays false until RegisterReelInStopPosition sets it for that reel.
        /// </summary>
        private struct ReelVisibleTiles
        {
            public bool IsAvailable { get; set; }

            public IDiamondTileView[] TilesList { get; set; }
        }

        /// <summary>
        /// Empty until the first reel registers, and the lookups treat an empty array as not
        /// available.
        /// </summary>
        private ReelVisibleTiles[] visibleStoppedTiles = new ReelVisibleTiles[0];
        private ReelVisibleTiles[] savedVisibleStoppedTiles = new ReelVisibleTiles[0];

        private IReelsModel reelsModel;

        [Inject]
        public void Init(IReelsModel reelsModel)
        {
            this.reelsModel = reelsModel;
        }

        public List<IDiamondTileView> GetTilesForCoords(Vector2[] coords)
        {
            List<IDiamondTileView> result = new List<IDiamondTileView>();

            foreach (var coord in coords)
            {
                result.Add(GetTileForCoord(coord));
            }

            return result;
        }

        public List<string> GetSymbolIdsForCoords(Vector2[] coords)
        {
            // Throws for any coordinate that GetTileForCoord rejects, and the result keeps the
            // order of the input coordinates.
            return coords.Select(x => GetTileForCoord(x).SymbolId).ToList();
        }

        public IDiamondTileView GetTileForCoord(Vector2 coord)
        {
            // && binds tighter than ||, so this throws when nothing is registered or when the reel
            // exists but has not stopped. An out-of-range reel falls through to the next check.
            if (visibleStoppedTiles.Length == 0 || visibleStoppedTiles.Length > coord.x && visibleStoppedTiles[(int)coord.x].IsAvailable == false)
            {
                throw new VisibleStoppedTilesModelNotAvailableException("The model is not available, please call it after Bounce Back");
            }

            // Coordinates are floats and are truncated when indexing, so (1, 2) reads reel 1, row
            // 2.
            if (coord.x >= visibleStoppedTiles.Length || coord.y >= visibleStoppedTiles[(int)coord.x].TilesList.Length)
            {
                throw new NoTileForGridCoords("There is no visible tile for grid coord: " + coord.x + "-" + coord.y);
            }

            return visibleStoppedTiles[(int)coord.x].TilesList[(int)coord.y];
        }

        public void RegisterReelInStopPosition(int reelIndex, IDiamondTileView[] tileViewList)
        {
            if (visibleStoppedTiles.Length == 0)
            {
                // Sized once from the reels model, and later registrations reuse this array. A
                // reel index at or beyond that count throws.
                int reelCount = reelsModel.GetNumberOfReels();
                visibleStoppedTiles = new ReelVisibleTiles[reelCount];
            }

            if (reelIndex >= visibleStoppedTiles.Length)
            {
                throw new InvalidReelIndexException("The registered reel index " + reelIndex + " is bigger than the reel count " + visibleStoppedTiles.Length);
            }

            visibleStoppedTiles[reelIndex].TilesList = tileViewList;
            visibleStoppedTiles[reelIndex].IsAvailable = true;
        }

        public List<Vector2> GetCoordsForTilesWithSymbolID(string symbolID)
        {
            var result = new List<Vector2>();

            for (int reelIndex = 0; visibleStoppedTiles != null && reelIndex < visibleStoppedTiles.Length; ++reelIndex)
            {
                if (visibleStoppedTiles[reelIndex].IsAvailable)
                {
                    IDiamondTileView[] visibleTiles = visibleStoppedTiles[reelIndex].TilesList;

                    for (int tileIndex = 0; tileIndex < visibleTiles.Length; tileIndex++)
                    {
                        IDiamondTileView tileView = visibleTiles[tileIndex];

                        // Null slots are skipped, and matches are reported as (reel, row) vectors
                        // in reel order, then row order.
                        if (tileView != null && tileView.SymbolId.Equals(symbolID))
                        {
                            result.Add(new Vector2(reelIndex, tileIndex));
                        }
                    }
                }
            }

            return result;
        }

        public List<IDiamondTileView> GetTilesWithSymbolID(string symbolID)
        {
            var result = new List<IDiamondTileView>();

            for (int reelIndex = 0; visibleStoppedTiles != null && reelIndex < visibleStoppedTiles.Length; ++reelIndex)
            {
                result.AddRange(GetTilesWithSymbolIDOnReel(reelIndex, symbolID));
            }

            return result;
        }

        public List<IDiamondTileView> GetTilesWithSymbolIDOnReel(int reelIndex, string symbolID)
        {
            var result = new List<IDiamondTileView>();

            if (reelIndex < visibleStoppedTiles.Length && visibleStoppedTiles[reelIndex].IsAvailable)
            {
                foreach (var tileView in visibleStoppedTiles[reelIndex].TilesList)
                {
                    // The Contains check lists a tile view only once, even if it fills several
                    // rows.
                    if (tileView != null && tileView.SymbolId.Equals(symbolID) && result.Contains(tileView) == false)
                    {
                        result.Add(tileView);
                    }
                }
            }

            return result;
        }

        public List<IDiamondTileView> GetTilesOnReel(int reelIndex)
        {
            var result = new List<IDiamondTileView>();

            if (reelIndex < visibleStoppedTiles.Length && visibleStoppedTiles[reelIndex].IsAvailable)
            {
                // Unlike the symbol queries, this one includes null slots.
                result.AddRange(visibleStoppedTiles[reelIndex].TilesList);
            }


            return result;
        }

        public int GetNumReels()
        {
            return visibleStoppedTiles.Length;
        }

        public void Dispose()
        {
            // Entries return to their default, which is unavailable with no tile list. The array
            // keeps its length, so lookups report not available and the next registration does not
            // resize it.
            Array.Clear(this.visibleStoppedTiles, 0, this.visibleStoppedTiles.Length);
        }

        public void RestoreSavedVisibleTiles()
        {
            this.visibleStoppedTiles = savedVisibleStoppedTiles.ToArray();
        }

        public void SaveVisibleTiles()
        {
            // ToArray copies the struct entries, so later registrations leave the saved copy
            // unchanged. The tile arrays inside those entries are shared, not duplicated.
            this.savedVisibleStoppedTiles = visibleStoppedTiles.ToArray();
        }
    }
}
