/*
 * Selects a tile symbol set and raises OnSelectedTileSet.
 */
using System;

namespace Raltero.Slots.Tiles.Factories
{
    public interface ITileSetSelector
    {
        event Action OnSelectedTileSet;
        void SelectTileSet(TileSymbolSets setId);
    }
}
