/*
 * Scene component that plays the win lines the presenter sends. It animates one line's tiles at a
 * time, waits for every tile to report its animation finished, pauses, then moves to the next
 * line. Looping requests wrap around to the first line until stopped, while play-once requests
 * report completion after the last line. A counter of tiles still animating drives each step, and
 * stopping returns tiles to idle while their pending completion handlers are deferred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class WinLinesLoopView : MonoBehaviour
    {
        /// <summary>
        /// Tiles started for the current line, kept so that a stop can send them back to idle.
        /// </summary>
        List<Raltero.Slots.Tiles.ITileView> animatingTiles = new List<Raltero.Slots.Tiles.ITileView>();

        private IWinLinesLoopPM winLinesAnimatePM;
        private MaskableDarkOverlayView darkOverlayView;

        private float secondsBetweenWinLines;

        private WinLineToAnimateVO multipliers;
        private List<WinLineToAnimateVO> winLinesToAnimate;
        private Vector2 tileInfo;
        private bool single;
        private bool stopped;

        /// <summary>
        /// Index of the next line to play; each new request resets it.
        /// </summary>
        private int antimationCounter;
        /// <summary>
        /// Tiles of the current line whose animation has not yet reported completion. When it
        /// reaches 0, the next line starts.
        /// </summary>
        private int currentAnimatingTilesCounter;
        /// <summary>
        /// True only while a stop is returning tiles to idle; pending list removals wait for it to
        /// clear.
        /// </summary>
        private bool stoppingTiles;

        private string tileAnimation;

        /// <summary>
        /// Subscribes to the presenter's events. The float is the delay between lines, bound for
        /// this view alone.
        /// </summary>
        [Inject]
        private void Init(IWinLinesLoopPM winLinesPM, MaskableDarkOverlayView darkOverlayView, float secondsBetweenWinLines)
        {
            winLinesAnimatePM = winLinesPM;

            winLinesAnimatePM.AnimateWinLineRequested += OnAnimateWinLineRequested;
            winLinesAnimatePM.AnimateBonusOutroWinLineRequested += OnAnimateBonusOutroWinLineRequested;
            winLinesAnimatePM.StopAnimateWinLines += OnStopAnimateWinLines;

            this.darkOverlayView = darkOverlayView;
            this.secondsBetweenWinLines = secondsBetweenWinLines;
        }

        private void OnAnimateWinLineRequested(AnimateWinLineRequestedVO requestedVo)
        {
            winLinesToAnimate = requestedVo.BaseWinLines;
            multipliers = requestedVo.Multipliers;
            tileInfo = requestedVo.TileInfo;
            single = requestedVo.Single;
            // Both request handlers reset state the same way and differ only in the animation id.
            // Completion events for any other id are ignored.
            tileAnimation = Slots.Tiles.Factories.TileAnimationId.WIN;
            antimationCounter = 0;
            stopped = false;
            AnimateNextWinline();
        }

        private void OnAnimateBonusOutroWinLineRequested(AnimateWinLineRequestedVO requestedVo)
        {
            winLinesToAnimate = requestedVo.BaseWinLines;
            multipliers = requestedVo.Multipliers;
            tileInfo = requestedVo.TileInfo;
            single = requestedVo.Single;
            tileAnimation = Slots.Tiles.Factories.TileAnimationId.WIN_BONUS_OUTRO;
            antimationCounter = 0;
            stopped = false;
            AnimateNextWinline();
        }

        private void AnimateNextWinline()
        {
            // An empty request completes at once, even in looping mode, so a play-once caller is
            // not left waiting.
            if(winLinesToAnimate.Count == 0)
            {
                winLinesAnimatePM.NotifyCompleted();
                return;
            }

            // After a stop nothing new starts, so pending handlers that reach this point end the
            // loop quietly.
            if (!stopped)
            {
                // Example with three lines: after line index 2 the counter is 3. Play-once then
                // completes, while looping restarts at index 0.
                if (antimationCounter == winLinesToAnimate.Count)
                {
                    if (single)
                    {
                        winLinesAnimatePM.NotifyCompleted();
                        return;
                    }
                    else
                    {
                        antimationCounter = 0;
                    }
                }

                var linesToAnimate = winLinesToAnimate[antimationCounter];

                winLinesAnimatePM.NotifyWinLineStarted(linesToAnimate.Win, linesToAnimate.NumberOfWays);
                
                if (linesToAnimate.ShouldHaveDarkOverlay)
                {
                    darkOverlayView.Show(linesToAnimate.WorldCoords, tileInfo);
                }

                // Union adds the multiplier tiles and drops any tile already in the line, so a
                // shared tile is animated and counted once.
                var tilesToAnimate = linesToAnimate.WinLine.Union(multipliers.WinLine).ToList();

                currentAnimatingTilesCounter = tilesToAnimate.Count;

                animatingTiles.Clear();

                foreach (var tile in tilesToAnimate)
                {
                    // Each tile's handler is removed again in RemoveAnimationFromList, so
                    // subscriptions do not pile up across lines.
                    tile.TileAnimator.Completed += OnTileAnimationCompleted;
                    tile.TileAnimator.Animate(tileAnimation);
                    animatingTiles.Add(tile);
                }

                antimationCounter++;
            }
        }
        private void OnTileAnimationCompleted(Raltero.Slots.Tiles.ITileView tile, string animation)
        {
            if (animation != tileAnimation)
                return;
            
            // Removal runs in a coroutine so that it can wait out a stop that is in progress.
            StartCoroutine(RemoveAnimationFromList(tile));
        }

        private IEnumerator RemoveAnimationFromList(Raltero.Slots.Tiles.ITileView tile)
        {
            // BackToIdle during a stop may raise completion while animatingTiles is being
            // iterated. Waiting here keeps the list from changing inside that loop.
            yield return new WaitUntil(() => !stoppingTiles);
            tile.TileAnimator.Completed -= OnTileAnimationCompleted;
            animatingTiles.Remove(tile);
            currentAnimatingTilesCounter--;
            if (currentAnimatingTilesCounter == 0)
            {
                // The overlay is hidden after the pause, before the next line shows its own.
                StartCoroutine(WaitAndAnimateNextWinLine());
            }
        }

        private IEnumerator WaitAndAnimateNextWinLine()
        {
            yield return new WaitForSeconds(secondsBetweenWinLines);
            darkOverlayView.Hide();
            AnimateNextWinline();
        }

        public void OnStopAnimateWinLines()
        {
            // Set first so that any pending line advance finds the loop stopped and starts
            // nothing.
            stopped = true;
            stoppingTiles = true;

            foreach (var tile in animatingTiles)
            {
                tile.TileAnimator.BackToIdle();
            }

            stoppingTiles = false;
            animatingTiles.Clear();
            darkOverlayView.Hide();
        }
    }
}
