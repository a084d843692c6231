/*
 * Tracks the remaining and total free spins counts and animates their increase on a retrigger.
 * Each model update stores the values to display now and the values to count up to. The two
 * count-up methods, called by sequence tasks, start an integer tween that Tick advances each
 * frame, and each changed value is raised through ShowRemainingFS or ShowTotalFS for the keypad
 * views. Count-up audio is played either directly on an independent audio source or, when
 * configured for animation-driven audio, by raising PlayAudio and StopAudio. When the tween
 * completes, the final value is shown and the task's callback is run.
 */
using System;
using Between.Unity;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.RalteroTime;
using Raltero.Slots.Keypad.Freespins.Remaining;
using Scripts.Raltero.Slots.Animation;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Parsers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.FreeSpins.Remaining
{
    public class RemainingFreeSpinsRetriggerPM : IRemainingFreeSpinsExecutor, IRemainingFreeSpinsPM, Zenject.ITickable, IDisposable
    {
        private IFreeSpinsModel _provider;
        private ITime _time;

        private IAudioSources _audioSources;
        /// <summary>
        /// The current pair holds the values shown before a count-up starts. The next pair holds
        /// the targets taken from the latest model update.
        /// </summary>
        private int _currentTotalFreeSpins;
        private int _nextTotalFreeSpins;
        private int _currentRemainingFreeSpins;
        private int _nextRemainingFreeSpins;
        private bool _audioOnlyFromAnimation;

        private Action _onCountupCompleted;
        private IntTween _countupTween;
        private IAudioSource _audioSource;
        /// <summary>
        /// True while the tween drives the total count, false while it drives the remaining count.
        /// Tick and OnCountupCompleted branch on it.
        /// </summary>
        private bool _updateTotalFSMode;
        private ITumblingOnSessionChecker _tumblingOnSessionChecker;


        public event Action<int, int> ShowRemainingFS;
        public event Action<int> ShowTotalFS;
        public event Action PlayAudio;
        public event Action StopAudio;

        [Inject]
        public void Init(IFreeSpinsModel provider, ITime time, IAudioSources audioSources, [Inject(Id = "AudioOnlyFromAnimation")] bool audioOnlyFromAnimation, [InjectOptional] ITumblingOnSessionChecker tumblingOnSessionChecker = null)
        {
            _provider = provider;
            _time = time;
            _audioSources = audioSources;

            _provider.Updated += OnUpdated;
            
            _audioOnlyFromAnimation = audioOnlyFromAnimation;
            _tumblingOnSessionChecker = tumblingOnSessionChecker;
            if (!_audioOnlyFromAnimation)
            {
                if(_provider.PlaySoundEachTick)
                {
                    _audioSource = _audioSources.GetIndependentAudioSource();
                    _audioSource.loop = false;
                }
                else
                {
                    _audioSource = _audioSources.GetIndependentAudioSource();
                    _audioSource.loop = true;
                }
            }
        }

        public void OnUpdated()
        {
            // Updates that lack either the remaining or the total free spins value are ignored,
            // and the stored counts stay as they were.
            if(!_provider.GameSpecificValues.ContainsKey(FreespinsValues.freespinsRemaining.ToString()))
            {
                return;
            }
            else if(!_provider.GameSpecificValues.ContainsKey(FreespinsValues.freespins.ToString()))
            {
                return;
            }

            // On a retrigger outside a tumbling session, the display keeps the targets stored by
            // the previous update. For example, next values of 10 total and 7 remaining become the
            // current values while the model already reports 15 and 12, so a count-up can run from
            // 10 to 15.
            if (_provider.IsRetriggeringFreespins
                && (_tumblingOnSessionChecker == null || !_tumblingOnSessionChecker.HasTumblingOnSession()))
            {
                _currentTotalFreeSpins = _nextTotalFreeSpins;
                _currentRemainingFreeSpins = _nextRemainingFreeSpins;
            }
            else
            {
                _currentTotalFreeSpins = _provider.TotalFreeSpins;
                _currentRemainingFreeSpins = _provider.RemainingFreeSpins;
            }

            _nextTotalFreeSpins = _provider.TotalFreeSpins;
            // The remaining target is stored one lower than the model value. Both the remaining
            // count-up and its final display add the one back.
            _nextRemainingFreeSpins = _provider.RemainingFreeSpins - 1;
            // On the first entry with an initial roll-up, both counts are shown as 0, matching the
            // 0 start value used by the count-up methods.
            var isInitialEnter = _provider.IsEnteringFreespins && _provider.ShouldDoInitialRollUp;
            ShowRemainingFS?.Invoke(isInitialEnter ? 0 : _currentRemainingFreeSpins, isInitialEnter ? 0 : _currentTotalFreeSpins);
        }

        public void UpdateRemaingFreeSpinsWithCountup(float timeInterval, AudioClip countupAudioClip, Action onComplete)
        {
            _updateTotalFSMode = true;
            _onCountupCompleted = onComplete;
            // Tweens the total from its current value, or from 0 on an initial roll-up, to the
            // next total. The duration scales with the distance: an interval of 0.1 from 10 to 15
            // lasts 0.5 seconds.
            var startValue = _provider.IsEnteringFreespins && _provider.ShouldDoInitialRollUp ? 0 : _currentTotalFreeSpins;
            _countupTween = new IntTween(startValue, _nextTotalFreeSpins,
                timeInterval * (_nextTotalFreeSpins - startValue), EaseMap.EaseFunc(_provider.EaseType));

            _countupTween.Completed += OnCountupCompleted;
            _countupTween.Start();
            PlayAudioSFX(countupAudioClip);
        }

        public void UpdateRemaingAndTotalFSWithCountup(float timeInterval, AudioClip countupAudioClip, Action onComplete)
        {
            _updateTotalFSMode = false;
            _onCountupCompleted = onComplete;
            // Tweens the remaining count to the model's remaining value, which is the stored
            // target plus one. Example: from 7 to 12 with an interval of 0.1 takes 0.5 seconds.
            var startValue = _provider.IsEnteringFreespins && _provider.ShouldDoInitialRollUp ? 0 : _currentRemainingFreeSpins;
            _countupTween = new IntTween(startValue, _nextRemainingFreeSpins + 1,
                timeInterval * (_nextRemainingFreeSpins + 1 - startValue), EaseMap.EaseFunc(_provider.EaseType));

            _countupTween.Completed += OnCountupCompleted;
            _countupTween.Start();
            PlayAudioSFX(countupAudioClip);
        }

        public void Tick()
        {
            // Tick is called every frame by Zenject, but it only does work while a count-up tween
            // is running.
            if (_countupTween != null && _countupTween.Running)
            {
                // The value before the update is kept so the per-tick sound plays only when the
                // integer actually changes in this frame.
                var countupTweenPreviousValue = _countupTween.Value;
                _countupTween.Update(_time.GetTimeDeltaInSeconds());
                // Values equal to the next total are not raised here; the final value is pushed by
                // OnCountupCompleted.
                if (_nextTotalFreeSpins != _countupTween.Value)
                {
                    if(_updateTotalFSMode)
                    {
                        ShowTotalFS.Invoke(_countupTween.Value);
                    }
                    else
                    {
                        // During a remaining count-up, the tween value is passed as both the
                        // remaining and the total argument.
                        ShowRemainingFS.Invoke(_countupTween.Value, _countupTween.Value);
                    }
                    if (_provider.PlaySoundEachTick && countupTweenPreviousValue != _countupTween.Value)
                    {
                        _audioSource.PlayOneShot(_audioSource.clip);
                    }
                }
            }
        }

        private void PlayAudioSFX(AudioClip countupAudioClip)
        {
            if (!_audioOnlyFromAnimation)
            {
                if(_provider.PlaySoundEachTick)
                {
                    // In per-tick mode, the clip is assigned to the source so Tick and completion
                    // can replay it as a one-shot. Otherwise it plays once as a loop until
                    // completion stops it.
                    _audioSource.clip = countupAudioClip;
                    _audioSource.PlayOneShot(_audioSource.clip);
                }
                else
                {
                    _audioSource.clip = countupAudioClip;
                    _audioSource.Play();
                }
            }
            else
            {
                // With animation-driven audio, playback is left to the view subscribed to
                // PlayAudio.
                PlayAudio?.Invoke();
            }
        }

        private void OnCountupCompleted(float value)
        {
            // The tween is stopped only if it is still running when the completion arrives.
            if (_countupTween != null && _countupTween.Running)
            {
                _countupTween.Stop();
            }
            if (!_audioOnlyFromAnimation)
            {
                if(_provider.PlaySoundEachTick)
                {
                    _audioSource.PlayOneShot(_audioSource.clip);
                }
                else
                {
                    _audioSource.Stop();
                }
            }
            else
            {
                StopAudio?.Invoke();
            }
            // The final target is shown explicitly, because Tick skips any value equal to the next
            // total.
            if(_updateTotalFSMode)
            {
                ShowTotalFS?.Invoke(_nextTotalFreeSpins);
            }
            else
            {
                ShowRemainingFS?.Invoke(_nextRemainingFreeSpins + 1, _nextTotalFreeSpins);
            }
            // The handler is detached before the callback runs. The callback comes last, so the
            // sequence continues only after the final value is on screen.
            _countupTween.Completed -= OnCountupCompleted;
            _onCountupCompleted();
        }

        public void Dispose()
        {
           // Clearing the events on disposal drops every view subscription at once.
           ShowRemainingFS = null;
           ShowTotalFS = null;
           PlayAudio = null;
           StopAudio = null;
        }
    }
}
