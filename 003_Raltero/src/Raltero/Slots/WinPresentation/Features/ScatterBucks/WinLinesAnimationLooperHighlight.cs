/*
 * Cycles through a spin's winning lines one at a time, highlighting each line's tiles and then
 * showing its payline, toast, sound and message. StartLooping filters and sorts the lines, stores
 * every display setting in fields, and calls AnimateNextLine. AnimateNextLine passes itself to the
 * tile highlight presenter as the completion callback, so each finished highlight starts the next
 * line and the rotation repeats until stopped. An optional scatter bucks line takes slot 0 ahead
 * of the sorted lines, and lines whose symbol is listed in the anticipation configuration are
 * skipped unless bonus highlighting is on. StopLooping clears the line arrays, which makes the
 * next callback end the chain and deliver the stored stop callback.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Keypad.Toasters;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Tiles.Interfaces;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.SuperStacks;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Model;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.WinPresentation.Features.ScatterBucks
{

    /// <summary>
    /// Per-run settings live in mutable fields, so one instance runs one rotation at a time and a
    /// new StartLooping overwrites the previous run's state.
    /// </summary>
    public class WinLinesAnimationLooperHighlight : IWinLinesAnimationLooperHighlight
    {

        /// <summary>
        /// Position in the rotation; while the scatter bucks line is in use, 0 selects it and any i
        /// above 0 selects _winLineVOs[i - 1].
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Count of consecutive skipped lines since the last shown one; reaching LinesCount means a
        /// whole pass found nothing to show.
        /// </summary>
        private int _skippedCount;
        /// <summary>
        /// Cleared by AdvanceIndex at the first wrap, so symbol sounds play only during the first
        /// pass.
        /// </summary>
        private bool _playWinLineSFX;
        private bool _withDarkOverlay;
        /// <summary>
        /// Lines with at least one coordinate, highest WinValue first; null when not looping, which
        /// AnimateNextLine and StopLooping treat as stopped.
        /// </summary>
        private WinLineVO[] _winLineVOs;
        private bool _withIconsOnMessage;
        private bool _shouldShowMessage;
        private string _messageContainerId;
        private string _messageFormat;
        /// <summary>
        /// Stop callback held until the highlight presenter's next completion reaches
        /// AnimateNextLine.
        /// </summary>
        private Action _onStopComplete;
        private CoinFormat _coinFormat;
        private CoinFormat _winLineCoinFormat;

        private readonly IAudioSources _audioSources;
        private readonly ITileAudioProvider _tileAudioProvider;
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IWinMessagePresenter _winLineMessagePresenter;
        private readonly IWinTiersPresentation _winTiersPresentation;
        private readonly ISpinDataProvider _spinDataProvider;
        private IWaysToasterExecutor _waysToasterExecutor;

        private bool _withWaysMessageFormat;
        private string _waysMessageFormat;
        private float _secondsBetweenPaylines;
        private bool _showSymbolPaylineFrames;
        private bool _showLineColors;
        private WinLineVO _scatterBucksWinline;
        private string _scatterBucksMessageContainerId;
        private string _scatterBucksMessageFormat;
        private bool _isHglightBonusLines;
        private TileAnimation _bonusTileAnimation;

        private readonly AnticipationConfigVO _anticipationConfigVo;

        /// <summary>
        /// Initialised with empty delegates so they can be raised without a null check.
        /// </summary>
        public event Action<WinLineVO> WinlineShown = delegate { };
        public event Action WinlinesCompleted = delegate { };

        private bool _incrementPaylinesDisplayId;
        private bool _decrementPaylinesDisplayId;

        public WinLinesAnimationLooperHighlight(
            ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources,
            ITileAudioProvider tileAudioProvider,
            ISpinDataProvider spinDataProvider,
            IWaysToasterExecutor waysToasterExecutor,
            AnticipationConfigVO anticipationConfigVo,
            [InjectOptional] IPaylinesHighlightPresenter paylinesHighlightPresenter = null,
            [InjectOptional] IMessageDisplayExecutor messageDisplayExecutor = null,
            [InjectOptional] IWinMessagePresenter winLineMessagePresenter = null,
            [InjectOptional] IWinTiersPresentation winTiersPresentation = null)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _audioSources = audioSources;
            _tileAudioProvider = tileAudioProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;

            _spinDataProvider = spinDataProvider;
            _paylinesHighlightPresenter = paylinesHighlightPresenter;
            _messageDisplayExecutor = messageDisplayExecutor;
            _winLineMessagePresenter = winLineMessagePresenter;
            _winTiersPresentation = winTiersPresentation;
            _waysToasterExecutor = waysToasterExecutor;
            _anticipationConfigVo = anticipationConfigVo;
        }

        public void StartLooping(WinLineVO[] winLineVOs, bool withDarkOverlay, bool withAudio, bool shouldShowMessage = false, bool withIconsOnMessage = false, string messageContainerId = "", string messageFormat = "", CoinFormat coinFormat = CoinFormat.Commas, bool withWaysMessageFormat = false, string waysMessageFormat = "", CoinFormat winLineCoinFormat = CoinFormat.Commas)
        {
            // Forwards with no scatter bucks line, bonus highlighting off and NaN for the delay
            // between paylines.
            StartLooping(winLineVOs, withDarkOverlay, withAudio, shouldShowMessage, withIconsOnMessage, messageContainerId, messageFormat, coinFormat, withWaysMessageFormat, waysMessageFormat, winLineCoinFormat, float.NaN, false, false, null, null, null, false, TileAnimation.WIN, false, false);
        }

        public void StartLooping(WinLineVO[] winLineVOs, bool withDarkOverlay, bool withAudio, bool shouldShowMessage = false, bool withIconsOnMessage = false, string messageContainerId = "", string messageFormat = "", CoinFormat coinFormat = CoinFormat.Commas, bool withWaysMessageFormat = false, string waysMessageFormat = "", CoinFormat winLineCoinFormat = CoinFormat.Commas, float secondsBetweenPaylines = 1, bool showSymbolPaylineFrames = false, bool showLineColors = false, WinLineVO scatterBucksWinline = null, string scatterBucksMessageContainerId = null, string scatterBucksMessageFormat = null, bool isHglightBonusLines = false, TileAnimation bonusTileAnimation = TileAnimation.WIN, bool incrementPaylinesDisplayId = false, bool decrementPaylinesDisplayId = false)
        {
            _playWinLineSFX = withAudio;
            _currentIndex = 0;
            _skippedCount = 0;
            // Empty lines are dropped so every line that reaches AnimateNextLine has tiles to
            // highlight; OrderByDescending is stable, so equal WinValues keep their input order.
            _winLineVOs = winLineVOs
                .Where(w => w.WinCoordinates.Count() > 0)
                .ToArray()
                .OrderByDescending(x => x.WinValue)
                .ToArray();
            _withDarkOverlay = withDarkOverlay;
            _shouldShowMessage = shouldShowMessage;
            _withIconsOnMessage = withIconsOnMessage;
            _messageContainerId = messageContainerId;
            _messageFormat = messageFormat;
            _coinFormat = coinFormat;
            _winLineCoinFormat = winLineCoinFormat;
            _withWaysMessageFormat = withWaysMessageFormat;
            _waysMessageFormat = waysMessageFormat;
            _secondsBetweenPaylines = secondsBetweenPaylines;
            _showSymbolPaylineFrames = showSymbolPaylineFrames;
            _showLineColors = showLineColors;
            _scatterBucksWinline = scatterBucksWinline;
            _scatterBucksMessageContainerId = scatterBucksMessageContainerId;
            _scatterBucksMessageFormat = scatterBucksMessageFormat;
            _isHglightBonusLines = isHglightBonusLines;
            _bonusTileAnimation = bonusTileAnimation;
            _incrementPaylinesDisplayId = incrementPaylinesDisplayId;
            _decrementPaylinesDisplayId = decrementPaylinesDisplayId;

            // Starts the chain; each later line is started by the highlight presenter's completion
            // callback.
            AnimateNextLine();
        }

        /// <summary>
        /// Clears the stored callback before invoking it, so it runs at most once even if it calls
        /// back into this class.
        /// </summary>
        private void SendStopCompleteEvent()
        {
            if (_onStopComplete != null)
            {
                var action = _onStopComplete;
                _onStopComplete = null;
                action();
            }
        }

        private void AnimateNextLine()
        {
            // StopLooping nulls both fields, so the callback that arrives after a stop ends the
            // chain here.
            if (_winLineVOs == null && _scatterBucksWinline == null)
            {
                SendStopCompleteEvent();
                return;
            }

            var line = CurrentLine;

            // Winline with animated symbols must be skipped by this highlight handler
            // They play their animations while a special kind of presenter is being used
            var animatedSymbols = _anticipationConfigVo.anticipationConfigurations.Any(ac => ac.Symbol == line.SymbolID);
            // If every line is an animated bonus line, the loop stops after skipping each line
            // once instead of recursing forever. With a single line, oldIndex 0
            // advances to 1 and wraps back to 0.
            if (animatedSymbols && !_isHglightBonusLines)
            {
                var oldIndex = _currentIndex;

                AdvanceIndex();
                _skippedCount++;

                // Example: with three lines that are all skipped, _skippedCount goes 1, 2, 3; at 3
                // it equals LinesCount and the loop ends.
                if (oldIndex == _currentIndex || _skippedCount >= LinesCount)
                {
                    SendStopCompleteEvent();
                    return;
                }

                // Recursion depth is bounded by LinesCount because the count check above ends it.
                AnimateNextLine();

                return;
            }

            // Reset so that only skips in a row between shown lines are counted.
            _skippedCount = 0;
            var tiles = line.WinCoordinates;
            var winAnimation = TileAnimation.WIN;
            // Reached for bonus symbols only when bonus highlighting is on, and then the
            // configured bonus animation replaces WIN.
            if (animatedSymbols)
            {
                winAnimation = _bonusTileAnimation;
            }

            var config = new TileHighlightConfigVO(tiles, winAnimation, _withDarkOverlay);

            // Passing AnimateNextLine as the completion callback is what keeps the rotation going.
            _tileHighlightPresenter.Start(config, AnimateNextLine);

            WinlineShown(line);

            if (_playWinLineSFX)
            {
                // Plays the sound of the first tile whose symbol differs from the line's symbol,
                // or the line's own symbol if none differs; for line symbol A over tiles A, B, A,
                // the sound for B plays.
                var lastSymbolId = line.SymbolID;
                foreach (var visibleStoppedTile in _visibleStoppedTilesModel.GetTilesForCoords(line.WinCoordinates))
                {
                    if (visibleStoppedTile.SymbolId != lastSymbolId)
                    {
                        lastSymbolId = visibleStoppedTile.SymbolId;
                        break;
                    }
                }

                _audioSources.SoundEffects.PlayOneShot(_tileAudioProvider.GetAudioForSymbol(lastSymbolId));
            }

            if (_paylinesHighlightPresenter != null)
            {
                // Clears the previous line's payline before drawing this one.
                _paylinesHighlightPresenter.HideAll();
                // The scatter bucks line never gets line colors.
                var withLineColors = _showLineColors && !IsCurrentScatterBucks;
                // Ordinary lines get a full payline; the scatter bucks line and highlighted bonus
                // lines get only their tile highlights plus a toast.
                if (IsCurrentScatterBucks == false && animatedSymbols == false)
                {
                    _paylinesHighlightPresenter.ShowWinline(line, _winLineCoinFormat, _showSymbolPaylineFrames, withLineColors, _incrementPaylinesDisplayId, _decrementPaylinesDisplayId);
                }
                else if (IsCurrentScatterBucks)
                {
                    _paylinesHighlightPresenter.ShowOnlyHighlightsOfWinline(line, 1f, false);
                    _waysToasterExecutor.ShowScatterBucksPay(line.WinValue);
                }
                else
                {
                    _waysToasterExecutor.ShowBonusRoundEnded();
                    _paylinesHighlightPresenter.ShowOnlyHighlightsOfWinline(line, 1f, false);
                }
            }

            // The line message is held back while a win tier presentation is showing.
            if (_winLineMessagePresenter != null && (_winTiersPresentation == null || !_winTiersPresentation.IsShowingWin))
            {
                _winLineMessagePresenter.Show(line);
            }

            if (_shouldShowMessage && line.WinCoordinates.Count() > 0)
            {
                var formatString = "";
                // Format arguments are {0} the formatted coins, {1} PaylineID and {2}
                // CalculatedWays; the ways format applies only when a line has more than one way.
                if (_withWaysMessageFormat && line.CalculatedWays > 1)
                {
                    formatString = _waysMessageFormat;
                }
                else
                {
                    formatString = IsCurrentScatterBucks ? _scatterBucksMessageFormat : _messageFormat;
                }

                var finalMessageString = string.Format(formatString, FormattingTools.FormatCoins(line.WinValue, _coinFormat), line.PaylineID, line.CalculatedWays);

                if (_withIconsOnMessage)
                {
                    // For symbol S the ways format is used, with {2} replaced by the number of S
                    // anywhere on the reel grid, and a single S icon is shown.
                    if (line.SymbolID == "S")
                    {
                        // SWILD basegame win message workaround
                        formatString = _waysMessageFormat;
                        int num = _spinDataProvider.GetReelGridSymbols().SelectMany(x => x).Count(x => x == line.SymbolID);
                        finalMessageString = string.Format(formatString, FormattingTools.FormatCoins(line.WinValue, _coinFormat), line.PaylineID, num);
                        _messageDisplayExecutor.ShowWithIcons(finalMessageString, _messageContainerId, new List<string> { "S" });
                    }
                    else
                    {
                        // One icon per distinct x: coordinates (0,1), (1,1), (2,0), (2,2) group
                        // under x values 0, 1 and 2, giving three icons of the line's symbol.
                        var winCoordsGroup = line.WinCoordinates.ToLookup(x => x.x, y => y.y);
                        var count = winCoordsGroup.Count;
                        var symbols = Enumerable.Range(0, count).Select(x => line.SymbolID).ToList();
                        _messageDisplayExecutor.ShowWithIcons(finalMessageString, _messageContainerId, symbols);
                    }
                }
                else
                {
                    // Without icons, the scatter bucks line goes to its own container and every
                    // other line to the normal one.
                    _messageDisplayExecutor.Show(finalMessageString, IsCurrentScatterBucks ? _scatterBucksMessageContainerId : _messageContainerId);
                }
            }

            // Advancing after the presenter call means the next callback picks up the following
            // line.
            AdvanceIndex();
        }

        private void AdvanceIndex()
        {
            // Example with three lines plus the scatter bucks line: LinesCount is 4, so the index
            // runs 0 to 3 and then wraps to 0.
            _currentIndex++;
            if (_currentIndex >= LinesCount)
            {
                _currentIndex = 0;
                _playWinLineSFX = false;
            }
        }

        /// <summary>
        /// With a single line the highlight completion may never fire again, unless that line is a
        /// skipped bonus line. In that case, or when every line was skipped and the loop has ended,
        /// the callback is invoked now; otherwise it waits for the highlight presenter to report
        /// completion.
        /// </summary>
        public void StopLooping(Action onStopComplete)
        {
            // Subscribers are notified before any state is cleared.
            WinlinesCompleted();
            if (_winLineVOs == null)
            {
                onStopComplete?.Invoke();
                return;
            }

            // These checks read CurrentLine and LinesCount, so they must run before _winLineVOs is
            // nulled below.
            if (_winLineVOs.Length == 1)
            {
                var line = CurrentLine;
                var animatedSymbols = _anticipationConfigVo.anticipationConfigurations.Any(ac => ac.Symbol == line.SymbolID);
                if (animatedSymbols && !_isHglightBonusLines)
                {
                    onStopComplete?.Invoke();
                }
                else
                {
                    _onStopComplete = onStopComplete;
                }
            }
            else if (_skippedCount >= LinesCount)
            {
                // Every line was being skipped, so no highlight is running that could deliver the
                // callback later.
                onStopComplete?.Invoke();
            }
            else
            {
                // A highlight is in progress; its completion calls AnimateNextLine, which finds
                // the arrays null and invokes this callback.
                _onStopComplete = onStopComplete;
            }

            _winLineVOs = null;
            _scatterBucksWinline = null;
            _playWinLineSFX = false;
            _isHglightBonusLines = false;

            _tileHighlightPresenter.Stop();

            if (_paylinesHighlightPresenter != null)
            {
                _paylinesHighlightPresenter.HideAll();
            }
            if (_winLineMessagePresenter != null)
            {
                _winLineMessagePresenter.Hide();
            }
        }

        private int LinesCount
        {
            // The scatter bucks line adds one slot ahead of the sorted lines.
            get { return _winLineVOs.Length + (UseScatterBucks ? 1 : 0); }
        }

        private bool UseScatterBucks
        {
            get
            {
                // Needs a line with coordinates and is off whenever bonus highlighting is on, so
                // in that mode the rotation holds only the sorted lines.
                return _scatterBucksWinline != null && _scatterBucksWinline.WinCoordinates != null &&
                       _scatterBucksWinline.WinCoordinates.Length > 0 && !_isHglightBonusLines;
            }
        }

        private bool IsCurrentScatterBucks
        {
            get { return UseScatterBucks && _currentIndex == 0; }
        }

        private WinLineVO CurrentLine
        {
            get
            {
                if (!UseScatterBucks) return _winLineVOs[_currentIndex];
                // Shifts by one so that slot 0 is the scatter bucks line.
                return !IsCurrentScatterBucks ? _winLineVOs[_currentIndex - 1] : _scatterBucksWinline;
            }
        }
    }
}
