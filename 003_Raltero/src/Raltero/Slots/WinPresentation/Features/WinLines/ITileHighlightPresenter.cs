/*
 * Runs a tile highlight on a write-only View from a config with an onComplete callback; Stop halts
 * it.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public interface ITileHighlightPresenter
    {
        TileHighlightView View { set; }
        void Start(TileHighlightConfigVO config, Action onComplete);
        void Stop();
    }
}
