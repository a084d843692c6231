/*
 * Presenter for the win-line loop. It builds the list of win lines to show from the spin's win
 * data and raises events that the view turns into tile animations. The three start methods differ
 * only in the event they raise, the play-once flag, and whether symbols listed as not to animate
 * are dropped. The view reports back through NotifyWinLineStarted, which re-raises
 * WinLinesStarted, and through NotifyCompleted, which fires the callback stored by
 * StartWinLinesOnce once. Dispose drops all event subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameFeatures.Multiplier;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public class WinLinesLoopPM : IWinLinesLoopPM, IDisposable
    {
        private List<string> symbolsNotToAnimate = new List<string>();
        /// <summary>
        /// Callback from StartWinLinesOnce. It stays null for the looping starts, so completion
        /// then notifies nobody.
        /// </summary>
        private Action Completed;

        private IWinDataProvider winDataProvider;
        private ISpinDataProvider spinDataProvider;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private Queue<Vector2[]> winLinesQueue;

        private IMultiplierModel multiplierModel;
        private IAnimateMultiplierPM animateMultiplier;
        private ITilesGridInfoModel tilesGirdInfoModel;

        /// <summary>
        /// Threshold copied from the config's minimum symbols of a kind for the dark overlay.
        /// </summary>
        private int winsInARowForDarkOverlay;
        private bool shouldShowDarkOverlayOnlyOnFreespins;
        private WinLinesLoopPriorityVO winLinesPriorityConfig;

        public event Action<long, int> WinLinesStarted;
        public event Action StopAnimateWinLines;
        public event Action<AnimateWinLineRequestedVO> AnimateWinLineRequested;
        public event Action<AnimateWinLineRequestedVO> AnimateBonusOutroWinLineRequested;

        public WinLinesLoopPM(
            IWinDataProvider winDataProvider,
            ISpinDataProvider spinDataProvider,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IMultiplierModel multiplierModel,
            ITilesGridInfoModel tilesGirdInfoModel,
            IAnimateMultiplierPM animateMultiplier,
            LoopingWinlinesConfigVO config
        )
        {
            this.winDataProvider = winDataProvider;
            this.spinDataProvider = spinDataProvider;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.multiplierModel = multiplierModel;
            this.tilesGirdInfoModel = tilesGirdInfoModel;
            this.animateMultiplier = animateMultiplier;
            this.winsInARowForDarkOverlay = config.minimumSymbolsOfAKindWinForDarkOverlay;
            this.shouldShowDarkOverlayOnlyOnFreespins = config.shouldShowDarkOverlayOnlyOnFreespins;
            this.winLinesPriorityConfig = config.winLinesPriorityConfig;
            this.symbolsNotToAnimate = config.symbolsNotToAnimate;
        }

        public void StartWinLines()
        {
            // Tile size is read fresh on each start so the view's overlay matches the current
            // grid.
            Vector2 tileInfo = new Vector2(tilesGirdInfoModel.GetTileWidth(), tilesGirdInfoModel.GetTileHeight());
            List<WinLineToAnimateVO> baseWinLines = GenerateWinLinesToAnimate();
            WinLineToAnimateVO multipliers = GenerateMultiplierWinLineToAnimate();

            AnimateWinLineRequested?.Invoke(new AnimateWinLineRequestedVO(baseWinLines, multipliers, tileInfo, false));
        }

        public void StartWinLinesOnce(Action Completed)
        {
            Vector2 tileInfo = new Vector2(tilesGirdInfoModel.GetTileWidth(), tilesGirdInfoModel.GetTileHeight());
            // Only the play-once path drops lines whose symbol is in the not-to-animate list.
            List<WinLineToAnimateVO> baseWinLines = GenerateWinLinesToAnimate(true);
            WinLineToAnimateVO multipliers = GenerateMultiplierWinLineToAnimate();

            // Stored before the event is raised because the view can call NotifyCompleted
            // synchronously, for example when there are no lines, and the callback must already be
            // in place.
            this.Completed = Completed;
            AnimateWinLineRequested?.Invoke(new AnimateWinLineRequestedVO(baseWinLines, multipliers, tileInfo, true));
        }

        /// <summary>
        /// Same lines as the looping start, but sent through the bonus-outro event so the view
        /// plays the bonus-outro tile animation.
        /// </summary>
        public void StartBonusOutroWinLines()
        {
            Vector2 tileInfo = new Vector2(tilesGirdInfoModel.GetTileWidth(), tilesGirdInfoModel.GetTileHeight());
            List<WinLineToAnimateVO> baseWinLines = GenerateWinLinesToAnimate();
            WinLineToAnimateVO multipliers = GenerateMultiplierWinLineToAnimate();

            AnimateBonusOutroWinLineRequested?.Invoke(new AnimateWinLineRequestedVO(baseWinLines, multipliers, tileInfo, false));
        }

        public void StopWinLines()
        {
            StopAnimateWinLines?.Invoke();
        }

        /// <summary>
        /// Example with threshold 5 and only-on-free-spins on: a 5-in-a-row line gets the overlay
        /// only when the next game state is free spins. With the flag off, any line of 5 or more
        /// gets it.
        /// </summary>
        private bool ShouldShowDarkOverlay(int winsInArow)
        {
            return (spinDataProvider.NextGameState == GameModeEnum.FREESPINS.ToString()
                       || !shouldShowDarkOverlayOnlyOnFreespins)
                   && winsInArow >= winsInARowForDarkOverlay;
        }

        /// <summary>
        /// Builds one entry per win line, holding its tiles, world positions, overlay flag, win,
        /// winning type and ways. Lines are sorted by win, highest first, with ties broken by
        /// winning type descending. With priority on, a second stable sort moves lines whose first
        /// tile's symbol is in the priority list to the front, ordered by list index, and keeps the
        /// win order among equal indexes. Unlisted symbols get Int32.MaxValue and stay last.
        /// Example: lines B 500, C 300, A 100 with priority list A, B become A, B, C.
        /// </summary>
        private List<WinLineToAnimateVO> GenerateWinLinesToAnimate(bool withSkipSymbols = false)
        {
            var winlines = new List<WinLineToAnimateVO>();
            foreach (var singleWinLineInfo in winDataProvider.GetWinLines())
            {
                var tilesToAnimate = visibleStoppedTilesModel.GetTilesForCoords(singleWinLineInfo.WinCoordinates);
                var tilesToAnimateWorldCoords = tilesGirdInfoModel.ConvertWinCoordsToWorldPositions(singleWinLineInfo.WinCoordinates);
                // The filter applies only when withSkipSymbols is true; otherwise every line
                // passes.
                if (!symbolsNotToAnimate.Contains(singleWinLineInfo.SymbolID) || !withSkipSymbols)
                {
                    winlines.Add(new WinLineToAnimateVO(
                            tilesToAnimate,
                            tilesToAnimateWorldCoords,
                            ShouldShowDarkOverlay(singleWinLineInfo.WinsInARow),
                            singleWinLineInfo.WinValue,
                            singleWinLineInfo.WinningType,
                            singleWinLineInfo.Ways
                        )
                    );
                }
            }

            winlines = winlines
                .OrderByDescending(x => x.Win)
                .ThenByDescending(x => x.WinningType)
                .ToList();
            
            if(winLinesPriorityConfig.UsePriority)
            {
                winlines = winlines
                    .Select(winline => new { winline = winline, index = winLinesPriorityConfig.PrioritySymbolsInLoopAnimation.IndexOf(winline.WinLine[0].SymbolId) })
                    .OrderBy(a => a.index < 0 ? Int32.MaxValue : a.index)
                    .Select(a => a.winline)
                    .ToList();
            }

            return winlines;
        }

        /// <summary>
        /// Packs the chosen multiplier coordinates as a pseudo line with no overlay, zero win,
        /// winning type 1 and one way. The view merges its tiles into every line it animates.
        /// </summary>
        private WinLineToAnimateVO GenerateMultiplierWinLineToAnimate()
        {
            var multiplierCoords = animateMultiplier.GetMultipliers(multiplierModel).ToList();

            var tilesToAnimate = visibleStoppedTilesModel.GetTilesForCoords(multiplierCoords.ToArray());

            var tilesToAnimateWorldCoords = tilesGirdInfoModel.ConvertWinCoordsToWorldPositions(multiplierCoords.ToArray());

            return new WinLineToAnimateVO(
                tilesToAnimate,
                tilesToAnimateWorldCoords,
                false,
                0,
                1,
                1
            );
        }

        public void NotifyWinLineStarted(long win, int ways)
        {
            WinLinesStarted?.Invoke(win, ways);
        }

        public void NotifyCompleted()
        {
            CallComplete();
        }

        /// <summary>
        /// The field is cleared before invoking, so a repeated NotifyCompleted does not rerun the
        /// callback. A new StartWinLinesOnce made from inside the callback keeps its own callback.
        /// </summary>
        private void CallComplete()
        {
            var completedAux = Completed;
            Completed = null;
            completedAux?.Invoke();
        }

        /// <summary>
        /// Releasing subscribers stops the view and other listeners from being called after the
        /// container disposes the presenter.
        /// </summary>
        public void Dispose()
        {
            WinLinesStarted = null;
            StopAnimateWinLines = null;
            AnimateWinLineRequested = null;
            AnimateBonusOutroWinLineRequested = null;
        }
    }
}
