/*
 * Sequence task, configured with a reel index and a reel event, that switches the
 * winning-animation controller to its anticipation state when that reel raises that event, and
 * back to idle when the spin scheduler completes. Execute subscribes to spin completion first. It
 * then either skips the reel hook because a quick stop is already requested, or hooks the chosen
 * reel event. It completes right away without waiting for either event. When the reel handler
 * fires it checks again for a quick stop and detaches itself in both cases.
 */
namespace Raltero.Slots.StarsAndSevens
{
	using GameFeatures.Anticipation.Tasks;
	using GameStates.SerializableConfig;
    using Raltero.Slots.Reels.Models;
    using Raltero.Slots.Reels.Views;
    using Sequences;
    using System;
	using Zenject;

    [SPKTask("ShowAnticipationAnimation")]
	[SPKParameter("TriggerReel", typeof(int), Index = 0)]
	[SPKParameter("TriggerMode", typeof(ReelEvent), Index = 1)]

	public class ShowAnticipationAnimationTask : AbstractTask
	{
		/// <summary>
		/// Reel whose spin events are watched; passed straight to the grid model.
		/// </summary>
		private readonly int _triggerReel;
		private readonly ReelEvent _triggerMode;

		private WinningAnimationsController winningAnimationsController;

        private IReelsGridStateModel reelsGridStateModel;

        private ISpinScheduler spinScheduler;

        /// <summary>
        /// Arguments arrive in SPKParameter index order: TriggerReel at 0, TriggerMode at 1.
        /// </summary>
        public ShowAnticipationAnimationTask(int triggerReel, ReelEvent triggerMode)
        {
            _triggerReel = triggerReel;
            _triggerMode = triggerMode;
        }

        [Inject]
        private void Init(WinningAnimationsController _winningAnimationsController, IReelsGridStateModel _reelsGridStateModel, ISpinScheduler _spinScheduler)
        {
            winningAnimationsController = _winningAnimationsController;
            reelsGridStateModel = _reelsGridStateModel;
            spinScheduler = _spinScheduler;
        }
        public override void Execute()
        {
            // The handler removes itself once the spin completes.
            spinScheduler.Completed += SpinScheduler_Completed;
            
            // On a quick stop the hook is never added; the removal inside CleanUpAndComplete then
            // changes nothing, because removing an unsubscribed delegate is a no-op in C#.
            if (spinScheduler.IsQuickStopRequested())
            {
                CleanUpAndComplete();
            }
            else
            {
                AddReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            }


            Complete();
        }

        /// <summary>
        /// Runs once per subscription: detaches itself and returns the controller to idle, which
        /// also stops the anticipation loop sound.
        /// </summary>
        private void SpinScheduler_Completed()
        {
            spinScheduler.Completed -= SpinScheduler_Completed;
            winningAnimationsController.EnableIdleAnimation();

        }

        /// <summary>
        /// Maps the ReelEvent to the matching dispatcher event on that reel; any other value throws
        /// ArgumentOutOfRangeException before subscribing.
        /// </summary>
        private void AddReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            IReelSpinEventDispatcher reelSpinEvents = reelsGridStateModel.GetReelSpinEvents(reel);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    reelSpinEvents.SlowDownStarted += action;
                    break;

                case ReelEvent.BOUNCE_BACK:
                    reelSpinEvents.BounceBackStarted += action;
                    break;

                case ReelEvent.STOP:
                    reelSpinEvents.SpinCompleted += action;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
        }

        private void CleanUpAndComplete()
        {
            RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            Complete();
        }

		/// <summary>
		/// Mirror of AddReelCallBackEvent; the same reel, mode and method must be passed so that
		/// the removed delegate equals the added one.
		/// </summary>
		private void RemoveReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            IReelSpinEventDispatcher reelSpinEvents = reelsGridStateModel.GetReelSpinEvents(reel);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    reelSpinEvents.SlowDownStarted -= action;
                    break;

                case ReelEvent.BOUNCE_BACK:
                    reelSpinEvents.BounceBackStarted -= action;
                    break;

                case ReelEvent.STOP:
                    reelSpinEvents.SpinCompleted -= action;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
        }

        /// <summary>
        /// The reel argument is ignored and the stored trigger reel and mode are used. Detaching
        /// first means anticipation starts at most once per Execute.
        /// </summary>
        private void TriggerReelEventComplete(int reel)
        {
            if (!spinScheduler.IsQuickStopRequested())
            {
                RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
                winningAnimationsController.EnableAnticipationAnimation();

            }
            else
            {
                // A quick stop was requested after hooking, so the task detaches without starting
                // anticipation.
                CleanUpAndComplete();
            }
        }
	}
}
