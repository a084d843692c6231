/*
 * Sequence task that plays an attention animation and sound on scatter symbols as the reels land.
 * When Reel2 shows a scatter, the task subscribes to BounceBackStarted on each reel from Reel2 to
 * Reel4 that continues an unbroken run of scatter reels starting at Reel2, and counts those
 * subscriptions. Each bounce-back animates that reel's scatter tile once and unsubscribes, and the
 * last one raises Completed. With no scatter on Reel2 the task completes immediately.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.Logging;
using Raltero.Slots.Audio;
using Raltero.Slots.ProbabilityHit.Model;

namespace Raltero.Slots.GameFeatures.ScatterAttention
{
    [SPKTask("AnimateScatters")]
    public class AnimateScattersTask : ITask
    {
        private IReelsGridStateModel reelsGridStateModel;
        private IAnimateScattersModel animateScattersModel;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        /// <summary>
        /// Number of subscriptions still waiting for a bounce-back; Completed fires when it returns
        /// to 0.
        /// </summary>
        private int animatedTilesLeft;

        public event Action<ITask> Completed;

        [Inject]
        public void Init(
            IReelsGridStateModel reelsGridStateModel,
            IAnimateScattersModel animateScattersModel,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources,
            IAudioClipModel audioClipModel)
        {
            this.reelsGridStateModel = reelsGridStateModel;
            this.animateScattersModel = animateScattersModel;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
        }

        public void Execute()
        {
            if (!animateScattersModel.IsScattersAnimationNeeded())
            {
                FireCompleted();
                return;
            }
            AddBounceBackHandlersToReels();
        }

        private void AddBounceBackHandlersToReels()
        {
            animatedTilesLeft = 0;
            // For example, scatters on Reel2 and Reel3 only give 2 subscriptions. Scatters on
            // Reel2 and Reel4 but not Reel3 give 1, because the run is broken before Reel4. Reel2
            // always qualifies here, since Execute already checked it.
            for (int reelIndex = (int)Reel.Reel2; reelIndex <= (int)Reel.Reel4; reelIndex++)
            {
                if (hasScattersUntilThisReel(reelIndex))
                {
                    animatedTilesLeft++;
                    reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted += OnBounceBackStarted;
                }
            }
        }

        private void FireCompleted()
        {
            // The log line and the Completed call happen only when something is subscribed.
            if (Completed != null)
            {
                Log.INFO("AnimateScattersTask.Complete");
                Completed(this);
            }
        }

        public void OnBounceBackStarted(int reelIndex)
        {
            // Unsubscribing first makes each reel animate once, even if it bounces again.
            reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted -= OnBounceBackStarted;

            AnimateScatterSymbol(reelIndex);

            animatedTilesLeft--;
            if (animatedTilesLeft == 0)
            {
                FireCompleted();
            }
        }

        private void AnimateScatterSymbol(int reelIndex)
        {
            // The row is looked up again at bounce-back time; scatterReelIndex holds that row and
            // becomes the y of the tile coordinate.
            var scatterReelIndex = animateScattersModel.GetRowScatterSymbol(reelIndex);
            var scatterSymbol = visibleStoppedTilesModel.GetTilesForCoords(
                new UnityEngine.Vector2[]
                {
                    new UnityEngine.Vector2(reelIndex, scatterReelIndex)
                })[0];

            scatterSymbol.TileAnimator.Animate(Raltero.Slots.Tiles.Factories.TileAnimation.ATTENTION);
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(ScatterAttentionAudio.ScatterAttention));
        }

        // Checks if there are scatters on the previous reels.
        public bool hasScattersUntilThisReel(int reelIndex)
        {
            // Walks down from reelIndex to Reel2 and fails at the first reel without a scatter.
            for (int prevReel = reelIndex; prevReel >= (int)Reel.Reel2; prevReel--)
            {
                if (animateScattersModel.GetRowScatterSymbol(prevReel) < 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
