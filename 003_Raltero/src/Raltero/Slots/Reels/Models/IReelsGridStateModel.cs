using Raltero.Slots.Reels.Views;
using Raltero.Slots.Tiles;
using System;

namespace Raltero.Slots.Reels.Models
{
    /// <summary>
    /// This model is defined to keep track of the state of the ReelsContainerPM reels.
    /// </summary>

    public interface IReelsGridStateModel
    {
        /// <summary>
        /// Tile-created listeners are kept separately so they can be removed again; the int is the
        /// reel index.
        /// </summary>
        void AddOnTileCreatedEvent(Action<int, ITileView> onTileCreated);
        void RemoveOnTileCreatedEvent(Action<int, ITileView> onTileCreated);

        /// <summary>
        /// One spin event dispatcher per reel, looked up by reel index.
        /// </summary>
        void AddReelSpinEvents(int reelIndex, IReelSpinEventDispatcher reelSpinEvents);
        IReelSpinEventDispatcher GetReelSpinEvents(int reelIndex);
    }
}
