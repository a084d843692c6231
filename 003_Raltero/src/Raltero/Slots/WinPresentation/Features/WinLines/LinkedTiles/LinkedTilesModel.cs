/*
 * Maps grid coordinates to tile views so that a set of win coordinates can be turned into the
 * tiles sitting at them.
 */
using System.Collections.Generic;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles
{
    public class LinkedTilesModel: ILinkedTilesModel
    {
        private readonly Dictionary<Vector2, ITileView> _tiles = new Dictionary<Vector2, ITileView>();

        public void AddTile(ITileView tileView, Vector2 coords)
        {
            // Dictionary.Add throws on a key that is already present, so each coordinate can be
            // added only once until Clear is called.
            _tiles.Add(coords, tileView);
        }

        public List<ITileView> GetTilesForCoords(Vector2[] coords)
        {
            List<ITileView> tilesForCoords = new List<ITileView>();
            foreach (Vector2 coord in coords)
            {
                // Coordinates with no tile are skipped, so the result can be shorter than the
                // input, and an empty array gives an empty list; the tiles come back in input
                // order.
                if (_tiles.ContainsKey(coord))
                {
                    tilesForCoords.Add(_tiles[coord]);
                }
            }

            return tilesForCoords;
        }

        public ITileView GetTile(Vector2 coords)
        {
            return null;
        }

        public void Clear()
        {
            _tiles.Clear();
        }
    }
}
