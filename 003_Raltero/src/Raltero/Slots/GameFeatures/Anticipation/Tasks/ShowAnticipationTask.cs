/*
 * Sequence task that shows the anticipation effect on one reel between two configurable reel
 * events. The trigger reel's event (slow-down, bounce-back or stop) creates and starts the view,
 * and the anticipation reel's event stops or skips it. Execute attaches both handlers through
 * AddReelCallBackEvent, which maps each ReelEvent to the matching dispatcher event. Every exit,
 * including an early quick stop, goes through CleanUpAndComplete, which destroys any view,
 * detaches both handlers and completes the task. There is no timer, so the task stays pending
 * until the reel events arrive.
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
    [SPKTask("ShowAnticipation")]
    [SPKParameter("TriggerReel", typeof(int), Index = 0)]
    [SPKParameter("TriggerMode", typeof(ReelEvent), Index = 1)]
    [SPKParameter("AnticipationReel", typeof(int), Index = 2)]
    [SPKParameter("AnticipationMode", typeof(ReelEvent), Index = 3)]
    public class ShowAnticipationTask : AbstractTask
    {
        private readonly int _triggerReel;
        private readonly ReelEvent _triggerMode;
        private readonly int _anticipationReel;
        private readonly ReelEvent _anticipationMode;

        private AnticipationOnReelView _anticipationOnReelView;
        private IInstantiator _instantiator;
        private ISpinScheduler _spinScheduler;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IReelsGridStateModel _reelsGridStateModel;
        private AnticipationConfigVO _anticiaptionConfigVo;
        private IAudioSource _audioSource;
        private IAudioClipModel _audioClipModel;

        public ShowAnticipationTask(int triggerReel, ReelEvent triggerMode, int anticipationReel, ReelEvent anticipationMode)
        {
            _triggerReel = triggerReel;
            _triggerMode = triggerMode;
            _anticipationReel = anticipationReel;
            _anticipationMode = anticipationMode;
        }

        [Inject]
        public void Init(IInstantiator instantiator, ISpinScheduler spinScheduler, ITilesGridInfoModel tilesGridInfoModel, IReelsGridStateModel reelsGridStateModel, AnticipationConfigVO anticipationConfigVo, IAudioSources audioSources, IAudioClipModel audioClipModel)
        {
            _instantiator = instantiator;
            _spinScheduler = spinScheduler;
            _tilesGridInfoModel = tilesGridInfoModel;
            _reelsGridStateModel = reelsGridStateModel;
            _anticiaptionConfigVo = anticipationConfigVo;
            _audioClipModel = audioClipModel;
            _audioSource =  audioSources.GetIndependentAudioSource(null);
        }

        public override void Execute()
        {
            // A quick stop requested before the task starts means no handlers are attached and no
            // view is made.
            if (_spinScheduler.IsQuickStopRequested())
            {
                CleanUpAndComplete();
                return;
            }

            _audioSource.clip = _audioClipModel.GetAudioClip(AnticipationSFX.AnticipationLoop);
            // Both handlers are attached up front, so the anticipation reel's event can arrive
            // before the trigger's; in that case AnticipationReelEventComplete finds no view and
            // completes.
            AddReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            AddReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);
        }

        private void TriggerReelEventComplete(int reel)
        {
            // The view starts only on a trigger with no view yet and no quick stop pending; a
            // trigger after a view exists, or during a quick stop, ends the task through
            // CleanUpAndComplete instead.
            if (_anticipationOnReelView == null && !_spinScheduler.IsQuickStopRequested())
            {
                RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
                _anticipationOnReelView =_instantiator.InstantiatePrefab(_anticiaptionConfigVo.anticipationPrefab).GetComponent<AnticipationOnReelView>();

                var animator = _anticipationOnReelView.Animator;
                // The reel index reaches the animator only when its controller declares an
                // AnticipationReel parameter; for anticipation reel 4 it sets that parameter to 4.
                if (animator != null && AnimationUtils.AnimatorHasParameter(animator, "AnticipationReel"))
                {
                    animator.SetInteger("AnticipationReel", _anticipationReel);
                }

                // The view starts at the anticipation reel's world center, using the audio source
                // whose clip Execute set.
                _anticipationOnReelView.RequestStart(_tilesGridInfoModel.GetReelCenterPointWorldPosition((uint)_anticipationReel), _audioSource);
                return;
            }

            CleanUpAndComplete();
        }

        private void AnticipationReelEventComplete(int reel)
        {
            // Detached first, so a repeated event can't stop the view twice.
            RemoveReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);

            if (_anticipationOnReelView != null)
            {
                // With a quick stop pending, Skip is called with the reel center instead of Stop;
                // both receive CleanUpAndComplete as the callback that ends the task.
                if (_spinScheduler.IsQuickStopRequested())
                {
                    _anticipationOnReelView.Skip(_tilesGridInfoModel.GetReelCenterPointWorldPosition((uint)_anticipationReel), CleanUpAndComplete);
                    return;
                }

                _anticipationOnReelView.Stop(CleanUpAndComplete);
            }
            else
            {
                CleanUpAndComplete();
            }
        }

        private void CleanUpAndComplete()
        {
            // The view's game object is destroyed here even after a normal Stop or Skip, so no
            // view outlives the task.
            if (_anticipationOnReelView != null)
            {
                UnityEngine.Object.Destroy(_anticipationOnReelView.gameObject);
                _anticipationOnReelView = null;
            }

            // Detaching both handlers here lets this run from any point; removing a handler that
            // is already gone leaves a standard event unchanged.
            RemoveReelCallBackEvent(_triggerReel, _triggerMode, TriggerReelEventComplete);
            RemoveReelCallBackEvent(_anticipationReel, _anticipationMode, AnticipationReelEventComplete);
            Complete();
        }

        private void AddReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            var reelSpinEventDispatcher = _reelsGridStateModel.GetReelSpinEvents(reel);
            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    reelSpinEventDispatcher.SlowDownStarted += action;
                    break;
                case ReelEvent.BOUNCE_BACK:
                    reelSpinEventDispatcher.BounceBackStarted += action;
                    break;
                case ReelEvent.STOP:
                    reelSpinEventDispatcher.SpinCompleted += action;
                    break;
                // An unrecognized ReelEvent throws here and in RemoveReelCallBackEvent, so a bad
                // mode fails when Execute attaches handlers.
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        private void RemoveReelCallBackEvent(int reel, ReelEvent mode, Action<int> action)
        {
            var reelSpinEventDispatcher = _reelsGridStateModel.GetReelSpinEvents(reel);
            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    reelSpinEventDispatcher.SlowDownStarted -= action;
                    break;
                case ReelEvent.BOUNCE_BACK:
                    reelSpinEventDispatcher.BounceBackStarted -= action;
                    break;
                case ReelEvent.STOP:
                    reelSpinEventDispatcher.SpinCompleted -= action;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
    }
}
