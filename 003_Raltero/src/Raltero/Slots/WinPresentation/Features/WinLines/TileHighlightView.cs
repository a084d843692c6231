/*
 * Unity view that plays win animations on the tiles at the given coordinates, spawns a highlight
 * prefab over each of them, and reports completion once all of them are done. Animate records the
 * tiles and highlight objects it starts in two lists. Tiles leave their list when their running
 * animation completes or the tile is removed, and highlight objects leave theirs when their
 * animator state exits. Whenever both lists are empty, the stored callback is invoked once and
 * cleared. Stop marks the view as stopped, removes the overlay and highlights, returns the
 * remaining tiles to idle and then checks for completion.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Animation;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.WinPresentation.Animation;
using ModestTree;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class TileHighlightView : MonoBehaviour
    {
        [SerializeField] private MaskableDarkOverlayView MaskableDarkOverlayView;
        [SerializeField] private GameObject TileHighlightPrefab;

        private IInstantiator _instantiator;
        private ITilesGridInfoModel _tilesGridInfoModel;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        private global::System.Action _onComplete;
        /// <summary>
        /// Set by Stop and cleared by Animate. While it is set, completion skips the overlay and
        /// highlight cleanup that Stop has already done.
        /// </summary>
        private bool _stopped;

        private readonly List<ITileView> _tileViews = new List<ITileView>();
        private readonly List<GameObject> _tileHighlights = new List<GameObject>();
        /// <summary>
        /// Name of the animation started by Animate. Completions of any other animation on the same
        /// tiles are ignored.
        /// </summary>
        private string _runningAnimation;

        [Inject]
        public void Init(
            IInstantiator instantiator,
            ITilesGridInfoModel tilesGridInfoModel,
            ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel
           )
        {
            // Registers this view with the presenter, which forwards its Animate and Stop calls
            // here.
            tileHighlightPresenter.View = this;
            _instantiator = instantiator;
            _tilesGridInfoModel = tilesGridInfoModel;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public virtual void Animate(TileHighlightConfigVO config, global::System.Action onComplete)
        {
            _stopped = false;
            _onComplete = onComplete;
            _runningAnimation = config.Animation.GetEnumDescription();
            List<ITileView> tileViews = new List<ITileView>();
            List<Vector2> worldPositions = new List<Vector2>();
            foreach (var coord in config.Coords)
            {
                ITileView tileView = _visibleStoppedTilesModel.GetTileForCoord(coord);
                if (tileView != null)
                {
                    tileViews.Add(tileView);
                    // A tile that disables win highlights still animates and is still waited for,
                    // but it gets no highlight prefab.
                    if (!tileView.Info.DisableWinHighlight)
                    {
                        worldPositions.Add(
                            _tilesGridInfoModel.GetTileWorldPosition(coord)
                        );
                    }
                }
            }

            // When no coordinate maps to a visible tile, completion is reported straight away,
            // because no tile callback would ever arrive.
            if (tileViews.IsEmpty())
            {
                NotifyIfNoMoreObjectsAnimatingInternal();
                return;
            }

            foreach (var worldPosition in worldPositions)
            {
                CreateHighlightForPosition(worldPosition);
            }

            foreach (var tileView in tileViews)
            {
                // Subscribing to OnRemove lets a tile that disappears mid-animation be released,
                // so it does not hold up completion.
                tileView.TileAnimator.Completed += OnAnimationCompleted;
                tileView.OnRemove += ReleaseTile;
                _tileViews.Add(tileView);
            }

            //It may happen that while starting an tileview gets removed while we are starting the animation
            //Which will invoke ReleaseTile and will break if we use ForEach
            for (int i = _tileViews.Count - 1; i >= 0; i--)
            {
                var tileView = _tileViews[i];
                tileView.TileAnimator.Animate(config.Animation);

                // We don't want the animation to wait for tile to finish animating
                if (config.fireAndForget)
                {
                    tileView.TileAnimator.ForgetCurrentAnimation();
                }
            }
        }

        public void AnimateLinkedTiles(List<ITileView> tileViews, TileAnimation tileAnimation)
        {
            foreach (ITileView tileView in tileViews)
            {
                tileView.TileAnimator.Animate(tileAnimation);
            }
        }

        public void ShowDarkOverlay(Vector2[] coords)
        {
            if (MaskableDarkOverlayView != null)
            {
                Vector2[] darkOverlayCoords = _tilesGridInfoModel.ConvertWinCoordsToWorldPositions(coords);
                MaskableDarkOverlayView.Show(darkOverlayCoords);
            }
        }

        public void Stop()
        {
            _stopped = true;
            HideDarkOverlay();
            DestroyAllTileHighlights();
            StopTileAnimations();
            NotifyIfNoMoreObjectsAnimating();
        }

        private void CreateHighlightForPosition(Vector3 pos)
        {
            // The prefab is parented to this view and placed by local position. The Vector2
            // becomes a Vector3 with a z of 0.
            GameObject winHighlight = _instantiator.InstantiatePrefab(TileHighlightPrefab, transform);
            winHighlight.GetComponent<Transform>().localPosition = pos;
            Animator animator = winHighlight.GetComponent<Animator>();
            WinHighlightCompletedMechanimEvent[] winHighlightCompletedMechanimEvents =
                animator.GetBehaviours<WinHighlightCompletedMechanimEvent>();
            foreach (WinHighlightCompletedMechanimEvent winHighlightCompletedMechanimEvent in
                winHighlightCompletedMechanimEvents)
            {
                // Every state-exit behaviour on the prefab's animator reports the highlight as
                // finished, and there may be several of them.
                winHighlightCompletedMechanimEvent.OnStateExited += OnWinHighlightCompletedEvent;
            }

            _tileHighlights.Add(winHighlight);
        }

        protected virtual void OnAnimationCompleted(ITileView tile, string animation)
        {
            // Tiles may finish other animations while they are highlighted, and only the running
            // animation releases the tile.
            if (animation != _runningAnimation)
            {
                return;
            }
            
            ReleaseTile(tile);
        }

        /// <summary>
        /// Both events are unsubscribed before the tile is removed, so later events from that tile
        /// no longer reach this view.
        /// </summary>
        private void ReleaseTile(ITileView tile)
        {
            tile.OnRemove -= ReleaseTile;
            tile.TileAnimator.Completed -= OnAnimationCompleted;
            _tileViews.Remove(tile);
            NotifyIfNoMoreObjectsAnimating();
        }

        private void OnWinHighlightCompletedEvent(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // A highlight object is removed and destroyed when its animator state exits, and then
            // completion is checked.
            _tileHighlights.Remove(animator.gameObject);
            Destroy(animator.gameObject);
            NotifyIfNoMoreObjectsAnimating();
        }

        protected virtual void NotifyIfNoMoreObjectsAnimating()
        {
            if (_tileViews.IsEmpty() && _tileHighlights.IsEmpty())
            {
                NotifyIfNoMoreObjectsAnimatingInternal();
            }
        }

        protected void NotifyIfNoMoreObjectsAnimatingInternal()
        {
            if (!_stopped)
            {
                HideDarkOverlay();
                DestroyAllTileHighlights();
            }

            // The callback is cleared before it is invoked, so a completion check made from inside
            // it, or later on, does not call it a second time.
            if (_onComplete != null)
            {
                var temp = _onComplete;
                _onComplete = null;
                temp();
            }
        }

        private void StopTileAnimations()
        {
            // Iterates over a copy, so changes to _tileViews during the loop, such as removals by
            // ReleaseTile, do not break the enumeration.
            foreach (ITileView tileView in _tileViews.ToList())
            {
                tileView.TileAnimator.BackToIdle();
            }
        }

        private void HideDarkOverlay()
        {
            if (MaskableDarkOverlayView != null)
            {
                MaskableDarkOverlayView.Hide();
            }
        }

        private void DestroyAllTileHighlights()
        {
            // Handlers are detached before destruction so that a destroyed highlight cannot call
            // OnWinHighlightCompletedEvent.
            foreach (GameObject tileHighlight in _tileHighlights)
            {
                WinHighlightCompletedMechanimEvent[] winHighlightCompletedMechanimEvents =
                    tileHighlight.GetComponent<Animator>()
                        .GetBehaviours<WinHighlightCompletedMechanimEvent>();
                foreach (WinHighlightCompletedMechanimEvent completedEvent in winHighlightCompletedMechanimEvents)
                {
                    completedEvent.OnStateExited -= OnWinHighlightCompletedEvent;
                }

                Destroy(tileHighlight);
            }

            _tileHighlights.Clear();
        }
    }
}
