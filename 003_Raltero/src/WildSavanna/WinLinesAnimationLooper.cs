/*
 * Cycles through a spin's win lines, highlighting one at a time and repeating until a stop is
 * requested. Each line starts the tile highlight with AnimateNextLine as its completion callback,
 * so the highlight presenter paces the loop. Per line it fires wild animation signals, notifies
 * listeners, plays each symbol's sound once, and shows the payline and message. StopLooping only
 * records the request; teardown runs on a later callback, once every line has shown at least once.
 * A non-null _winLineVOs marks a running loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Symbols;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Tiles.Masks;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    public class WinLinesAnimationLooper : IWinLinesAnimationLooper, IWinLinesAnimationLooperNotifier
    {
        /// <summary>
        /// Both events start with a no-op handler, so neither is ever without a subscriber.
        /// </summary>
        public event Action<WinLineVO> WinlineShown = (vo) => {};
        public event Action WinlinesCompleted = () => {};
        
        private readonly IAudioSources _audioSources;
        private readonly ITileAudioProvider _tileAudioProvider;
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IWinMessagePresenter _winLineMessagePresenter;
        private readonly IWinTiersPresentation _winTiersPresentation;
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly GameSymbolsSet _gameSymbolsSet;
        private readonly int _numberOfReels;

        /// <summary>
        /// Index of the next line to show; it wraps to 0 after the last line.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Full passes over the line list completed since StartLooping; a pending stop waits for at
        /// least one.
        /// </summary>
        private int _loopCounter;
        private bool _playWinLineSFX;
        private bool _stopRequested;
        
        /// <summary>
        /// Symbol ids whose sound has played. The set is cleared only when a stop completes, so
        /// each symbol's sound plays at most once until then, even over several passes.
        /// </summary>
        private HashSet<string> _soundsPlayList = new HashSet<string>();
        
        private Raltero.Slots.Services.SpinService.Data.WinLineVO[] _winLineVOs;
        private bool _withDarkOverlay;
        private bool _withIconsOnMessage;
        private bool _shouldShowMessage;
        private string _messageContainerId;
        private string _messageFormat;
        private Action _onStopComplete;
        private CoinFormat _coinFormat;
        private CoinFormat _winLineCoinFormat;
        private bool _withWaysMessageFormat;
        private string _waysMessageFormat;
        private SignalBus _signalBus;

        /// <summary>
        /// The four optional presenters are null when not bound; the payline, win-message and
        /// win-tiers ones are null-checked before use.
        /// </summary>
        public WinLinesAnimationLooper(ITileHighlightPresenter tileHighlightPresenter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAudioSources audioSources, ITileAudioProvider tileAudioProvider,
            ISpinDataProvider spinDataProvider, GameSymbolsSet gameSymbolsSet, 
            SignalBus signalBus,
            [Inject(Id = "NumberOfReels")] 
            int numberOfReels,
            [InjectOptional] IPaylinesHighlightPresenter paylinesHighlightPresenter = null,
            [InjectOptional] IMessageDisplayExecutor messageDisplayExecutor = null,
            [InjectOptional] IWinMessagePresenter winLineMessagePresenter = null,
            [InjectOptional] IWinTiersPresentation winTiersPresentation = null
        )
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _audioSources = audioSources;
            _tileAudioProvider = tileAudioProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _spinDataProvider = spinDataProvider;
            _gameSymbolsSet = gameSymbolsSet;
            _numberOfReels = numberOfReels;
            _paylinesHighlightPresenter = paylinesHighlightPresenter;
            _messageDisplayExecutor = messageDisplayExecutor;
            _winLineMessagePresenter = winLineMessagePresenter;
            _winTiersPresentation = winTiersPresentation;

            _signalBus = signalBus;
        }

        /// <summary>
        /// Keeps the display options for every later line, resets the index, pass count and stop
        /// flag, and shows the first line at once.
        /// </summary>
        public void StartLooping(Raltero.Slots.Services.SpinService.Data.WinLineVO[] winLineVOs, bool withDarkOverlay, bool withAudio, bool shouldShowMessage = false, 
            bool withIconsOnMessage= false, string messageContainerId = "", string messageFormat = "", CoinFormat coinFormat = CoinFormat.Commas, 
            bool withWaysMessageFormat = false, string waysMessageFormat = "", CoinFormat winLineCoinFormat = CoinFormat.Commas)
        {
            _playWinLineSFX = withAudio;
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

            Reset();
            AnimateNextLine();
        }

        /// <summary>
        /// WinlinesCompleted fires as soon as a stop of a running loop is requested, before the
        /// lines finish, and the callback is kept for teardown. If no loop runs or a stop is
        /// already pending, this caller's callback runs immediately.
        /// </summary>
        public void StopLooping(Action onStopComplete)
        {
            if (IsLooping() && !_stopRequested)
            {
                WinlinesCompleted?.Invoke();
                _onStopComplete = onStopComplete;
                _stopRequested = true;
            }
            else
            {
                onStopComplete?.Invoke();
            }
        }

        private void Reset()
        {
            _currentIndex = 0;
            _loopCounter = 0;
            _stopRequested = false;
        }

        private bool IsLooping()
        {
            return _winLineVOs != null;
        }

        private bool CanStopAnimation()
        {
            return _stopRequested && (_winLineVOs.Length == 0 || _loopCounter > 0);
        }

        private void AnimateNextLine()
        {
            if (CanStopAnimation())
            {
                // Teardown ends the wild animation, resets the sound list, stops the highlight and
                // hides the payline and message.
                _signalBus.Fire(new WildAnimationSignal(TileAnimation.STOP.GetEnumDescription(), null));
				_soundsPlayList.Clear();
                _tileHighlightPresenter.Stop();
                _paylinesHighlightPresenter?.HideAll();
                _winLineMessagePresenter?.Hide();

                // From here IsLooping is false.
                _winLineVOs = null;
                if (_onStopComplete != null)
                {
                    // The field is cleared before the call, so a StartLooping or StopLooping made
                    // from inside the callback finds no leftover callback.
                    var saveState = _onStopComplete;
                    _onStopComplete = null;
                    saveState();
                }

                return;
            }
            else
            {
                var winConfig = new TileHighlightConfigVO(
                    _winLineVOs[_currentIndex].WinCoordinates,
                    TileAnimation.WIN,
                    _withDarkOverlay);
                
                // On each line, listeners get a stop signal before the win signal for this line's
                // coordinates.
                _signalBus.Fire(new WildAnimationSignal(TileAnimation.STOP.GetEnumDescription(), null));
                
                _signalBus.Fire(new WildAnimationSignal(TileAnimation.WIN.GetEnumDescription(),
                    _winLineVOs[_currentIndex].WinCoordinates));
                
                // Highlight completion calls AnimateNextLine again, and that callback is what
                // moves the loop on.
                _tileHighlightPresenter.Start(winConfig, AnimateNextLine);
                
                var line = _winLineVOs[_currentIndex];

                WinlineShown?.Invoke(line);
                
                var symbolID = line.SymbolID;
                // Plays only when audio was requested and this symbol hasn't sounded since the
                // last stop.
                if (CanPlayLineSFX(symbolID))
                {
                    _audioSources.SoundEffects.PlayOneShot(_tileAudioProvider.GetAudioForSymbol(symbolID));
                    _soundsPlayList.Add(symbolID);
                }

                // Hides the previous line's payline before showing this one in the win-line coin
                // format.
                if (_paylinesHighlightPresenter != null)
                {
                    _paylinesHighlightPresenter.HideAll();
                    _paylinesHighlightPresenter.ShowWinline(line, _winLineCoinFormat);
                }

                // The win-tiers presentation is optional; when it is not bound, the message
                // presenter shows every line.
                if (_winLineMessagePresenter != null && (_winTiersPresentation == null || !_winTiersPresentation.IsShowingWin))
                    _winLineMessagePresenter.Show(line);
                
                if (_shouldShowMessage)
                {
                    var msgFormat = "";
                    int ways = CalculateWays(line);
                    // A ways count of 1 uses the plain format even when the ways format is
                    // enabled. In both formats, {0} is the formatted coins, {1} the payline id and
                    // {2} the ways.
                    if (_withWaysMessageFormat && ways > 1)
                    {
                        msgFormat = _waysMessageFormat;
                    }
                    else
                    {
                        msgFormat = _messageFormat;
                    }
					var msg = string.Format(msgFormat, line.WinValue.FormatCoins(_coinFormat), line.PaylineID, ways);
                    _messageDisplayExecutor.Clear(_messageContainerId);
                    
                    if(_withIconsOnMessage)
                    {
                        // For a scatter line S, the ways format is used whatever the flag, with
                        // {2} set to the count of S across the whole spin grid, and a single S
                        // icon is shown.
                        if(line.SymbolID == "S")
                        {
                            msgFormat = _waysMessageFormat;
                            var countsOfS = _spinDataProvider.GetReelGridSymbols()
                                .SelectMany(x => x)
                                .Count(x=> x == line.SymbolID);
                            
                            msg = string.Format(msgFormat, line.WinValue.FormatCoins(_coinFormat), line.PaylineID, countsOfS);
                            _messageDisplayExecutor.ShowWithIcons(msg, _messageContainerId, new List<string>() { "S" });
                        }
                        else
                        {
                            // Gives one icon per distinct reel x in the win coordinates; for
                            // example, coordinates on reels 0, 0, 1 and 2 give three icons.
                            var winCoordsByX = line.WinCoordinates.ToLookup(x=>x.x, y=>y.y);
                            var symbolList = Enumerable.Range(0, winCoordsByX.Count).Select(x=> line.SymbolID).ToList();
                            _messageDisplayExecutor.ShowWithIcons(msg, _messageContainerId, symbolList);
                        }
                    }
                    else
                    {
                        _messageDisplayExecutor.Show(msg, _messageContainerId);
                    }
                }
            }

            // Runs only after a line is shown; a stop returns above.
            AdvanceIndex();
        }

        /// <summary>
        /// Moving past the last line wraps to 0 and counts one full pass.
        /// </summary>
        private void AdvanceIndex()
        {
            _currentIndex++;
            if (_currentIndex >= _winLineVOs.Length)
            {
                _currentIndex = 0;
                _loopCounter++;
            }
        }

        /// <summary>
        /// For each reel, sums the Value in the base game, or otherwise the BonusValue, of the
        /// symbols under the win coordinates, then multiplies the sums of the reels that have any.
        /// For example, two coordinates on reel 0 and one on each of reels 1 and 2, all of value 1,
        /// give sums 2, 1, 1, 0, 0 and so 2 ways; no coordinates give 1.
        /// </summary>
        private int CalculateWays(Raltero.Slots.Services.SpinService.Data.WinLineVO winLine)
        {
            var reelSymbolCount = new int[_numberOfReels];
            int ways = 1; 

            foreach (var coordinate in winLine.WinCoordinates)
            {
                ITileView symbol = _visibleStoppedTilesModel.GetTileForCoord(coordinate);
                // The game mode is compared against the BASEGAME enum's name as a string.
                if (_spinDataProvider.GameState == GameModeEnum.BASEGAME.ToString())
                {
                    reelSymbolCount[(int)coordinate.x] += _gameSymbolsSet.SymbolsMap[symbol.SymbolId].Value;
                }
                else
                {
                    reelSymbolCount[(int)coordinate.x] += _gameSymbolsSet.SymbolsMap[symbol.SymbolId].BonusValue;
                }
            }

            foreach (var reelCount in reelSymbolCount)
            {
                // Reels with a zero sum are skipped so they don't zero the product.
                if (reelCount > 0)
                {
                    ways *= reelCount;
                }
            }
            
            return ways;
        }

        private bool CanPlayLineSFX(string symbolId)
        {
            return _playWinLineSFX && !_soundsPlayList.Contains(symbolId);
        }
    }
}
