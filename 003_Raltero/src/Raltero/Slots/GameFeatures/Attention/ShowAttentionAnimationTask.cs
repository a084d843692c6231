/*
 * Sequence task that plays attention animations on free-game symbols as the reels stop, and can
 * leave a potential-win animation on them. Execute switches the reel animation config to
 * ANTICIPATION when the freespins condition holds. If a quick stop is already requested it
 * completes at once. Otherwise it subscribes to quick-stop, to SpinCompleted on every configured
 * reel and to BounceBackStarted on reels whose symbol run is unbroken. SpinCompleted tracks
 * potential tiles, each bounce-back starts an ATTENTION animation, and the last one to finish
 * completes the task. FireCompleted then removes every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.GameStates.SerializableConfig;
using UnityEngine;
using Zenject;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameFeatures.Anticipation.Conditions;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Views;

namespace Raltero.Slots.GameFeatures.Attention
{
    [SPKTask("ShowAttentionAnimationTask")]
    [SPKParameter("ShowWinPotential", typeof(bool))]
    public class ShowAttentionAnimationTask : AbstractTask
    {
        private IReelsGridStateModel reelsGridStateModel;
        private IAttentionAnimationModel attentionAnimationModel;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private ISpinScheduler _spinScheduler;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;

        /// <summary>
        /// Tiles that landed with the symbol during this spin, used only when hasPotentialAnim is
        /// true.
        /// </summary>
        private List<ITileView> potentialTileViews = new List<ITileView>();
        private ISpinDataProvider spinData;
        private bool hasPotentialAnim;
        private IAudioSource[] audioSourcesList;
        /// <summary>
        /// Number of ATTENTION animations still running; reaching zero completes the task.
        /// </summary>
        private int animatedTilesLeft;
        private IHasFreespinsOnReelsCondition hasFreespinsOnReelsCondition;
        private IReelsAnimationChanger _reelsAnimationChanger;

        /// <summary>
        /// When true, landed symbol tiles are tracked and can receive POTENTIAL_WIN after
        /// ATTENTION, and a skip can end the task.
        /// </summary>
        public ShowAttentionAnimationTask(bool hasPotentialAnim)
        {
            this.hasPotentialAnim = hasPotentialAnim;
        }

        [Inject]
        public void Init(IReelsGridStateModel reelsGridStateModel, IAttentionAnimationModel attentionAnimationModel, 
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IAudioSources audioSources, IAudioClipModel audioClipModel, 
            ISpinDataProvider spinData, IReelsAnimationChanger reelsAnimationChanger, IHasFreespinsOnReelsCondition hasFreespinsOnReelsCondition, ISpinScheduler spinScheduler)
        {
            this.reelsGridStateModel = reelsGridStateModel;
            this.attentionAnimationModel = attentionAnimationModel;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.audioClipModel = audioClipModel;
            this.audioSources = audioSources;
            this.spinData = spinData;
            _reelsAnimationChanger = reelsAnimationChanger;
            _spinScheduler = spinScheduler;
            this.hasFreespinsOnReelsCondition = hasFreespinsOnReelsCondition;
            InitializeAudioSourcesList();
        }
        
        private void InitializeAudioSourcesList()
        {
            // There is one independent source per reel index from 0 to 4, indexed directly by
            // reelIndex, so configured reels must stay within that range.
            audioSourcesList = new IAudioSource[5];
            for (int i = 0; i < 5; i++)
            {
                audioSourcesList[i] = audioSources.GetIndependentAudioSource();
            }
        }

        public override void Execute()
        {
            if (hasFreespinsOnReelsCondition.isMet())
            {
                // Applied before the quick-stop check, so the config changes even when the task
                // completes at once.
                _reelsAnimationChanger.ChangeAnimationConfig(ReelAnimationConfig.ANTICIPATION);
            }
            
            // With a quick stop already pending, no animations are set up; FireCompleted's
            // removals find nothing subscribed and do nothing.
            if (_spinScheduler.IsQuickStopRequested())
            {
                FireCompleted();
                return;
            }
            
            // Subscribed before the reel handlers, so a skip during the spin can end the task.
            _spinScheduler.QuickStopRequested += OnSkipEvent;
            
            // Clears tiles left over from a previous run of this instance.
            if(hasPotentialAnim) potentialTileViews.Clear();
            AddBounceBackHandlersToReels();
        }
        
        private void AddBounceBackHandlersToReels()
        {
            animatedTilesLeft = 0;
            foreach (var reelIndex in attentionAnimationModel.Reels)
            {
                // Every configured reel reports SpinCompleted, with or without the symbol, so
                // tracked tiles can be reset when a reel misses.
                reelsGridStateModel.GetReelSpinEvents(reelIndex).SpinCompleted += OnSpinCompleted;
                
                if (HasFreeGameSymbolsUntilThisReel(reelIndex))
                {
                    reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted += OnBounceBackStarted;
                    animatedTilesLeft++;
                }
            }
        }

        /// <summary>
        /// Recomputes the symbol run from the current grid. Removing a handler that was never
        /// added, or was already removed, does nothing.
        /// </summary>
        private void RemoveBounceBackHandlersToReels()
        {
            animatedTilesLeft = 0;
            foreach (var reelIndex in attentionAnimationModel.Reels)
            {
                reelsGridStateModel.GetReelSpinEvents(reelIndex).SpinCompleted -= OnSpinCompleted;
                
                if (HasFreeGameSymbolsUntilThisReel(reelIndex))
                {
                    reelsGridStateModel.GetReelSpinEvents(reelIndex).BounceBackStarted -= OnBounceBackStarted;
                }
            }
        }

        private void OnSkipEvent()
        {
            // A skip ends the task only in potential mode with no tracked tiles. In every other
            // case the task keeps waiting for its ATTENTION animations.
            if(hasPotentialAnim && potentialTileViews.Count == 0) FireCompleted();
        }

        private void FireCompleted()
        {
            _spinScheduler.QuickStopRequested -= OnSkipEvent;
            // Every handler is removed before Complete, so no reel or skip callback reaches this
            // task after it finishes.
            RemoveBounceBackHandlersToReels();
            Complete();
        }

        private bool HasFreeGameSymbolsUntilThisReel(int reelIndex)
        {
            // Walks back through the sorted list from this reel's position. For example, with
            // Reels [0,1,2] and symbols on reels 0 and 2, reel 2 fails at reel 1, so only reel 0
            // is counted.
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
            var tilesViewsList = visibleStoppedTilesModel.GetTilesForCoords(new[] { new Vector2(reelIndex, row) });
            tilesViewsList[0].TileAnimator.Completed += OnAnimationCompleted;
            tilesViewsList[0].TileAnimator.Animate(TileAnimationId.ATTENTION);
            // The reel index is used both as the AttentionAudio value and as the audio source
            // slot.
            audioSourcesList[reelIndex].PlayOneShot(audioClipModel.GetAudioClip((AttentionAudio) reelIndex));
        }

        private void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Completions of other animations, such as POTENTIAL_WIN on the same tile, are ignored
            // and leave the handler attached.
            if(animation != TileAnimationId.ATTENTION) return;
            
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            animatedTilesLeft--;
            // A tracked tile gets POTENTIAL_WIN, except that the last one also needs the next game
            // state to differ from FREESPINS. For example, with two counted tiles the first to
            // finish (1 left) gets it, and the last gets it only outside a move into free spins.
            var hasPotentialAnimation = hasPotentialAnim && potentialTileViews.Contains(tile) && ((animatedTilesLeft > 0) ? true : spinData.NextGameState != GameModeEnum.FREESPINS.ToString());
            
            if (animatedTilesLeft == 0)
            {
                FireCompleted();
            }
            
            // Runs after FireCompleted, so the last tile's POTENTIAL_WIN starts after the task has
            // reported completion.
            if (hasPotentialAnimation)
            {
                tile.TileAnimator.Animate(TileAnimationId.POTENTIAL_WIN);
            }
        }

        private void OnSpinCompleted(int reelIndex)
        {
            reelsGridStateModel.GetReelSpinEvents(reelIndex).SpinCompleted -= OnSpinCompleted;
            
            if (hasPotentialAnim)
            {
                // A reel without the symbol stops and forgets every tracked tile, so only a run of
                // reels that all show the symbol keeps its tiles tracked.
                var rowWithFreeGameSymbol = attentionAnimationModel.GetRowFreeGameSymbol(reelIndex);
                if (rowWithFreeGameSymbol < 0)
                {
                    if (potentialTileViews.Count > 0)
                    {
                        for (int i = 0; i < potentialTileViews.Count; i++)
                        {
                            potentialTileViews[i].TileAnimator.Animate(TileAnimationId.STOP);
                        }

                        potentialTileViews.Clear();
                    }
                }
                else
                {
                    var visibleStoppedTile = visibleStoppedTilesModel.GetTilesForCoords(new[] { new Vector2(reelIndex, rowWithFreeGameSymbol) });
                    // The first returned tile at the symbol's row is tracked; OnAnimationCompleted
                    // later checks membership in this list.
                    potentialTileViews.Add(visibleStoppedTile[0]);
                }
            }
        }
    }
}
