/*
 * Drives the animation of one big mirror: a mystery that can cover a block of reels anchored on
 * one tile. Reveal and ShowWin each either start an Animator state and report back through an
 * event when a state-machine behaviour exits, or report back at once when the setup is incomplete.
 * Both read the stopped tiles through the injected model, so Init must run before either.
 * AnchorTileView is shared state that callers assign before Reveal or ShowWin. SymbolIdToInt turns
 * the anchor's symbol id into the integer the Animator uses to pick which big symbol to show.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Mystery.Animation;
using Raltero.Slots.GameFeatures.Mystery.Model;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;
using ITileView = Raltero.Slots.Tiles.ITileView;

namespace Raltero.Slots.GameFeatures.Mystery.View
{
    [RequireComponent(typeof(Animator))]
    public class BigMirrorView : MonoBehaviour
    {
        /// <summary>
        /// Inspector pairing of a symbol id with the BigMysteryState value that shows it, limited
        /// to 1 to 10 so it cannot collide with 0 (idle) or -1 (no match).
        /// </summary>
        [Serializable]
        public struct SymbolMapping
        {
            public string symbol;
            [Range(1, 10)]
            public int mapping;
        }

        /// <summary>
        /// Raised once per Reveal call, either right away or when a reveal-complete behaviour's
        /// state exits.
        /// </summary>
        public event Action<BigMirrorView> OnRevealCompleted;
        public event Action<BigMirrorView> OnWinCompleted;
        
        /// <summary>
        /// Injected by Zenject; Reveal and ShowWin need this model.
        /// </summary>
        [Inject]
        public void Init(IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        /// <summary>
        /// Dropping all subscribers keeps listeners from being held after the object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            OnRevealCompleted = null;
            OnWinCompleted = null;
        }

        /// <summary>
        /// Subscribes to every reveal-complete behaviour, hides the covered tiles when the mirror
        /// is a full match, and sets the Animator state. When a behaviour's state exits,
        /// OnMysteryRevealAnimationCompleted unsubscribes and raises OnRevealCompleted.
        /// </summary>
        public void Reveal(BigSymbolBounds? bounds)
        {
            var bigMysteryRevealMechanimEvents = _animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>();

            // Without reveal behaviours, bounds or an anchor there is nothing to wait on, so the
            // method falls through and completes at once.
            if (bigMysteryRevealMechanimEvents != null
                && bigMysteryRevealMechanimEvents.Length > 0
                && bounds.HasValue
                && AnchorTileView != null)
            {
                foreach (var mechanimEvent in bigMysteryRevealMechanimEvents)
                {
                    mechanimEvent.OnStateExited += OnMysteryRevealAnimationCompleted;
                }

                // The middle reel of the bounds decides whether the big symbol covers the whole
                // reel.
                var mirrorReelTiles = _visibleStoppedTilesModel.GetTilesOnReel(bounds.Value.ReelMid);
                // -1 is the "no big symbol" state: it is kept when the anchor is missing from the
                // middle reel, fills only part of it, or has an unmapped symbol.
                var mysteryId = -1;
                
                if (mirrorReelTiles.Contains(AnchorTileView))
                {
                    // A full match needs exactly three tiles with the anchor at both the top and
                    // the bottom. Example: tiles [anchor, anchor, anchor] with anchor symbol
                    // mapped to 4 gives mysteryId 4.
                    if (mirrorReelTiles.Count == 3 
                        && mirrorReelTiles[0] == AnchorTileView
                        && mirrorReelTiles[2] == AnchorTileView)
                    {
                        mysteryId = SymbolIdToInt(AnchorTileView.SymbolId);
                    }

                    // Runs only when the anchor sits on the middle reel. It walks every reel in
                    // ReelMin..ReelMax, inclusive.
                    for (var reelIndex = bounds.Value.ReelMin; reelIndex <= bounds.Value.ReelMax; reelIndex++)
                    {
                        var reelTiles = _visibleStoppedTilesModel.GetTilesOnReel(reelIndex);
                        foreach (var tile in reelTiles)
                        {
                            if (bounds.Value.Contains(reelIndex, tile.Index))
                            {
                                // Hides the normal tiles under the big symbol when a mapping was
                                // found, and clears the flag otherwise, so tiles hidden by an
                                // earlier reveal are shown again.
                                tile.TileAnimator.Animator.SetBool("HideBool", mysteryId != -1);
                            }
                        }
                    }

                }

                // The mapped id or -1 goes to the Animator before the inner tile view starts its
                // own reveal.
                _animator.SetInteger("BigMysteryState", mysteryId);
                _mysteryTileView.Reveal();
                return;
            }
            // This path completes synchronously, so a caller waiting on the event is never left
            // waiting.
            OnRevealCompleted?.Invoke(this);
        }

        /// <summary>
        /// Plays the win only for a full-reel big symbol with a known mapping; in every other case
        /// it raises OnWinCompleted at once.
        /// </summary>
        public void ShowWin(BigSymbolBounds? bounds)
        {
            var winAnimations = _animator.GetBehaviours<WinCompletedMechanimEvent>();
                
            if(winAnimations != null
                && winAnimations.Length > 0
                && bounds.HasValue
                && AnchorTileView != null)
            {
                var mirrorReelTiles = _visibleStoppedTilesModel.GetTilesOnReel(bounds.Value.ReelMid);
                // Same full-reel test as Reveal, plus the mapping check. A partial or unmapped
                // mirror has nothing to animate.
                if (mirrorReelTiles.Count == 3 
                    && mirrorReelTiles[0] == AnchorTileView
                    && mirrorReelTiles[2] == AnchorTileView
                    && SymbolIdToInt(AnchorTileView.SymbolId) != -1)
                {
                    // Subscribing before firing the trigger makes sure the exit of the win state
                    // is caught.
                    foreach (var mechanimEvent in winAnimations)
                    {
                        mechanimEvent.OnStateExited += OnWinAnimationCompleted;
                    }

                    _animator.SetTrigger("TriggerWin");
                    return;
                }
            }
            OnWinCompleted?.Invoke(this);
        }

        /// <summary>
        /// Resets the inner mystery tile to state 1 and the big mirror to state 0, ready for the
        /// next spin.
        /// </summary>
        public void Idle()
        {
            _mysteryTileView.Idle();
            _animator.SetInteger("BigMysteryState", 0);
        }
        
        /// <summary>
        /// Only logs setup errors. Nothing is disabled, so a badly set up Animator still runs and
        /// fails later.
        /// </summary>
        private void Start()
        {
            if(_animator.GetBehaviours<WinCompletedMechanimEvent>() == null)
            {
                UnityEngine.Debug.LogError(string.Format("{0} animator is missing {1}", this, typeof(WinCompletedMechanimEvent)));
            }

            if(!AnimationUtils.AnimatorHasParameter(_animator, "TriggerWin"))
            {
                UnityEngine.Debug.LogError(string.Format("{0} animator is missing the \"TriggerWin\" trigger parameter", this));
            }
            
            if(_animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>() == null)
            {
                UnityEngine.Debug.LogError(string.Format("{0} animator is missing {1}", this, typeof(MysteryRevealCompleteMechanimEvent)));
            }

            if(!AnimationUtils.AnimatorHasParameter(_animator, "BigMysteryState"))
            {
                UnityEngine.Debug.LogError(string.Format("{0} animator is missing the \"BigMysteryState\" int parameter", this));
            }
        }
        
        /// <summary>
        /// Unsubscribes from every reveal behaviour before raising the event, so the next Reveal
        /// starts with exactly one subscription and the event does not fire twice.
        /// </summary>
        private void OnMysteryRevealAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var bigMysteryRevealMechanimEvents = _animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>();
            foreach (var mechanimEvent in bigMysteryRevealMechanimEvents)
            {
                mechanimEvent.OnStateExited -= OnMysteryRevealAnimationCompleted;
            }

            OnRevealCompleted?.Invoke(this);
        }
        
        /// <summary>
        /// Same one-shot pattern as the reveal handler, for the win behaviours.
        /// </summary>
        private void OnWinAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var winAnimations = _animator.GetBehaviours<WinCompletedMechanimEvent>();
            foreach (var mechanimEvent in winAnimations)
            {
                mechanimEvent.OnStateExited -= OnWinAnimationCompleted;
            }

            OnWinCompleted?.Invoke(this);
        }
        
        [SerializeField]
        private Animator _animator;
        
        [SerializeField]
        private MysteryTileView _mysteryTileView;

        /// <summary>
        /// Looked up linearly by SymbolIdToInt; for a duplicated symbol the first entry wins.
        /// </summary>
        [SerializeField] 
        private List<SymbolMapping> _symbolMapping = new List<SymbolMapping>();
        
        /// <summary>
        /// The tile the mirror sits on. It is compared by reference against the model's tiles, so
        /// it must be the same instance the model returns.
        /// </summary>
        public ITileView AnchorTileView;

        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        /// <summary>
        /// List.Find returns a default struct with a null symbol when nothing matches, which maps
        /// to -1. Example: entries [("A",3)] give 3 for "A" and -1 for "B".
        /// </summary>
        private int SymbolIdToInt(string symbolId)
        {
            var mapping = _symbolMapping.Find(x => x.symbol == symbolId);
            return string.IsNullOrEmpty(mapping.symbol) 
                ? -1 
                : mapping.mapping;
        }
    }
}
