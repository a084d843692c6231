/*
 * Keeps, per reel, the tile views showing on screen once that reel has stopped, and answers
 * lookups by grid coordinate or by symbol id. The reel array is sized on the first
 * RegisterReelInStopPosition call, using IReelsModel's reel count, and each reel becomes readable
 * only after its own registration. Coordinate lookups throw when data is missing, while the symbol
 * and per-reel queries skip unregistered reels and return empty lists. SaveVisibleTiles and
 * RestoreSavedVisibleTiles swap a copied snapshot of the per-reel entries in and out.
 */
using Raltero.Slots.Reels.Models.Exceptions;
using Raltero.Slots.Tiles;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Models
{
    public class VisibleStoppedTilesModel : IVisibleStoppedTilesModel, IDisposable
    {
        /* Shows all currently stopped visible tiles on screen.
         * The model is filled after the Bouncback animation
         * If you need the tile positions earlier then register them to this model at the desired time.
         */

        private struct ReelVisibleTiles
        {
            /// <summary>
            /// False until the reel registers, and false again after Dispose resets each entry.
            /// </summary>
            public bool IsAvailable { get; set; }

            public ITileView[] TilesList { get; set; }
        }

        private IReelsModel reelsModel;

        /// <summary>
        /// Empty until the first registration. A zero length is what marks the model as not yet set
        /// up.
        /// </summary>
        private ReelVisibleTiles[] visibleStoppedTiles = new ReelVisibleTiles[] { };

        // Saves the current tiles on a temporary storage
        private ReelVisibleTiles[] savedVisibleStoppedTiles = new ReelVisibleTiles[] { };

        #region Init

        /// <summary>
        /// Called by Zenject. The reels model is only used to size the array on the first
        /// registration.
        /// </summary>
        [Inject]
        public void Init(IReelsModel reelsModel)
        {
            this.reelsModel = reelsModel;
        }

        #endregion


        #region IVisibleStoppedTilesModel methods
        // Returns the tiles at the given coordinates that are currently visible on screen. It is related to reels. Only stopped reels are evaluated
        public List<ITileView> GetTilesForCoords(Vector2[] coords)
        {
            List<ITileView> list = new List<ITileView>();

            foreach (Vector2 coord in coords)
            {
                list.Add(GetTileForCoord(coord));
            }

            return list;
        }

        public List<string> GetSymbolIdsForCoords(Vector2[] coords)
        {
            return coords.Select(x => GetTileForCoord(x).SymbolId).ToList();
        }

        public ITileView GetTileForCoord(Vector2 coord)
        {
            // Availability is checked first: an empty array, or an in-range reel not yet
            // registered, throws VisibleStoppedTilesModelNotAvailableException. A reel index past
            // the array skips that test and falls through to the next check.
            if (visibleStoppedTiles.Length == 0 || (visibleStoppedTiles.Length > coord.x && !visibleStoppedTiles[(int)coord.x].IsAvailable))
            {
                throw new VisibleStoppedTilesModelNotAvailableException("The model is not available, please call it after Bounce Back");
            }

            // The float coordinates are cast to int, so (1.7, 2.0) reads reel 1, row 2. A row past
            // that reel's tiles throws NoTileForGridCoords.
            if (coord.x >= visibleStoppedTiles.Length || coord.y >= visibleStoppedTiles[(int)coord.x].TilesList.Length)
            {
                throw new NoTileForGridCoords("There is no visible tile for grid coord: " + coord.x + "-" + coord.y);
            }

            return visibleStoppedTiles[(int)coord.x].TilesList[(int)coord.y];
        }

        public void RegisterReelInStopPosition(int reelIndex, ITileView[] tileViewList)
        {
            // Init
            if (visibleStoppedTiles.Length == 0)
            {
                // The count is taken once. This branch runs only while the array is empty, so
                // later changes to the reel count do not resize it.
                int reelCount = reelsModel.GetNumberOfReels();
                visibleStoppedTiles = new ReelVisibleTiles[reelCount];
            }

            if (reelIndex >= visibleStoppedTiles.Length)
            {
                throw new InvalidReelIndexException("The registered reel index " + reelIndex + " is bigger than the reel count " + visibleStoppedTiles.Length);
            }

            // Array elements of a struct type are written in place, so these assignments update
            // the stored entry rather than a copy.
            visibleStoppedTiles[reelIndex].TilesList = tileViewList;
            visibleStoppedTiles[reelIndex].IsAvailable = true;
        }
        #endregion

        public List<Vector2> GetCoordsForTilesWithSymbolID(string symbolID)
        {
            List<Vector2> list = new List<Vector2>();

            for (int reelIndex = 0; visibleStoppedTiles != null && reelIndex < visibleStoppedTiles.Length; reelIndex++)
            {
                if (!visibleStoppedTiles[reelIndex].IsAvailable)
                {
                    continue;
                }

                ITileView[] tileViews = visibleStoppedTiles[reelIndex].TilesList;

                for (int rowIndex = 0; rowIndex < tileViews.Length; rowIndex++)
                {
                    ITileView tileView = tileViews[rowIndex];

                    // Null slots are skipped. The row is the tile's index in the registered array,
                    // so each result is the (reel, row) coordinate that GetTileForCoord accepts.
                    if (tileView != null && tileView.SymbolId.Equals(symbolID))
                    {
                        list.Add(new Vector2(reelIndex, rowIndex));
                    }
                }
            }

            return list;
        }

        public List<ITileView> GetTilesWithSymbolID(string symbolID)
        {
            List<ITileView> list = new List<ITileView>();

            for (int reelIndex = 0; visibleStoppedTiles != null && reelIndex < visibleStoppedTiles.Length; reelIndex++)
            {
                list.AddRange(GetTilesWithSymbolIDOnReel(reelIndex, symbolID));
            }

            return list;
        }

        public List<ITileView> GetTilesWithSymbolIDOnReel(int reelIndex, string symbolID)
        {
            List<ITileView> list = new List<ITileView>();

            if (reelIndex < visibleStoppedTiles.Length && visibleStoppedTiles[reelIndex].IsAvailable)
            {
                ITileView[] tileViews = visibleStoppedTiles[reelIndex].TilesList;

                foreach (ITileView tileView in tileViews)
                {
                    // The Contains check drops a view registered twice on the same reel.
                    // GetTilesWithSymbolID does not remove duplicates across reels.
                    if (tileView != null && tileView.SymbolId.Equals(symbolID) && !list.Contains(tileView))
                    {
                        list.Add(tileView);
                    }
                }
            }

            return list;
        }

        public List<ITileView> GetTilesOnReel(int reelIndex)
        {
            List<ITileView> list = new List<ITileView>();

            // Unlike GetTileForCoord, an unregistered or out of range reel yields an empty list
            // rather than an exception. Null slots are copied as they are.
            if (reelIndex < visibleStoppedTiles.Length
                && visibleStoppedTiles[reelIndex].IsAvailable)
            {
                list.AddRange(visibleStoppedTiles[reelIndex].TilesList);
            }

            return list;
        }

        /// <summary>
        /// Returns 0 before the first registration.
        /// </summary>
        public int GetNumReels()
        {
            return visibleStoppedTiles.Length;
        }

        public void Dispose()
        {
            // Entries reset to their defaults, not available and with no tiles, but the length
            // stays. Later lookups therefore throw the not-available exception, and registration
            // does not resize the array.
            Array.Clear(visibleStoppedTiles, 0, visibleStoppedTiles.Length);
        }

        /// <summary>
        /// Restores saved visible tiles
        /// </summary>
        public void RestoreSavedVisibleTiles()
        {
            // Restoring before any save gives an empty array, which puts the model back in its
            // unset state.
            visibleStoppedTiles = savedVisibleStoppedTiles.ToArray();
        }

        /// <summary>
        /// Saves current visible tiles
        /// </summary>
        public void SaveVisibleTiles()
        {
            // ToArray copies the struct entries, so a later registration that assigns a new
            // TilesList does not change the snapshot. Each TilesList array is still shared, so
            // changes made inside one show in both.
            savedVisibleStoppedTiles = visibleStoppedTiles.ToArray();
        }
    }
}
