/*
 * Sequence task that waits until one configured reel starts slowing down. Execute subscribes to
 * that reel's SlowDownStarted event from the grid state model. The handler then unsubscribes and
 * completes, so the task finishes on the first such event after Execute.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace WildSavanna
{
    [SPKTask("WaitForReelSlowDownTask")]
    [SPKParameter("ReelIndex", typeof(int), Index = 0)]
    public class WaitForReelSlowDownTask : AbstractTask
    {
        private int _reelIndex;
        private IReelsGridStateModel _reelsGridStateModel;

        public WaitForReelSlowDownTask(int reelIndex, IReelsGridStateModel reelsGridStateModel)
        {
            _reelIndex = reelIndex;
            _reelsGridStateModel = reelsGridStateModel;
        }

        public override void Execute()
        {
            // Listen to event: SlowDownStarted
            GetReelDispatcher().SlowDownStarted += OnReelSlowDownStarted;
            
        }

        private Raltero.Slots.Reels.Views.IReelSpinEventDispatcher GetReelDispatcher()
        {
            // The dispatcher is looked up on each call, so subscribing and unsubscribing rely on
            // the model returning the same dispatcher for this index.
            return _reelsGridStateModel.GetReelSpinEvents(_reelIndex);
        }

        private void OnReelSlowDownStarted(int reelIndex)
        {
            // Stop listening
            GetReelDispatcher().SlowDownStarted -= OnReelSlowDownStarted;
            Complete();
        }
    }
}
