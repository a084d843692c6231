/*
 * Runs the win count-up for a spin. ExecuteWinCountUp builds a LongTween from 0 to the total win
 * and subscribes Tick to the ticker. Every tick advances the tween, whose values are written to
 * the win model. A natural completion and an Abort both end in Finish, which sets the exact total,
 * completes the model and releases the caller. StopTween is the only teardown, and a non-null
 * countUpTween means a count-up is running. The free-spins or base-game choice of sounds is made
 * each time a sound is played, from the game state.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Utils.BetweenExtensions;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    /// <summary>
    /// Counts the win model up from 0 to the spin's total win over the configured time, playing the
    /// count-up sound of the win's range. The caller is released offset seconds before the count
    /// ends; Abort jumps to the total at once.
    /// </summary>
    public class WinCountUpController : IDisposable
    {
        private readonly List<WinCountUpRangeSoundVO> winCountUpRangeSounds;
        private readonly List<WinCountUpRangeSoundVO> freeSpinsWinCountUpRangeSounds;
        private readonly float winCountUpTimeInSeconds;
        private readonly float winCountUpTimeOffset;
        private readonly bool baseGameAutomaticAbortSound;
        private readonly bool freeSpinsAutomaticAbortSound;

        private readonly IWinCountUpModel winCountUpModel;
        private readonly IWinDataProvider winDataProvider;
        private readonly ISpinDataProvider spinDataProvider;
        private readonly IAudioSources audioSources;
        private readonly IAudioClipModel audioClipModel;
        private readonly ITicker ticker;

        /// <summary>
        /// Null whenever no count-up is running; Abort, Tick and StopTween depend on this.
        /// </summary>
        private LongTween countUpTween;
        /// <summary>
        /// A one-shot callback. Either the release before the end or Finish consumes it, whichever
        /// comes first.
        /// </summary>
        private Action completed;
        private float elapsed;

        public WinCountUpController(
            List<WinCountUpRangeSoundVO> winCountUpRangeSounds,
            List<WinCountUpRangeSoundVO> freeSpinsWinCountUpRangeSounds,
            float winCountUpTimeInSeconds,
            float winCountUpTimeOffset,
            bool baseGameAutomaticAbortSound,
            bool freeSpinsAutomaticAbortSound,
            IWinCountUpModel winCountUpModel,
            IWinDataProvider winDataProvider,
            ISpinDataProvider spinDataProvider,
            IAudioSources audioSources,
            IAudioClipModel audioClipModel,
            ITicker ticker)
        {
            this.winCountUpRangeSounds = winCountUpRangeSounds;
            this.freeSpinsWinCountUpRangeSounds = freeSpinsWinCountUpRangeSounds;
            this.winCountUpTimeInSeconds = winCountUpTimeInSeconds;
            this.winCountUpTimeOffset = winCountUpTimeOffset;
            this.baseGameAutomaticAbortSound = baseGameAutomaticAbortSound;
            this.freeSpinsAutomaticAbortSound = freeSpinsAutomaticAbortSound;
            this.winCountUpModel = winCountUpModel;
            this.winDataProvider = winDataProvider;
            this.spinDataProvider = spinDataProvider;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        public void ExecuteWinCountUp(Action Completed)
        {
            // The previous run is torn down first so its handlers never stay subscribed twice. A
            // caller still waiting on that run is dropped without being invoked.
            StopTween();
            completed = Completed;
            elapsed = 0f;
            // The model is reset so the display starts from zero before the first tick arrives.
            winCountUpModel.CurrentCountUpWinAmount = 0;

            countUpTween = new LongTween(0, winDataProvider.TotalWin, winCountUpTimeInSeconds);
            countUpTween.ValueUpdated += OnValueUpdated;
            countUpTween.Completed += OnCountUpCompleted;

            PlayCountUpSound();
            // The ticker is subscribed last, once the tween and the sound are in place.
            ticker.SecondsTicked += Tick;
        }

        public void Abort()
        {
            // Nothing happens when no count-up is running, whether it was never started or has
            // already finished.
            if (countUpTween == null)
            {
                return;
            }

            StopTween();
            // The looping count-up sound is stopped, then the abort sound is played. On an abort
            // this always happens, while a natural end plays it only when configured.
            audioSources.SoundEffects.Stop();
            PlayAbortSound();
            Finish();
        }

        public void Dispose()
        {
            StopTween();
        }

        private void Tick(float seconds)
        {
            elapsed += seconds;
            // If Update raises Completed, StopTween clears countUpTween, which the null check on
            // the next line accounts for.
            countUpTween.Update(seconds);

            // For example, with 3 seconds and an offset of 0.5, the caller is released at 2.5
            // seconds while the numbers keep counting. ReleaseCaller clears the callback, so later
            // ticks do nothing more.
            if (countUpTween != null && elapsed >= winCountUpTimeInSeconds - winCountUpTimeOffset)
            {
                ReleaseCaller();
            }
        }

        private void OnValueUpdated(long value)
        {
            winCountUpModel.CurrentCountUpWinAmount = value;
        }

        private void OnCountUpCompleted(float remainingTime)
        {
            StopTween();
            audioSources.SoundEffects.Stop();
            // The mode decides whether the abort sound also plays at the natural end of the
            // count-up.
            if (IsFreeSpins() ? freeSpinsAutomaticAbortSound : baseGameAutomaticAbortSound)
            {
                PlayAbortSound();
            }

            Finish();
        }

        private void Finish()
        {
            // The exact total is written here, whatever value the tween last produced.
            winCountUpModel.CurrentCountUpWinAmount = winDataProvider.TotalWin;
            winCountUpModel.Complete();
            ReleaseCaller();
        }

        private void ReleaseCaller()
        {
            // The callback is copied and cleared before it is invoked, so it runs once even if it
            // starts a new count-up.
            Action onCompleted = completed;
            completed = null;
            onCompleted?.Invoke();
        }

        private void StopTween()
        {
            if (countUpTween == null)
            {
                return;
            }

            // Every subscription is removed, then the reference is nulled. This marks the
            // controller as idle for Abort and Tick.
            ticker.SecondsTicked -= Tick;
            countUpTween.ValueUpdated -= OnValueUpdated;
            countUpTween.Completed -= OnCountUpCompleted;
            countUpTween = null;
        }

        /// <summary>
        /// Ranges are sorted by WinRangeStart ascending; the last one whose start is at or below the
        /// win is played, and none means silence.
        /// </summary>
        private void PlayCountUpSound()
        {
            List<WinCountUpRangeSoundVO> ranges = IsFreeSpins() ? freeSpinsWinCountUpRangeSounds : winCountUpRangeSounds;
            WinCountUpRangeSoundVO range = null;
            // For example, with ranges starting at 0, 1000 and 5000, a win of 3000 picks the 1000
            // range. A win of exactly 5000 picks the 5000 range, because the test is a strict
            // greater-than.
            foreach (WinCountUpRangeSoundVO candidate in ranges)
            {
                if (candidate.WinRangeStart > winDataProvider.TotalWin)
                {
                    break;
                }

                range = candidate;
            }

            if (range == null || range.AudioClip == null)
            {
                return;
            }

            IAudioSource source = audioSources.SoundEffects;
            // This replaces whatever clip the shared sound-effects source had and makes it loop if
            // the range says so.
            source.clip = range.AudioClip;
            source.loop = range.IsLoop;
            source.Play();
        }

        private void PlayAbortSound()
        {
            AudioClip clip = IsFreeSpins()
                ? audioClipModel.GetAudioClip(FreeSpinsWinCountUpAbortAudio.FreeSpinsWinCountUpAbort)
                : audioClipModel.GetAudioClip(WinCountUpAbortAudio.WinCountUpAbort);
            if (clip != null)
            {
                // PlayOneShot plays on top of the source's current clip, and a missing clip plays
                // nothing.
                audioSources.SoundEffects.PlayOneShot(clip);
            }
        }

        private bool IsFreeSpins()
        {
            // The free-spins state is recognised by comparing the GameState string with the enum
            // member's name.
            return spinDataProvider.GameState == GameModeEnum.FREESPINS.ToString();
        }
    }
}
