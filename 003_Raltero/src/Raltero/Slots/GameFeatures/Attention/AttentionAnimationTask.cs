/*
 * Sequence task that plays the attention animation on free-game symbols as the reels stop. Execute
 * completes at once when the model says no attention is needed. Otherwise it subscribes to
 * BounceBackStarted on each configured reel whose symbol run is unbroken from the first configured
 * reel, and counts those reels. Each bounce-back animates that reel's symbol tile and plays that
 * reel's sound. The task fires Completed when the last counted tile finishes its ATTENTION
 * animation.
 */
using System;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.GameStates.SerializableConfig;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Attention
{
    [SPKTask("AttentionAnimation")]
    public class AttentionAnimationTask : ITask
    {
        private IReelsGridStateModel reelsGridStateModel;
        private IAttentionAnimationModel attentionAnimationModel;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        
        /// <summary>
        /// Number of ATTENTION animations still expected; reaching zero fires Completed.
        /// </summary>
        private int animatedTilesLeft;

        public event Action<ITask> Completed;
        private IAudioSource[] audioSourcesList;

        [Inject]
        public void Init(IReelsGridStateModel reelsGridStateModel, IAttentionAnimationModel attentionAnimationModel, 
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IAudioSources audioSources, IAudioClipModel audioClipModel)
        {
            this.reelsGridStateModel = reelsGridStateModel;
            this.attentionAnimationModel = attentionAnimationModel;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.audioClipModel = audioClipModel;
            this.audioSources = audioSources;
            InitializeAudioSourcesList();
        }

        private void InitializeAudioSourcesList()
        {
            // There is one independent source per reel index from 0 to 4, picked by reelIndex in
            // AnimateFreeGameSymbol, so configured reels must stay within that range.
            audioSourcesList = new IAudioSource[5];
            for (int i = 0; i < 5; i++)
            {
                audioSourcesList[i] = audioSources.GetIndependentAudioSource();
            }
        }

        public void Execute()
        {
            if (!attentionAnimationModel.IsAttentionAnimationNeeded())
            {
                FireCompleted();
                return;
            }
            // At least the lowest reel is counted here, because IsAttentionAnimationNeeded has
            // just confirmed that it shows the symbol.
            AddBounceBackHandlersToReels();
        }
        
        private void AddBounceBackHandlersToReels()
        {
            // Reset so that a reused task instance starts counting from zero.
            animatedTilesLeft = 0;
            foreach (var reelIndex in attentionAnimationModel.Reels)
            {
                // Only reels preceded by an unbroken run of symbols are counted, so a gap on an
                // earlier reel stops attention for every later reel.
                if (HasFreeGameSymbolsUntilThisReel(reelIndex))
                {
                    animatedTilesLeft++;
                    reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted += OnBounceBackStarted;
                }
            }
        }

        private void FireCompleted()
        {
            if (Completed != null)
                Completed(this);
        }

        private bool HasFreeGameSymbolsUntilThisReel(int reelIndex)
        {
            // Walks from this reel's position in the sorted list back to index 0. For example,
            // with Reels [0,1,2] and symbols only on reels 0 and 2, checking reel 2 tests reel 2
            // and then reel 1, finds -1 there and returns false.
            for (var reelIndexIterator = attentionAnimationModel.Reels.IndexOf(reelIndex);
                reelIndexIterator >= 0 && attentionAnimationModel.Reels[reelIndexIterator] >= attentionAnimationModel.Reels.Min();
                reelIndexIterator--)
            {
                if (attentionAnimationModel.GetRowFreeGameSymbol(attentionAnimationModel.Reels[reelIndexIterator]) < 0) return false;
            }
            
            return true;
        }

        private void OnBounceBackStarted(int reelIndex)
        {
            // Unsubscribes first, so each reel animates at most once per Execute.
            reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted -= OnBounceBackStarted;

            AnimateFreeGameSymbol(reelIndex);
        }

        private void AnimateFreeGameSymbol(int reelIndex)
        {
            int row = attentionAnimationModel.GetRowFreeGameSymbol(reelIndex);
            // The row is read again from the grid when the bounce-back happens, and only the first
            // returned tile view is animated.
            var tilesViewsList = visibleStoppedTilesModel.GetTilesForCoords(new[] { new Vector2(reelIndex, row) });
            
            tilesViewsList[0].TileAnimator.Completed += OnAnimationCompleted;
            tilesViewsList[0].TileAnimator.Animate(TileAnimationId.ATTENTION);
            // The reel index serves both as the AttentionAudio enum value and as the audio source
            // slot.
            audioSourcesList[reelIndex].PlayOneShot(audioClipModel.GetAudioClip((AttentionAudio) reelIndex));
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Completions of other animations are ignored and leave the handler attached to the
            // tile.
            if(animation != TileAnimationId.ATTENTION) return;
            
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            animatedTilesLeft--;
            
            if (animatedTilesLeft == 0)
            {
                FireCompleted();
            }
        }
    }
}
