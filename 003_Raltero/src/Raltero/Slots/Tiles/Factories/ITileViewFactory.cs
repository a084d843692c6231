/*
 * Creates TileView objects by symbol id and index, and is disposable, so its owner disposes it
 * when done.
 */
using System;

namespace Raltero.Slots.Tiles.Factories
{
    public interface ITileViewFactory : IDisposable
    {
        TileView Create(string reelSymbolsId, int index);
    }
}
