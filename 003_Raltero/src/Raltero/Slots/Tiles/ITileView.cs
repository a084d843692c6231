/*
 * A tile on a reel with its index, symbol id and info, a settable position, a global position and
 * visibility. It also has Remove and an OnRemove event that carries the tile.
 */
using System;
using Raltero.Slots.Tiles.Data;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;

namespace Raltero.Slots.Tiles {
    public interface ITileView {
        int Index { get; }
        string SymbolId { get; }
        ReelSymbolInfoVO Info { get; }
        float Position { get; set; }
        Vector2 GlobalPosition { get; }
        void Visible(bool visible);
        void Remove();

        int ReelTileCount { get; set; }

        ITileAnimator TileAnimator { get; }
        event Action<ITileView> OnRemove;
    }
}
