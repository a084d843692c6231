/*
 * Presentation model that turns the current spin's win lines into tile-animation and dark-overlay
 * events for a listening view. Each Request method stores its callback, picks win lines from the
 * win data provider by symbol id, and raises events carrying the tiles at those lines'
 * coordinates. When nothing matches, it completes at once. The view reports back through
 * NotifyAnimationsComplete, which hides the overlay and runs the stored callback. Abort and the
 * loop start and stop requests only raise events and leave the callback as it is.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Multiplier;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation.Features.WinLines;
using UnityEngine;
using Zenject;
using Raltero.Slots.GameStates;
using System.Collections.Generic;

namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines
{
    public class High5AnimateWinningSymbolsPM : IDisposable
    {
        public event Action AbortAnimatingSymbols;
        public event Action<List<ITileView>> AnimateSymbolsBonusIntroRequested;
        public event Action<List<ITileView>> AnimateSymbolsBonusOutroRequested;
        public event Action<List<ITileView>> AnimateSymbolsRequested;
        public event Action<List<ITileView>> AnimateSymbolsLoopRequested;
        public event Action AnimateSymbolsLoopStopRequested;
        public event Action<Vector2[], Vector2> ShowDarkOverlayRequested;
        public event Action<Vector2[], Vector2, float> ShowTimedDarkOverlayRequested;
        public event Action HideDarkOverlayRequested;

        /// <summary>
        /// Holds the callback of the request in progress. Each request that takes a callback
        /// overwrites it, so a new request made before the view reports completion replaces the
        /// earlier request's callback.
        /// </summary>
        private Action OnComplete;
        private IWinDataProvider winDataProvider;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IMultiplierModel multiplierModel;
        private ITilesGridInfoModel tilesGridInfoModel;
        private IAnimateMultiplierPM animateMultiplierModel;
        private IAudioSources audioSources;
        /// <summary>
        /// Symbol ids that count as minor wins, taken from the config.
        /// RequestWinningMinorSymbolAnimation matches against them.
        /// </summary>
        private List<string> minorSymbolsIds;
        private string bonusSymbolId;
        /// <summary>
        /// Config flag that decides whether bonus-symbol animations also raise the dark-overlay
        /// event.
        /// </summary>
        private bool shouldShowDarkOverlayDuringBonusAnimation;
        private AudioClip bonusSymbolsIntroMusic;

        [Inject]
        public void Init(IWinDataProvider winDataProvider,
            IMultiplierModel multiplierModel,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            ITilesGridInfoModel tilesGridInfoModel,
            IAnimateMultiplierPM animateMultiplierModel,
            IAudioSources audioSources,
            High5WinlinesConfigVO config)
        {
            this.winDataProvider = winDataProvider;
            this.multiplierModel = multiplierModel;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.tilesGridInfoModel = tilesGridInfoModel;
            minorSymbolsIds = config.minorSymbolsIds;
            bonusSymbolId = config.bonusSymbolId;
            this.animateMultiplierModel = animateMultiplierModel;
            this.audioSources = audioSources;
            shouldShowDarkOverlayDuringBonusAnimation = config.showDarkOverlayForFreeGamesSymbol;
            bonusSymbolsIntroMusic = config.bonusSymbolsIntroMusic;
        }

        /// <summary>
        /// Animates every win line whose symbol isn't the bonus symbol, all without overlay, and
        /// then animates the multiplier positions as one more batch. Completion arrives later from
        /// the view. With no such line, the callback runs immediately and multipliers are skipped.
        /// For example, lines for A, B and the bonus symbol animate A and B, then the multipliers.
        /// </summary>
        public void RequestWinningSymbolsAnimation(Action completeCallback)
        {
            OnComplete = completeCallback;

            bool hasAnimation = false;
            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (winline.SymbolID != bonusSymbolId)
                {
                    AnimateWinLine(winline, false);
                    hasAnimation = true;
                }
            }

            if (hasAnimation)
            {
                AnimateMultipliers();
            }else
            {
                CallComplete();
            }
        }


        /// <summary>
        /// Animates only the first win line whose symbol is in the minor list and then returns, so
        /// the order from GetWinLines decides which line is shown.
        /// </summary>
        public void RequestWinningMinorSymbolAnimation(Action completeCallback)
        {
            OnComplete = completeCallback;

            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (minorSymbolsIds.Contains(winline.SymbolID))
                {
                    AnimateWinLine(winline, false);
                    return;
                }
            }

            CallComplete();
        }


        #region Bonus Requests

        /// <summary>
        /// Each bonus request acts only on the first win line carrying the bonus symbol, and
        /// completes at once when there is none.
        /// </summary>
        public void RequestBonusSymbolAnimationOnce(Action completeCallback)
        {
            OnComplete = completeCallback;

            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (winline.SymbolID == bonusSymbolId)
                {
                    AnimateWinLine(winline, shouldShowDarkOverlayDuringBonusAnimation);
                    return;
                }
            }

            CallComplete();
        }

        /// <summary>
        /// Same selection as the once-only bonus request, but it raises the intro animation event
        /// instead of the plain one.
        /// </summary>
        public void RequestWinningSymbolsBonusIntroAnimation(Action completeCallback)
        {
            OnComplete = completeCallback;

            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (winline.SymbolID == bonusSymbolId)
                {
                    AnimateIntroBonusWinLine(winline, shouldShowDarkOverlayDuringBonusAnimation);
                    return;
                }
            }

            CallComplete();
        }

        /// <summary>
        /// Plays the intro clip when one is set, then asks for a 3-second dark overlay on the bonus
        /// line. Here completion comes from the view's timer, not from tile animations.
        /// </summary>
        public void RequestPlayBonusSymbolsIntroMusicWithDarkOverlay(Action completeCallback)
        {
            OnComplete = completeCallback;

            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (winline.SymbolID == bonusSymbolId)
                {
                    if (bonusSymbolsIntroMusic != null)
                    {
                        audioSources.SoundEffects.PlayOneShot(bonusSymbolsIntroMusic);
                    }
                    ShowTimedDarkOverlayForWinLine(winline, 3f);
                    return;
                }
            }

            CallComplete();
        }

        #endregion


        /// <summary>
        /// Wraps the multiplier coordinates in a synthetic win line so multiplier tiles go through
        /// AnimateWinLine and join the same completion count. With no coordinates, nothing is
        /// raised.
        /// </summary>
        private void AnimateMultipliers()
        {
            WinLineVO multipliersWinline = new WinLineVO("", "", animateMultiplierModel.GetMultipliers(multiplierModel).ToArray(), 0, 0, 1, false);

            if (multipliersWinline.WinCoordinates.Length > 0)
            {
                AnimateWinLine(multipliersWinline, false);
            }
        }

        /// <summary>
        /// Only raises the event. The view releases its tiles and calls NotifyAnimationsComplete,
        /// so the pending callback still runs after an abort.
        /// </summary>
        public void Abort()
        {
            AbortAnimatingSymbols?.Invoke();
        }

        /// <summary>
        /// Called by the view. The overlay is hidden before the callback runs, so the next sequence
        /// step starts with the overlay gone.
        /// </summary>
        public void NotifyAnimationsComplete()
        {
            HideDarkOverlayRequested?.Invoke();
            CallComplete();
        }

        /// <summary>
        /// Raises the tiles found at the line's coordinates first, then the overlay for those same
        /// coordinates when asked.
        /// </summary>
        public void AnimateIntroBonusWinLine(WinLineVO winLine, bool withDarkOverlay)
        {
            AnimateSymbolsBonusIntroRequested?.Invoke(visibleStoppedTilesModel.GetTilesForCoords(winLine.WinCoordinates));
            if (withDarkOverlay)
            {
                ShowDarkOverlayForWinLine(winLine);
            }
        }

        public void AnimateOutroBonusWinLine(WinLineVO winLine, bool withDarkOverlay)
        {
            AnimateSymbolsBonusOutroRequested?.Invoke(visibleStoppedTilesModel.GetTilesForCoords(winLine.WinCoordinates));
            if (withDarkOverlay)
            {
                ShowDarkOverlayForWinLine(winLine);
            }
        }


        public void AnimateWinLine(WinLineVO winLine, bool withDarkOverlay)
        {
            AnimateSymbolsRequested?.Invoke(visibleStoppedTilesModel.GetTilesForCoords(winLine.WinCoordinates));
            if (withDarkOverlay)
            {
                ShowDarkOverlayForWinLine(winLine);
            }
        }

        /// <summary>
        /// Converts win coordinates to world positions. The Vector2 carries tile width in x and
        /// tile height in y.
        /// </summary>
        private void ShowDarkOverlayForWinLine(WinLineVO winline)
        {
            Vector2[] positions = tilesGridInfoModel.ConvertWinCoordsToWorldPositions(winline.WinCoordinates);
            Vector2 tileInfo = new Vector2(tilesGridInfoModel.GetTileWidth(), tilesGridInfoModel.GetTileHeight());

            ShowDarkOverlayRequested?.Invoke(positions, tileInfo);
        }

        private void ShowTimedDarkOverlayForWinLine(WinLineVO winline, float time)
        {
            Vector2[] positions = tilesGridInfoModel.ConvertWinCoordsToWorldPositions(winline.WinCoordinates);
            Vector2 tileInfo = new Vector2(tilesGridInfoModel.GetTileWidth(), tilesGridInfoModel.GetTileHeight());

            ShowTimedDarkOverlayRequested?.Invoke(positions, tileInfo, time);
        }

        /// <summary>
        /// The callback is copied and cleared before it is invoked. If the callback starts a new
        /// request, that request's callback survives, and a finished callback is never run a second
        /// time.
        /// </summary>
        private void CallComplete()
        {
            Action temp = OnComplete;
            OnComplete = null;
            temp();
        }

        /// <summary>
        /// Starts a looping animation on the first bonus line without storing a callback.
        /// RequestStopAnimateBonusSymbols ends it. With no bonus line, nothing happens.
        /// </summary>
        public void RequestBonusSymbolAnimation()
        {
            foreach (WinLineVO winline in winDataProvider.GetWinLines())
            {
                if (winline.SymbolID == bonusSymbolId)
                {
                    AnimateWinLineLoop(winline, shouldShowDarkOverlayDuringBonusAnimation);
                    return;
                }
            }
        }

        private void AnimateWinLineLoop(WinLineVO winLine, bool withDarkOverlay)
        {
            AnimateSymbolsLoopRequested?.Invoke(visibleStoppedTilesModel.GetTilesForCoords(winLine.WinCoordinates));
            if (withDarkOverlay)
            {
                ShowDarkOverlayForWinLine(winLine);
            }
        }

        public void RequestStopAnimateBonusSymbols()
        {
            AnimateSymbolsLoopStopRequested?.Invoke();
        }

        /// <summary>
        /// Clears every event so the view's handlers are no longer referenced or invoked. Zenject
        /// calls this on teardown because the model is bound with its interfaces.
        /// </summary>
        public void Dispose()
        {
            AbortAnimatingSymbols = null;
            AnimateSymbolsBonusIntroRequested = null;
            AnimateSymbolsBonusOutroRequested = null;
            AnimateSymbolsRequested = null;
            AnimateSymbolsLoopRequested = null;
            AnimateSymbolsLoopStopRequested = null;
            ShowDarkOverlayRequested = null;
            ShowTimedDarkOverlayRequested = null;
            HideDarkOverlayRequested = null;
        }
    }
}
