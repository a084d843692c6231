/*
 * Scene component that carries out the presentation model's events: it starts tile animations,
 * tracks each tile still animating, and shows or hides the maskable dark overlay. A tile is added
 * to one list when it is animated and removed when its animator reports Completed or the tile is
 * removed. When the list empties, the view calls NotifyAnimationsComplete on the model, which ends
 * the pending request. Looping bonus tiles share the list but never subscribe to Completed, so
 * they leave it only on stop, abort or removal.
 */
using System.Collections;
using System.Collections.Generic;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Tiles.Overrides;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines
{
    public class High5AnimateWinningSymbolsView : MonoBehaviour
    {
        /// <summary>
        /// Tiles still animating. The count returning to zero is the completion signal sent to the
        /// model.
        /// </summary>
        List<ITileView> animatedTiles = new List<ITileView>();

        High5AnimateWinningSymbolsPM animateSymbolsPM;
        MaskableDarkOverlayView darkOverlayView;

        [Inject]
        void Init(High5AnimateWinningSymbolsPM animateSymbolsPM, MaskableDarkOverlayView darkOverlayView)
        {
            this.animateSymbolsPM = animateSymbolsPM;

            this.animateSymbolsPM.AnimateSymbolsBonusIntroRequested += OnAnimateWinBonusIntroRequested;
            this.animateSymbolsPM.AnimateSymbolsBonusOutroRequested += OnAnimateWinBonusOutroRequested;
            this.animateSymbolsPM.AnimateSymbolsRequested += OnAnimateWinLineRequested;
            this.animateSymbolsPM.AbortAnimatingSymbols += OnAbortAnimatingSymbols;

            this.animateSymbolsPM.ShowDarkOverlayRequested += OnShowDarkOverlayRequested;
            this.animateSymbolsPM.ShowTimedDarkOverlayRequested += OnShowTimedDarkOverlayRequested;
            this.animateSymbolsPM.HideDarkOverlayRequested += OnHideDarkOverlayRequested;

            this.animateSymbolsPM.AnimateSymbolsLoopStopRequested += OnAnimateSymbolsLoopStopRequested;
            this.animateSymbolsPM.AnimateSymbolsLoopRequested += OnAnimateSymbolsLoopRequested;

            this.darkOverlayView = darkOverlayView;
        }

        /// <summary>
        /// Only tiles whose animator is a FlipBookTileAnimator actually loop. Other tiles are still
        /// tracked but not animated.
        /// </summary>
        void OnAnimateSymbolsLoopRequested(List<ITileView> winLineTiles)
        {
            winLineTiles.ForEach(x =>
            {
                animatedTiles.Add(x);

                x.OnRemove += OnRemoveTile;

                if (x.TileAnimator is FlipBookTileAnimator)
                {
                    ((FlipBookTileAnimator)x.TileAnimator).LoopAnimation(TileAnimation.WIN);
                }
            });
        }

        /// <summary>
        /// Stops each loop, unhooks the tiles and empties the list without notifying the model,
        /// since loop requests store no callback.
        /// </summary>
        void OnAnimateSymbolsLoopStopRequested()
        {
            animatedTiles.ForEach(x =>
            {
                if (x.TileAnimator is FlipBookTileAnimator)
                {
                    ((FlipBookTileAnimator)x.TileAnimator).StopLoopAnimation();
                }

                ReleaseTile(x);
            });

            animatedTiles.Clear();
        }

        /// <summary>
        /// Unhooks every tracked tile without waiting for it. The model is then notified even if
        /// the list was already empty, so the pending callback always runs.
        /// </summary>
        void OnAbortAnimatingSymbols()
        {
            animatedTiles.ForEach(x =>
            {
                ReleaseTile(x);
            });

            animatedTiles.Clear();

            animateSymbolsPM.NotifyAnimationsComplete();
        }

        public void OnAnimateWinBonusIntroRequested(List<ITileView> winLineTiles)
        {
            winLineTiles.ForEach(x =>
            {
                animatedTiles.Add(x);

                x.TileAnimator.Completed += OnAnimationComplete;

                x.OnRemove += OnRemoveTile;

                x.TileAnimator.Animate(TileAnimation.WIN_BONUS_INTRO);
            });
        }

        public void OnAnimateWinBonusOutroRequested(List<ITileView> winLineTiles)
        {
            winLineTiles.ForEach(x =>
            {
                animatedTiles.Add(x);

                x.TileAnimator.Completed += OnAnimationComplete;

                x.OnRemove += OnRemoveTile;

                x.TileAnimator.Animate(TileAnimation.WIN_BONUS_OUTRO);
            });
        }

        /// <summary>
        /// Handlers are attached before Animate, so an animator that reports Completed right away
        /// is still counted.
        /// </summary>
        public void OnAnimateWinLineRequested(List<ITileView> winLineTiles)
        {
            winLineTiles.ForEach(x =>
            {
                animatedTiles.Add(x);

                x.TileAnimator.Completed += OnAnimationComplete;

                x.OnRemove += OnRemoveTile;

                x.TileAnimator.Animate(TileAnimation.WIN);
            });
        }

        /// <summary>
        /// For example, a line of 3 tiles adds 3 entries. The third Completed empties the list and
        /// notifies the model.
        /// </summary>
        void OnAnimationComplete(ITileView tile, string animation)
        {
            ReleaseTile(tile);

            animatedTiles.Remove(tile);

            CheckAllAnimationsComplete();
        }

        /// <summary>
        /// Removes both handlers so later animations or removal of the same tile no longer touch
        /// this list.
        /// </summary>
        void ReleaseTile(ITileView tile)
        {
            tile.OnRemove -= OnRemoveTile;
            tile.TileAnimator.Completed -= OnAnimationComplete;
        }

        /// <summary>
        /// A tile removed mid-animation counts as finished, so its removal can't block completion.
        /// </summary>
        void OnRemoveTile(ITileView tile)
        {
            ReleaseTile(tile);

            animatedTiles.Remove(tile);

            CheckAllAnimationsComplete();
        }

        void CheckAllAnimationsComplete()
        {
            if (animatedTiles.Count == 0)
            {
                animateSymbolsPM.NotifyAnimationsComplete();
            }
        }

        /// <summary>
        /// Shows the overlay now and hides it after the given number of seconds.
        /// </summary>
        public void OnShowTimedDarkOverlayRequested(Vector2[] tiles, Vector2 tileInfo, float time)
        {
            OnShowDarkOverlayRequested(tiles, tileInfo);
            StartCoroutine(WaitTimeAndThenHideDarkOverlay(time));
        }

        /// <summary>
        /// WaitForSeconds uses scaled time. After hiding, the model is notified; it raises its own
        /// hide event and runs the stored callback.
        /// </summary>
        IEnumerator WaitTimeAndThenHideDarkOverlay(float time)
        {
            yield return new WaitForSeconds(time);
            darkOverlayView.Hide();
            animateSymbolsPM.NotifyAnimationsComplete();
        }

        public void OnShowDarkOverlayRequested(Vector2[] tiles, Vector2 tileInfo)
        {
            darkOverlayView.Show(tiles, tileInfo);
        }

        public void OnHideDarkOverlayRequested()
        {
            darkOverlayView.Hide();
        }
    }
}
