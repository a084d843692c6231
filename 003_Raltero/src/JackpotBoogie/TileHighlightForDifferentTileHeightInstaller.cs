/*
 * Plays win highlights for tiles whose heights differ. The installer binds one presenter and
 * exposes it only to the listed win-presentation tasks, loopers and the view. The view hands
 * itself to the presenter during its own injection, so Start works only after the view has been
 * injected. Start either completes at once or passes the request to the view. The view animates
 * the visible tiles, spawns a highlight prefab for each tile that allows one, and calls the
 * completion callback once the tracked tile list and the highlight list are both empty. Stop tears
 * everything down early and resets all visible tiles to idle.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.Utils;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.WinPresentation.Animation;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Tasks;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using ModestTree;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    public class TileHighlightForDifferentTileHeightInstaller : MonoInstaller<TileHighlightForDifferentTileHeightInstaller>
    {
        public override void InstallBindings()
        {
            // The WhenInjectedInto condition limits this binding to the listed types, so other
            // consumers of ITileHighlightPresenter resolve whatever other binding exists.
            Container.BindInterfacesAndSelfTo<TileHighlightForDifferentTileHeightPresenter>().AsSingle()
                .WhenInjectedInto(
                    typeof(AnimateAllSymbolsTask),
                    typeof(TileHighlightForDifferentTileHeightView),
                    typeof(Raltero.Slots.InformationPhase.WinLinesAnimationLooper),
                    typeof(StepperShowAllWinHighlightsTask),
                    typeof(AnimateAllSymbolsWithScatterBucksTask),
                    typeof(AnimateSymbolsTask),
                    typeof(Raltero.Slots.WinPresentation.Features.ScatterBucks.WinLinesAnimationLooperHighlight),
                    typeof(WinHighlightStepperLooper));
        }
    }

    public class TileHighlightForDifferentTileHeightPresenter : ITileHighlightPresenter
    {
        public TileHighlightView View { private get; set; }

        public TileHighlightForDifferentTileHeightView DifferentTileHeightView { private get; set; }

        IAudioSources _audioSources;
        ILinkedTilesModel _linkedTilesModel;
        ITilesGridInfoModel _tilesGridInfoModel;
        IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        [Inject]
        public void Init(IAudioSources audioSources, ILinkedTilesModel linkedTilesModel)
        {
            _audioSources = audioSources;
            _linkedTilesModel = linkedTilesModel;
        }

        // Animations starts coming here
        public void Start(TileHighlightConfigVO config, Action onComplete)
        {
            // With no coordinates, the callback runs at once and the view is never touched.
            if (config.Coords.Length < 1)
            {
                onComplete();
                onComplete = () => { return; };
                return;
            }

            // With fireAndForget, the caller's callback runs immediately and the view receives a
            // no-op instead, so the caller is not notified a second time when the animations
            // finish.
            if (config.fireAndForget)
            {
                onComplete();
                onComplete = () => { return; };
            }

            DifferentTileHeightView.Animate(config, onComplete);

            // Linked tiles play the same animation but are not tracked for completion, so they
            // never delay onComplete.
            var linkedTiles = _linkedTilesModel.GetTilesForCoords(config.Coords);
            if (linkedTiles.Count > 0)
            {
                DifferentTileHeightView.AnimateLinkedTiles(linkedTiles, config.Animation);
            }

            if (config.HasDarkOverlay)
            {
                DifferentTileHeightView.ShowDarkOverlay(config.Coords);
            }

            // The sound plays once, no matter how many tiles are highlighted.
            if (config.Audio != null)
            {
                _audioSources.SoundEffects.PlayOneShot(config.Audio);
            }
        }

        public void Stop()
        {
            DifferentTileHeightView.Stop();
        }
    }

    public class TileHighlightForDifferentTileHeightView : MonoBehaviour
    {
        [SerializeField]
        MaskableDarkOverlayView MaskableDarkOverlayForDifferentTileHeightView;

        [SerializeField]
        private GameObject TileHighlightPrefabForDifferentTileHeight;

        IInstantiator _instantiator;
        ITilesGridInfoModel _tilesGridInfoModel;
        IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        /// <summary>
        /// The cast requires the presenter resolved here to be
        /// TileHighlightForDifferentTileHeightPresenter, which the installer's WhenInjectedInto
        /// list provides. Until this runs, the presenter has no view.
        /// </summary>
        [Inject]
        public void Init(
            IInstantiator instantiator,
            ITilesGridInfoModel tilesGridInfoModel,
            ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel
        )
        {
            ((TileHighlightForDifferentTileHeightPresenter)tileHighlightPresenter).DifferentTileHeightView = this;
            _instantiator = instantiator;
            _tilesGridInfoModel = tilesGridInfoModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        /// <summary>
        /// Cleared before it is invoked, so each Animate call reports completion at most once.
        /// </summary>
        Action _onComplete;
        /// <summary>
        /// Set by Stop so that the completion path does not repeat the overlay and highlight
        /// teardown Stop already did.
        /// </summary>
        bool _stopped;
        /// <summary>
        /// The animation name that completion events must match before a tile is released.
        /// </summary>
        string _runningAnimation;

        /// <summary>
        /// Tiles still expected to finish. Animate adds to this list without clearing it; tiles
        /// leave through ReleaseTile.
        /// </summary>
        private readonly List<ITileView> _tileViews = new List<ITileView>();
        /// <summary>
        /// Scratch list rebuilt on every Animate call.
        /// </summary>
        private readonly List<ITileView> _tilesToAnimate = new List<ITileView>();
        private readonly List<GameObject> _tileHighlights = new List<GameObject>();

        public virtual void Animate(TileHighlightConfigVO config, Action onComplete)
        {
            _stopped = false;
            _onComplete = onComplete;
            _runningAnimation = config.Animation.GetEnumDescription();
            _tilesToAnimate.Clear();

            var tileWorldCoords = new List<Vector2>();
            
            // Coordinates without a visible stopped tile are skipped. Tiles marked
            // DisableWinHighlight still animate but get no prefab. Example: three coordinates with
            // one empty and one disabled give two animated tiles and one highlight.
            foreach (var coord in config.Coords)
            {
                var tileView = _visibleStoppedTilesModel.GetTileForCoord(coord);
                if (tileView != null)
                {
                    _tilesToAnimate.Add(tileView);
                    if (!tileView.Info.DisableWinHighlight)
                    {
                        tileWorldCoords.Add(_tilesGridInfoModel.GetTileWorldPosition(coord));
                    }
                }
            }

            // If no tile was found, completion fires right away, which also hides the overlay and
            // clears highlights unless Stop has already run.
            if (_tilesToAnimate.IsEmpty())
            {
                NotifyIfNoMoreObjectsAnimatingInternal();
                return;
            }

            foreach (var tileWorldCoord in tileWorldCoords)
            {
                CreateHighlightForPosition(tileWorldCoord);
            }

            // Handlers are attached before any tile is animated, so a completion that fires during
            // Animate is still caught.
            foreach (var tileView in _tilesToAnimate)
            {
                tileView.TileAnimator.Completed += OnAnimationCompleted;
                tileView.OnRemove += ReleaseTile;
                _tileViews.Add(tileView);
            }

            // Since TileAnimator.Animate() below may modify _tileViews, we must iterate in backwards direction to prevent an exception
            for (var i = _tileViews.Count - 1; i >= 0; --i)
            {
                // Animate on an earlier index can release tiles and shrink the list, so indexes
                // past the new end are skipped.
                if (i >= _tileViews.Count)
                {
                    continue;
                }

                var tileView = _tileViews[i];
                tileView.TileAnimator.Animate(config.Animation);
                if (config.fireAndForget)
                {
                    tileView.TileAnimator.ForgetCurrentAnimation();
                }
            }
        }

        /// <summary>
        /// No completion handlers are attached here, so these tiles are not part of the completion
        /// count.
        /// </summary>
        public void AnimateLinkedTiles(List<ITileView> tileViews, Raltero.Slots.Tiles.Factories.TileAnimation tileAnimation)
        {
            foreach (var tileView in tileViews)
            {
                tileView.TileAnimator.Animate(tileAnimation);
            }
        }

        /// <summary>
        /// Does nothing when no overlay view is assigned. Coordinates are converted to world
        /// positions by the grid model before being shown.
        /// </summary>
        public void ShowDarkOverlay(Vector2[] coords)
        {
            if (MaskableDarkOverlayForDifferentTileHeightView != null)
            {
                var worldCoords = _tilesGridInfoModel.ConvertWinCoordsToWorldPositions(coords);
                MaskableDarkOverlayForDifferentTileHeightView.Show(worldCoords);
            }
        }

        /// <summary>
        /// _stopped is set first so the notify path does not redo cleanup. Stop resets every
        /// visible tile, but the callback fires here only if _tileViews is already empty; otherwise
        /// it waits for the remaining tiles to complete or be removed.
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            HideDarkOverlay();
            DestroyAllTileHighlights();
            StopTileAnimations();
            NotifyIfNoMoreObjectsAnimating();
            Debug.LogError("------------------------------------");
        }

        /// <summary>
        /// The prefab is parented to this view. Each WinHighlightCompletedMechanimEvent behaviour
        /// on its Animator is hooked so the highlight removes itself when its state exits.
        /// </summary>
        void CreateHighlightForPosition(Vector3 pos)
        {
            var highlightObj = _instantiator.InstantiatePrefab(TileHighlightPrefabForDifferentTileHeight, transform);
            highlightObj.GetComponent<Transform>().localPosition = pos;

            var listeners = highlightObj.GetComponent<Animator>()
                .GetBehaviours<WinHighlightCompletedMechanimEvent>();
            foreach (var event_ in listeners)
            {
                event_.OnStateExited += OnWinHighlightCompletedEvent;
            }

            _tileHighlights.Add(highlightObj);
        }

        /// <summary>
        /// Completions of any other animation on the same tile are ignored.
        /// </summary>
        protected virtual void OnAnimationCompleted(ITileView tile, string animation)
        {
            if (animation != _runningAnimation) { return; }
            ReleaseTile(tile);
        }

        /// <summary>
        /// Serves both the completion path and the tile's OnRemove event, detaching both handlers
        /// so a tile is released only once.
        /// </summary>
        void ReleaseTile(ITileView tile)
        {
            tile.OnRemove -= ReleaseTile;
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            _tileViews.Remove(tile);
            NotifyIfNoMoreObjectsAnimating();
        }

        void OnWinHighlightCompletedEvent(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            _tileHighlights.Remove(animator.gameObject);
            Destroy(animator.gameObject);
            NotifyIfNoMoreObjectsAnimating();
        }

        /// <summary>
        /// Completion waits until every tracked tile and every highlight prefab has finished.
        /// </summary>
        protected virtual void NotifyIfNoMoreObjectsAnimating()
        {
            if (_tileViews.IsEmpty() && _tileHighlights.IsEmpty())
            {
                NotifyIfNoMoreObjectsAnimatingInternal();
            }
        }

        /// <summary>
        /// Also called directly when Animate finds no tiles. Cleanup is skipped if Stop already did
        /// it.
        /// </summary>
        protected void NotifyIfNoMoreObjectsAnimatingInternal()
        {
            if (!_stopped)
            {
                HideDarkOverlay();
                DestroyAllTileHighlights();
            }

            if (_onComplete != null)
            {
                var complete = _onComplete;
                _onComplete = null;
                complete();
            }
        }

        /// <summary>
        /// Resets every visible tile on every reel, not only the tiles this view animated.
        /// </summary>
        private void StopTileAnimations()
        {
            for (int reelIndex = 0; reelIndex < _visibleStoppedTilesModel.GetNumReels(); reelIndex++)
            {
                foreach (ITileView tileView in _visibleStoppedTilesModel.GetTilesOnReel(reelIndex))
                {
                    tileView.TileAnimator.BackToIdle();
                }
            }
        }

        private void HideDarkOverlay()
        {
            if (MaskableDarkOverlayForDifferentTileHeightView != null)
            {
                MaskableDarkOverlayForDifferentTileHeightView.Hide();
            }
        }

        /// <summary>
        /// Listeners are detached before each highlight is destroyed, so a destroyed highlight
        /// cannot call back into this view. The list is cleared in one step afterwards because it
        /// cannot be changed inside the foreach.
        /// </summary>
        private void DestroyAllTileHighlights()
        {
            foreach (var highlight in _tileHighlights)
            {
                var listeners = highlight.GetComponent<Animator>()
                    .GetBehaviours<WinHighlightCompletedMechanimEvent>();
                foreach (var event_ in listeners)
                {
                    event_.OnStateExited -= OnWinHighlightCompletedEvent;
                }
                Destroy(highlight);
            }
            _tileHighlights.Clear();
        }
    }
}
