/*
 * Sequence task that shows the anticipation effect on one reel, starting it when another reel
 * reaches a chosen point and ending it when the anticipation reel stops. Execute starts a
 * 10-second timer and attaches StartAnticipation to the trigger reel's slow-down or stop event,
 * per the trigger mode. It also attaches OnStopReelCompleted to note whether the anticipation reel
 * has already stopped. StartAnticipation either completes at once or instantiates the view and
 * waits for the anticipation reel to stop, where StopAnticipation asks the view to stop or skip
 * and passes TimedComplete as its callback. Every completion path in this task runs through
 * TimedComplete.
 */
using System;
using Raltero.Common.Utils;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Tasks
{
    [SPKTask("ShowAnticipationOnReelTask")]
    [SPKParameter("AnticipationReelIndex", typeof(int), Index = 0)]
    [SPKParameter("AnticipationTriggerReelIndex", typeof(int), Index = 1)]
    [SPKParameter("AnticipationTriggerReelMode", typeof(AnticipationReelTriggerMode), Index = 2)]
    public class ShowAnticipationOnReelTask : AbstractTask, IDisposable
    {
        private IReelsGridStateModel _reelsGridStateModel;
        private IInstantiator _instantiator;
        private AnticipationConfigVO _anticiaptionConfigVo;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IAudioSources _audioSources;
        private IAudioClipModel _audioClipModel;
        private IAudioSource _audioSource;
        private AnticipationOnReelView _anticipationOnReelView;
        private ISpinScheduler _spinScheduler;

        private readonly int _anticipationReelIndex;
        private readonly int _anticipationTriggerReelIndex;
        private readonly AnticipationReelTriggerMode _anticipationReelTriggerMode;
        private IDisposable timeoutSubscription;
        /// <summary>
        /// Set when the anticipation reel stops before the trigger fires; StartAnticipation then
        /// completes without creating a view.
        /// </summary>
        private bool stopReelCompleted = false;
        private readonly TimeScheduler _timeScheduler;

        public ShowAnticipationOnReelTask(int anticipationReelIndex, int anticipationTriggerReelIndex, AnticipationReelTriggerMode anticipationReelTriggerMode, TimeScheduler timeScheduler)
        {
            _anticipationReelIndex = anticipationReelIndex;
            _anticipationTriggerReelIndex = anticipationTriggerReelIndex;
            _anticipationReelTriggerMode = anticipationReelTriggerMode;
            _timeScheduler = timeScheduler;
        }

        [Inject]
        public void Init(IReelsGridStateModel reelsGridStateModel, IInstantiator instantiator, AnticipationConfigVO anticipationConfigVo, ITilesGridInfoModel tilesGridInfoModel, IAudioSources audioSources, IAudioClipModel audioClipModel, ISpinScheduler spinScheduler)
        {
            _reelsGridStateModel = reelsGridStateModel;
            _instantiator = instantiator;
            _anticiaptionConfigVo = anticipationConfigVo;
            _tilesGridInfoModel = tilesGridInfoModel;
            _audioSources = audioSources;
            _audioClipModel = audioClipModel;
            _audioSource = _audioSources.GetIndependentAudioSource(null);
            _spinScheduler = spinScheduler;
        }

        public override void Execute()
        {
            // The timer is the fallback: if the trigger never fires or the view never calls back,
            // OnTimeout ends the task after 10 seconds.
            timeoutSubscription = _timeScheduler.StartTimer(TimeSpan.FromSeconds(10), () => OnTimeout(), true);
            _audioSource.clip = _audioClipModel.GetAudioClip(AnticipationSFX.AnticipationLoop);

            // Only SLOW_DOWN and REEL_STOP attach a trigger handler; any other mode value attaches
            // none, which leaves the timeout as the way to finish.
            switch (_anticipationReelTriggerMode)
            {
                case AnticipationReelTriggerMode.SLOW_DOWN:
                    _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SlowDownStarted += StartAnticipation;
                    break;
                case AnticipationReelTriggerMode.REEL_STOP:
                    _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SpinCompleted += StartAnticipation;
                    break;
            }

            // Reset before subscribing, so each Execute starts with the anticipation reel counted
            // as still spinning.
            stopReelCompleted = false;
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted += OnStopReelCompleted;
        }

        private void OnStopReelCompleted(int reelindex)
        {
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted -= OnStopReelCompleted;
            stopReelCompleted = true;
        }

        private void OnTimeout(long seconds = 0)
        {
            // Any view already created is destroyed here, since TimedComplete only drops the
            // reference.
            if (_anticipationOnReelView != null)
                UnityEngine.Object.Destroy(_anticipationOnReelView.gameObject);
            TimedComplete();
        }

        private void StartAnticipation(int reelIndex)
        {
            // Both the trigger handler and the stop tracker are detached first, so a later trigger
            // event can't start a second view and stopReelCompleted stops changing.
            RemoveStartAnticipationCallbacks();
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted -= OnStopReelCompleted;
            // If a quick stop was already requested, or the anticipation reel has already stopped,
            // no view is created and the task simply completes.
            if (_spinScheduler.IsQuickStopRequested() || stopReelCompleted)
            {
                TimedComplete();
                return;
            }
            _anticipationOnReelView = _instantiator.InstantiatePrefab(_anticiaptionConfigVo.anticipationPrefab).GetComponent<AnticipationOnReelView>();
            _anticipationOnReelView.RequestStart(_tilesGridInfoModel.GetReelCenterPointWorldPosition((uint)_anticipationReelIndex), _audioSource);
            // StopAnticipation is attached only after the view exists, so it has a view to stop.
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted += StopAnticipation;
        }

        private void StopAnticipation(int reelIndex)
        {
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted -= StopAnticipation;

            // A quick stop requested while the effect runs calls Skip with the reel's center
            // instead of Stop.
            if (_spinScheduler.IsQuickStopRequested())
            {
                _anticipationOnReelView.Skip(_tilesGridInfoModel.GetReelCenterPointWorldPosition((uint)_anticipationReelIndex), TimedComplete);
                return;
            }
            _anticipationOnReelView.Stop(TimedComplete);
        }

        private void RemoveStartAnticipationCallbacks()
        {
            switch (_anticipationReelTriggerMode)
            {
                case AnticipationReelTriggerMode.SLOW_DOWN:
                    _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SlowDownStarted -= StartAnticipation;
                    break;
                case AnticipationReelTriggerMode.REEL_STOP:
                    _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SpinCompleted -= StartAnticipation;
                    break;
            }
        }

        /// <summary>
        /// Can run from any stage: it drops the view reference without destroying the view,
        /// disposes the timer, and detaches StopAnticipation and both possible StartAnticipation
        /// subscriptions before completing.
        /// </summary>
        private void TimedComplete()
        {
            _anticipationOnReelView = null;
            timeoutSubscription?.Dispose();
            _reelsGridStateModel.GetReelSpinEvents(_anticipationReelIndex).SpinCompleted -= StopAnticipation;
            _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SlowDownStarted -= StartAnticipation;
            _reelsGridStateModel.GetReelSpinEvents(_anticipationTriggerReelIndex).SpinCompleted -= StartAnticipation;
            Complete();
        }

        /// <summary>
        /// Stops the timer and detaches the trigger handler for the configured mode, without
        /// completing the task.
        /// </summary>
        public void Dispose()
        {
            timeoutSubscription?.Dispose();
            RemoveStartAnticipationCallbacks();
        }
    }
}
