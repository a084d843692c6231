/*
 * Reports a reel's slow-down, bounce back and spin completion, and each created tile, with an int
 * for the index.
 */
using System;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Views
{
    public interface IReelSpinEventDispatcher
    {
        event Action<int> SpinCompleted;
        event Action<int> SlowDownStarted;
        event Action<int> BounceBackStarted;
        event Action<int, ITileView> OnTileCreated;
    }
}
