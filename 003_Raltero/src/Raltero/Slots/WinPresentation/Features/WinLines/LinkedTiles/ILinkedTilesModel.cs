/*
 * Registers tile views by coordinate, returns the tiles for a set of coordinates, and clears the
 * registrations.
 */
using Raltero.Slots.Tiles;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles
{
    public interface ILinkedTilesModel
    {
        void AddTile(ITileView tileView, Vector2 coords);
        List<ITileView> GetTilesForCoords(Vector2[] coords);
        void Clear();
    }
}
