/*
 * Builds a tile view for a symbol id at an index, and is handed to reels so they can create tiles.
 */
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Views
{
    public delegate ITileView CreateTile(string symbolId, int index);
}
