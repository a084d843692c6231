/*
 * Waits for one reel, chosen by index, to reach an animation phase. It subscribes to that reel's
 * event dispatcher for either spin completion or bounce-back start. When the event arrives it
 * unsubscribes the same handler and completes the task.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("WaitForReelEventTask")]
    [SPKParameter("ReelIndex", typeof(int), Index = 0)]
    [SPKParameter("Event", typeof(ReelAnimationPhase), Index = 1)]
    public class WaitForReelEventTask : AbstractTask
    {
        private int _reelIndex;
        private IReelsGridStateModel _reelsGridStateModel;
        private ReelAnimationPhase _phase;

        public WaitForReelEventTask(int reelIndex, ReelAnimationPhase phase, IReelsGridStateModel reelsGridStateModel)
        {
            _reelIndex = reelIndex;
            _phase = phase;
            _reelsGridStateModel = reelsGridStateModel;
        }

        public override void Execute()
        {
            IReelSpinEventDispatcher reelDispatcher = GetReelDispatcher();

            switch (_phase)
            {
                case ReelAnimationPhase.REEL_STOP:
                    reelDispatcher.SpinCompleted += OnReelEvent;
                    break;
                // Each phase maps to its own dispatcher event; OnReelEvent must mirror this switch
                // so it removes the handler from the event it was added to.
                case ReelAnimationPhase.REEL_BOUNCE_BACK:
                    reelDispatcher.BounceBackStarted += OnReelEvent;
                    break;
                default:
                    break;
            }
        }

        private IReelSpinEventDispatcher GetReelDispatcher()
        {
            // Looked up afresh on each call; Execute and OnReelEvent must get the same dispatcher
            // object for the unsubscribe to match the subscribe.
            return _reelsGridStateModel.GetReelSpinEvents(_reelIndex);
        }

        private void OnReelEvent(int reelIndex)
        {
            // The reel index passed by the dispatcher is not consulted; which reel fired is
            // implied by the dispatcher the handler was attached to.
            IReelSpinEventDispatcher reelDispatcher = GetReelDispatcher();

            switch (_phase)
            {
                case ReelAnimationPhase.REEL_STOP:
                    reelDispatcher.SpinCompleted -= OnReelEvent;
                    break;
                case ReelAnimationPhase.REEL_BOUNCE_BACK:
                    reelDispatcher.BounceBackStarted -= OnReelEvent;
                    break;
                default:
                    break;
            }

            Complete();
        }
    }
}
