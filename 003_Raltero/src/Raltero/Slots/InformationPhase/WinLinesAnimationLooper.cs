/*
 * Cycles through win lines one at a time: each line's tile highlight is started with
 * AnimateNextLine as its completion callback, so the tile highlight presenter drives the loop
 * until StopLooping clears the line array. For each line shown it raises WinlineShown, may play a
 * symbol sound during the first pass, updates the optional payline and win message presenters, and
 * can write a formatted message to a display container. StopLooping raises WinlinesCompleted,
 * nulls the array and stops the highlight; the next call into AnimateNextLine sees the null array
 * and runs the stored stop callback once. Init must have run before StartLooping, which reads the
 * token fairy model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Animation;
using Raltero.Slots.Animation.EditorTime.Looping.Audio;
using Raltero.Slots.Audio;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.InformationPhase
{
    public class WinLinesAnimationLooper : IWinLinesAnimationLooper, IWinLinesAnimationLooperNotifier
    {
        /// <summary>
        /// Both events start with empty handlers, so they can be raised without subscribers or null
        /// checks.
        /// </summary>
        public event Action<WinLineVO> WinlineShown = (vo) => { };
        public event Action WinlinesCompleted = () => { };
        /// <summary>
        /// Index of the line to show next; wraps back to 0 after the last line.
        /// </summary>
        private int _currentIndex = 0;
        /// <summary>
        /// Stays true only for the first full pass through the lines.
        /// </summary>
        private bool _playWinLineSFX;
        private bool _withDarkOverlay;
        private WinLineVO[] _winLineVOs;
        private bool _withIconsOnMessage;
        private bool _shouldShowMessage;
        private string _messageContainerId;
        private string _messageFormat;
        /// <summary>
        /// Kept from StopLooping until the next AnimateNextLine call runs it.
        /// </summary>
        private Action _onStopComplete;
        private CoinFormat _coinFormat;
        private CoinFormat _winLineCoinFormat;
        private readonly IAudioSources _audioSources;
        private readonly ITileAudioProvider _tileAudioProvider;
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private bool _withWaysMessageFormat;
        private string _waysMessageFormat;
        private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IWinMessagePresenter _winLineMessagePresenter;
        private readonly IWinTiersPresentation _winTiersPresentation;
        private readonly ISpinDataProvider _spinDataProvider;
        private TokenFairyAwardModel _tokenFairyModel;

        /// <summary>
        /// Zenject method injection after construction; StartLooping reads _tokenFairyModel, so
        /// this must have run first.
        /// </summary>
        [Inject]
        private void Init(TokenFairyAwardModel tokenFairyModel)
        {
            _tokenFairyModel = tokenFairyModel;
        }
        
        /// <summary>
        /// The last four parameters may be null when not bound; the payline and win message
        /// presenters are checked before each use.
        /// </summary>
        public WinLinesAnimationLooper(ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources,
            ITileAudioProvider tileAudioProvider,
            ISpinDataProvider spinDataProvider,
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
        }

        public void StartLooping(
            WinLineVO[] winLineVOs,
            bool withDarkOverlay,
            bool withAudio,
            bool shouldShowMessage = false,
            bool withIconsOnMessage = false,
            string messageContainerId = "",
            string messageFormat = "",
            CoinFormat coinFormat = CoinFormat.Commas,
            bool withWaysMessageFormat = false,
            string waysMessageFormat = "",
            CoinFormat winLineCoinFormat = CoinFormat.Commas)
        {

            // While the MTF token award is available the call does nothing: no settings are stored
            // and no line is animated. Otherwise winLineVOs needs at least one line, because
            // AnimateNextLine indexes it at once.
            if (!_tokenFairyModel.IsMTFTokenAwardAvailable())
            {
            _playWinLineSFX = withAudio;
            _currentIndex = 0;
            _winLineVOs = winLineVOs;
            _withDarkOverlay = withDarkOverlay;
            _shouldShowMessage = shouldShowMessage;
            _withIconsOnMessage = withIconsOnMessage;
            _messageContainerId = messageContainerId;
            _messageFormat = messageFormat;
            _coinFormat = coinFormat;
            _winLineCoinFormat = winLineCoinFormat;
            _withWaysMessageFormat = withWaysMessageFormat;
            _waysMessageFormat = waysMessageFormat;
            AnimateNextLine();
            }
        }

        private void AnimateNextLine()
        {
            // A null array means StopLooping has run, so the loop ends here instead of starting
            // another highlight.
            if (_winLineVOs == null)
            {
                if (_onStopComplete != null)
                {
                    // The field is cleared before invoking, so the callback runs once even if it
                    // starts or stops looping again.
                    var handler = _onStopComplete;
                    _onStopComplete = null;
                    handler();
                }
                return;
            }
            
            // Passing AnimateNextLine as the completion callback is what keeps the loop going
            // after each highlight ends.
            var tileHighlightConfig
                = new TileHighlightConfigVO(_winLineVOs[_currentIndex].WinCoordinates, TileAnimation.WIN, _withDarkOverlay);

            _tileHighlightPresenter.Start(tileHighlightConfig, AnimateNextLine);
            var line = _winLineVOs[_currentIndex];
            WinlineShown(line);
            if (_playWinLineSFX)
            {
                // Starts with the line's symbol; the first tile at the win coordinates whose
                // symbol differs replaces it. For a line of symbol A over tiles A, W, A, the sound
                // for W plays.
                var currentSymbolId = line.SymbolID;
                var tilesForCoords = _visibleStoppedTilesModel.GetTilesForCoords(line.WinCoordinates);
                foreach (var tileView in tilesForCoords)
                {
                    if (tileView.SymbolId != currentSymbolId)
                    {
                        currentSymbolId = tileView.SymbolId;
                        break;
                    }
                }
                
                _audioSources.SoundEffects.PlayOneShot(_tileAudioProvider.GetAudioForSymbol(currentSymbolId));
            }

            if (_paylinesHighlightPresenter != null)
            {
                // All paylines are hidden first, so only the current line stays visible.
                _paylinesHighlightPresenter.HideAll();
                _paylinesHighlightPresenter.ShowWinline(line, _winLineCoinFormat);
            }

            // The win tiers presentation is optional; when it is not bound, the message presenter
            // shows every line.
            if (_winLineMessagePresenter != null && (_winTiersPresentation == null || !_winTiersPresentation.IsShowingWin))
            {
                _winLineMessagePresenter.Show(line);
            }

            if (_shouldShowMessage)
            {
                string format = "";

                // The ways format is used only when enabled and the line has more than one way: 3
                // ways picks it, 1 way picks the standard format.
                if (_withWaysMessageFormat && line.CalculatedWays > 1)
                {
                    format = _waysMessageFormat;
                }
                else
                {
                    format = _messageFormat;
                }
                
                // Format arguments: {0} the formatted win value, {1} the payline id, {2} the
                // calculated ways.
                var message =
                    string.Format(format, line.WinValue.FormatCoins(_coinFormat), line.PaylineID, line.CalculatedWays);

                if (_withIconsOnMessage)
                {
                    // For symbol "S" the message is rebuilt with the ways format whatever the ways
                    // flag says, with {2} set to the count of "S" symbols across the whole reel
                    // grid, and one icon is shown.
                    if (line.SymbolID == "S")
                    {
                        format = _waysMessageFormat;
                        
                        var wildsCount =
                            _spinDataProvider.GetReelGridSymbols().SelectMany(x => x).Count(x => x == line.SymbolID);

                        message =
                            string.Format(format, line.WinValue.FormatCoins(_coinFormat), line.PaylineID, wildsCount);
                        
                        _messageDisplayExecutor.ShowWithIcons(message, _messageContainerId, new List<string> {line.SymbolID});
                    }
                    else
                    {
                        // Win coordinates are grouped by x, and one icon of the line symbol is
                        // added per distinct x: (0,1), (1,1), (2,0) give three icons, while (0,0),
                        // (0,1), (1,0) give two.
                        var grouped = line.WinCoordinates.ToLookup(x => x.x, y => y.y);

                        var symbols = Enumerable.Range(0, grouped.Count).Select(x => line.SymbolID).ToList();
                        
                        _messageDisplayExecutor.ShowWithIcons(message, _messageContainerId, symbols);
                    }
                }
                else 
                {
                    _messageDisplayExecutor.Show(message, _messageContainerId);
                }
            }

            // The index moves after the highlight has started, so the next callback shows the
            // following line.
            AdvanceIndex();
        }

        private void AdvanceIndex()
        {
            // With 3 lines the order is 0, 1, 2, then back to 0 with sound turned off, so symbol
            // sounds play only on the first pass.
            _currentIndex++;
            if (_currentIndex >= _winLineVOs.Length)
            {
                _currentIndex = 0;
                _playWinLineSFX = false;
            }
        }

        public void StopLooping(Action onStopComplete)
        {
            // Raised on every call, even when nothing is looping.
            WinlinesCompleted();
            
            // With nothing looping, the callback runs at once, because no highlight callback will
            // come to run it.
            if (_winLineVOs == null)
            {
                onStopComplete?.Invoke();
                return;
            }
            
            // The null array is the signal AnimateNextLine checks; the stored callback runs when
            // the highlight presenter next calls AnimateNextLine.
            _winLineVOs = null;
            _playWinLineSFX = false;
            _onStopComplete = onStopComplete;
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
    }
}
