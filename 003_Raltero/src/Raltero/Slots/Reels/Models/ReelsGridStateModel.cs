/*
 * Keeps one spin-event dispatcher per reel index. It can attach or detach a single tile-created
 * handler on every registered dispatcher in one call.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Models
{
    public class ReelsGridStateModel : IReelsGridStateModel
    {
        private Dictionary<int, IReelSpinEventDispatcher> reelsSpinEventsList =
                new Dictionary<int, IReelSpinEventDispatcher>();

        /// <summary>
        /// Only dispatchers registered at the time of the call get the handler, so every reel must
        /// be added first. A reel added later through AddReelSpinEvents has no handler.
        /// </summary>
        public void AddOnTileCreatedEvent(Action<int, ITileView> onTileCreated)
        {
            foreach (KeyValuePair<int, IReelSpinEventDispatcher> reelSpinEventsPair in reelsSpinEventsList)
            {
                reelSpinEventsPair.Value.OnTileCreated += onTileCreated;
            }
        }

        public void RemoveOnTileCreatedEvent(Action<int, ITileView> onTileCreated)
        {
            foreach (KeyValuePair<int, IReelSpinEventDispatcher> reelSpinEventsPair in reelsSpinEventsList)
            {
                reelSpinEventsPair.Value.OnTileCreated -= onTileCreated;
            }
        }

        public void AddReelSpinEvents(int reelIndex, IReelSpinEventDispatcher reelSpinEvents)
        {
            // Replaces any earlier dispatcher for this reel. Handlers attached to the old
            // dispatcher are not carried over.
            reelsSpinEventsList[reelIndex] = reelSpinEvents;
        }

        public IReelSpinEventDispatcher GetReelSpinEvents(int reelIndex)
        {
            // Throws KeyNotFoundException for a reel that was never registered.
            return reelsSpinEventsList[reelIndex];
        }
    }
}
