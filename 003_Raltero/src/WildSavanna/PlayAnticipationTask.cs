/*
 * Decides from the current spin result whether the feature symbol calls for anticipation, and if
 * so picks a named reel animation config and plays a sound while the later reels spin. Execute
 * scans the result, switches the config by name and subscribes to every reel's spin-completed
 * event. It then completes at once, so the rest of the work runs in OnSpinCompleted after the task
 * has finished. When the start reel stops, the ANTICIPATION config and the sound begin; when the
 * last reel stops, the REGULAR config returns, the sound stops and the handlers are removed.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace WildSavanna
{
    [SPKTask("PlayAnticipationTask")]
    public class PlayAnticipationTask : AbstractTask
    {
        private IReelsAnimationChanger _reelsAnimationChanger;
        private ReelsAnimationConfigModel _reelsAnimationConfigModel;
        private IReelsModel _reelsModel;
        private IReelsGridStateModel _reelsGridStateModel;
        private IAudioClipModel _audioClipModel;
        private IAudioSource _audioSource;
        private int _reelsCount;
        private string _symbolId;
        private ReelAnimationConfig _previousReelAnimationConfig;
        private ISpinDataProvider _spinDataProvider;
        
        private int _startAnticipationReelIndex;
        private int _stopAnticipationReelIndex;
        
        [Inject]
        public void Init(
            IReelsModel reelsModel,
            IReelsGridStateModel reelsGridStateModel,
            AnticipationConfigVO anticipationConfigVo,
            IAudioClipModel audioClipModel,
            IAudioSources audioSources,
            IReelsAnimationChanger reelsAnimationChanger,
            ReelsAnimationConfigModel reelsAnimationConfigModel,
            ISpinDataProvider spinDataProvider)
        {
            _reelsModel = reelsModel;
            _reelsGridStateModel = reelsGridStateModel;
            _audioClipModel = audioClipModel;
            _audioSource = audioSources.GetIndependentAudioSource(null);
            _audioSource.loop = anticipationConfigVo.anticipationAudioClipLooped;
            // Only the symbol of the first anticipation configuration is tracked.
            _symbolId = anticipationConfigVo.anticipationConfigurations[0].Symbol;
            
            _reelsAnimationChanger = reelsAnimationChanger;
            _reelsAnimationConfigModel = reelsAnimationConfigModel;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // The results are kept in fields because OnSpinCompleted later compares reel indices
            // against the start index.
            if (TryFindAnticipationReels(out _startAnticipationReelIndex, out _stopAnticipationReelIndex))
            {
                var animationConfigName = "ANTICIPATION_";

                // Example: the symbol on reels 0, 1 and 3 gives start 1 and stop 3, so the name is
                // ANTICIPATION_2_4. With only two hits, on reels 0 and 1, stop stays -1 and the
                // name is ANTICIPATION_2.
                animationConfigName += _startAnticipationReelIndex + 1;
                // This is computed even when stop is -1, but it is appended only when a stop reel
                // exists.
                var stopEndString = _stopAnticipationReelIndex + 1;

                if (_stopAnticipationReelIndex >= 0)
                {
                    animationConfigName += "_";
                    animationConfigName += stopEndString;
                }

                _audioSource.clip = _audioClipModel.GetAudioClip(AnticipationSFX.AnticipationLoop);
                _reelsAnimationConfigModel.ChangeAnimationConfig(animationConfigName);
                SubcribeToReelsEvents();
            }
            
            // Completes without waiting; the reel event handlers keep running afterwards.
            Complete();
        }
        
        private bool TryFindAnticipationReels(out int startAnticipationReel, out int stopAnticipationReel)
        {
            startAnticipationReel = -1;
            stopAnticipationReel = -1;
            var reelGridSymbols = _spinDataProvider.CurrentSpinResult.ReelGridSymbols;
            var currentAnticipationAmount =  0;
            
            // Hits are counted cumulatively across the reels from left to right, so start is the
            // reel holding the second hit and stop is the reel holding the third.
            for (var i = 0; i < reelGridSymbols.Count; i++)
            {
                var reelSymbols = reelGridSymbols[i];
                foreach (var reelSymbol in reelSymbols)
                {
                    if (reelSymbol == _symbolId)
                    {
                        currentAnticipationAmount++;
                        if (currentAnticipationAmount == 2 && startAnticipationReel < 0)
                        {
                            startAnticipationReel = i;
                        }
                        else if (currentAnticipationAmount > 2 && stopAnticipationReel < 0)
                        {
                            stopAnticipationReel = i;
                        }
                    }
                }
            }

            // Both stay -1 with fewer than two hits, and both are also equal when the second and
            // third hits land on the same reel.
            if (startAnticipationReel == stopAnticipationReel)
            {
                return false;
            }

            if (startAnticipationReel + 1 == reelGridSymbols.Count)
            {
                //Means, feature symbol is on last reel
                //We don't need anticipation in this case
                return false;
            }

            return currentAnticipationAmount >= 2;   
        }
        
        private void SubcribeToReelsEvents()
        {
            // The reel count is cached so that IsLastReel and the unsubscribe loop use the same
            // bound.
            _reelsCount = _reelsModel.GetNumberOfReels();

            for (var i = 0; i < _reelsCount; i++)
            {
                _reelsGridStateModel.GetReelSpinEvents(i).SpinCompleted += OnSpinCompleted;
            }
        }

        private void UnsubcribeFromReelsEvents()
        {
            for (var i = 0; i < _reelsCount; i++)
            {
                _reelsGridStateModel.GetReelSpinEvents(i).SpinCompleted -= OnSpinCompleted;
            }
        }
        
        private void OnSpinCompleted(int reelIndex)
        {
            // Each reel's handler removes itself when that reel stops, so it fires at most once
            // per subscription.
            _reelsGridStateModel.GetReelSpinEvents(reelIndex).SpinCompleted -= OnSpinCompleted;
            
            // The start reel is never the last reel, because TryFindAnticipationReels rejects that
            // case, so the sound starts before the last-reel branch stops it.
            if (reelIndex == _startAnticipationReelIndex)
            {
                _reelsAnimationConfigModel.ChangeAnimationConfig(ReelAnimationConfig.ANTICIPATION);
                PlayAnticipationSound();
            }

            if (IsLastReel(reelIndex))
            {
                _reelsAnimationConfigModel.ChangeAnimationConfig(ReelAnimationConfig.REGULAR);
                StopAnticipationSound();
                // This removes the handlers of any reels that have not yet reported.
                UnsubcribeFromReelsEvents();
            }
        }

        private bool IsLastReel(int reelIndex)
            => reelIndex + 1 >= _reelsCount;

        private void PlayAnticipationSound()
            => _audioSource.Play();

        private void StopAnticipationSound()
            => _audioSource.Stop();
    }
}
