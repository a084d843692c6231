/*
 * Sequence task that arms a one-shot sound on a range of reels and completes immediately, without
 * waiting for any reel. For each reel from the start index up to the end index, it subscribes to
 * the chosen reel event. The indices are one-based, so the dispatcher is asked for the index minus
 * one. When the event fires, the sound plays and the handler detaches itself, so each subscription
 * plays the sound once.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Anticipation.Tasks;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Diamond.Tasks
{
    [SPKTask("DiamondRoyale.SchedulePlayAnticipationSound")]
    [SPKParameter("Start reel index", typeof(int), Index = 0)]
    [SPKParameter("End reel index", typeof(int), Index = 1)]
    [SPKParameter("TriggerMode", typeof(ReelEvent), Index = 2)]
    [SPKParameter("Sound", typeof(string), Index = 3)]
    public class SchedulePlayAnticipationSoundTask : AbstractTask
    {
        private int startReelIndex = 1;
        private int endReelIndex = 1;
        private ReelEvent triggerMode = ReelEvent.STOP;
        private string sound;

        private IReelsGridStateModel reelsGridStateModel;
        private IReelsModel reelsModel;
        private IAnimationDrivenAudioPlayerController audioPlayerController;

        public SchedulePlayAnticipationSoundTask(int startReelIndex, int endReelIndex, ReelEvent triggerMode, string sound, IReelsGridStateModel reelsGridStateModel, IReelsModel reelsModel, IAnimationDrivenAudioPlayerController audioPlayerController)
        {
            this.startReelIndex = startReelIndex;
            this.endReelIndex = endReelIndex;
            this.triggerMode = triggerMode;
            this.sound = sound;
            this.reelsGridStateModel = reelsGridStateModel;
            this.reelsModel = reelsModel;
            this.audioPlayerController = audioPlayerController;
        }

        public override void Execute()
        {
            // The end index is clamped to the reel count. With 5 reels and an end of 9,
            // reel indices 1..5 are used, so every reel up to the last gets a callback.
            int lastIndex = Mathf.Min(endReelIndex, reelsModel.GetNumberOfReels());

            // A start index of 1 maps to reel 0, and a start above lastIndex subscribes nothing.
            for (int i = startReelIndex; i <= lastIndex; i++)
            {
                AddReelEventCallback(i - 1, triggerMode, ReelEventCallback);
            }

            // Completing here lets the sequence move on while the subscriptions wait for the reels
            // to reach the chosen event.
            Complete();
        }

        /// <summary>
        /// Looks up the zero-based reel's dispatcher and attaches the action to the event matching
        /// the mode: SLOW_DOWN, BOUNCE_BACK or STOP. Any other mode throws
        /// ArgumentOutOfRangeException before anything is subscribed.
        /// </summary>
        private void AddReelEventCallback(int reel, ReelEvent mode, Action<int> action, bool add = true)
        {
            IReelSpinEventDispatcher eventDispatcher = reelsGridStateModel.GetReelSpinEvents(reel);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    eventDispatcher.SlowDownStarted += action;
                    break;
                case ReelEvent.BOUNCE_BACK:
                    eventDispatcher.BounceBackStarted += action;
                    break;
                case ReelEvent.STOP:
                    eventDispatcher.SpinCompleted += action;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, "Unknown value of trigger mode");
            }
        }

        /// <summary>
        /// Detaches the action from the same event that AddReelEventCallback chose for the mode. It
        /// must be given the same mode as the subscription, otherwise the handler stays attached.
        /// </summary>
        private void RemoveReelEventCallback(int reelIndex, ReelEvent mode, Action<int> action)
        {
            IReelSpinEventDispatcher eventDispatcher = reelsGridStateModel.GetReelSpinEvents(reelIndex);

            switch (mode)
            {
                case ReelEvent.SLOW_DOWN:
                    eventDispatcher.SlowDownStarted -= action;
                    break;
                case ReelEvent.BOUNCE_BACK:
                    eventDispatcher.BounceBackStarted -= action;
                    break;
                case ReelEvent.STOP:
                    eventDispatcher.SpinCompleted -= action;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode", mode, "Unknown value of trigger mode");
            }
        }

        private void ReelEventCallback(int reelIndex)
        {
            // Plays the sound and then detaches from the reel whose index the event passed, using
            // the task's trigger mode, so later spins of that reel do not replay it.
            audioPlayerController.PlayOneShotClip(sound);
            RemoveReelEventCallback(reelIndex, triggerMode, ReelEventCallback);
        }
    }
}
