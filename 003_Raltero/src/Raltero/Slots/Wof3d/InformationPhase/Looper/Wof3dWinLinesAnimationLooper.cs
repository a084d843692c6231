/*
 * Plays a slot round's win lines one after another: it highlights each line's tiles, undims its
 * symbols, shows its payline and a message, and plays a sound. StartLooping filters the lines by
 * symbol, turns the money wheel line and an optional envelope payout into lines, sorts by win
 * value, and starts the first line. Each line moves to the next through a callback: from the tile
 * highlight when it finishes, or from the ticker for an envelope line. Completion is reported at
 * once in loop mode, and otherwise after the last line or on skip. StopLooping clears the list,
 * and every later callback checks for that and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Slots.Wof3d.Symbols.Dimming;
using ModestTree;
using UnityEngine;

namespace Raltero.Slots.Wof3d.InformationPhase.Looper
{
    public class Wof3dWinLinesAnimationLooper : IWof3dWinLinesAnimationLooper
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        private readonly IAudioSources _audioSources;
        private readonly ITileAudioProvider _tileAudioProvider;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly IEnvelopeModel _envelopeModel;
        private readonly IMoneyWheelModel _moneyWheelModel;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private readonly ISymbolDimmingPresenter _symbolDimmingPresenter;
        private readonly ITicker _ticker;
        /// <summary>
        /// Null means no run is active; AnimateNextLine, WinLineCompleted and SkipRequested all
        /// check it, so callbacks still pending after a stop do nothing.
        /// </summary>
        private List<WinLineVO> _winLines;
        private Action _onComplete;
        /// <summary>
        /// Index of the next line to animate; it is already incremented while a line plays.
        /// </summary>
        private int _currentIndex;
        private String[] _symbolIds;
        private bool _withDarkOverlay;
        private string _moneyWheelSymbolId;
        private bool _showMoneyWheelWinOnPayline;
        private string _moneyWheelPaylineText;
        private CoinFormat _paylineCoinFormat;
        private bool _includeEnvelopePayout;
        private bool _showInformationMessages;
        private string _messageId;
        private string _defaultWinMessageFormat;
        private string _envelopeWinMessageFormat;
        private string _moneyWheelWinMessageFormat;
        private CoinFormat _messageCoinFormat;
        private bool _loop;
        private string _defaultSfxId;
        private bool _playCustomsSfx;
        private float _envelopeTime;
        private string _symbolDimmingParameter;
        /// <summary>
        /// Becomes true once a custom clip has played and is reset only by StartLooping, which
        /// mutes every later line of the run.
        /// </summary>
        private bool _audioPlaying;
        /// <summary>
        /// The events start with empty handlers, so they can be raised without null checks.
        /// </summary>
        public event Action<WinLineVO> OnWinLineCalled = a => { };
        public event Action<WinLineVO> OnWinLineCompleted = a => { };
        public event Action OnWinLinesCompleted = () => { };

        public Wof3dWinLinesAnimationLooper(ITileHighlightPresenter tileHighlightPresenter,
            IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController,
            IAudioSources audioSources, ITileAudioProvider tileAudioProvider, IWinSequenceModel winSequenceModel,
            IEnvelopeModel envelopeModel, IMoneyWheelModel moneyWheelModel,
            IMessageDisplayExecutor messageDisplayExecutor, IPaylinesHighlightPresenter paylinesHighlightPresenter,
            ISymbolDimmingPresenter symbolDimmingPresenter, ITicker ticker)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
            _audioSources = audioSources;
            _tileAudioProvider = tileAudioProvider;
            _winSequenceModel = winSequenceModel;
            _envelopeModel = envelopeModel;
            _moneyWheelModel = moneyWheelModel;
            _messageDisplayExecutor = messageDisplayExecutor;
            _paylinesHighlightPresenter = paylinesHighlightPresenter;
            _symbolDimmingPresenter = symbolDimmingPresenter;
            _ticker = ticker;
            // The subscription lasts for the looper's lifetime; whether a skip acts depends on the
            // state of the current run.
            _winSequenceModel.SkipEvent += SkipRequested;
        }

        public void StartLooping(Wof3dWinLinesDetailsVO winLinesDetailsVo, Action onComplete)
        {
            // The comma- or combination-style string becomes the array used by FilterWinLines.
            _symbolIds = SymbolCombinationParser.GetSymbolsPerCombination(winLinesDetailsVo.SymbolIds);
            _withDarkOverlay = winLinesDetailsVo.WithDarkOverlay;
            _moneyWheelSymbolId = winLinesDetailsVo.MoneyWheelSymbolId;
            _showMoneyWheelWinOnPayline = winLinesDetailsVo.ShowMoneyWheelWinOnPayline;
            _moneyWheelPaylineText = winLinesDetailsVo.MoneyWheelPaylineText;
            _paylineCoinFormat = winLinesDetailsVo.PaylineCoinFormat;
            _includeEnvelopePayout = winLinesDetailsVo.IncludeEnvelopePayout;
            _showInformationMessages = winLinesDetailsVo.ShowInformationMessages;
            _messageId = winLinesDetailsVo.MessageId;
            _defaultWinMessageFormat = winLinesDetailsVo.DefaultWinMessageFormat;
            _envelopeWinMessageFormat = winLinesDetailsVo.EnvelopeWinMessageFormat;
            _moneyWheelWinMessageFormat = winLinesDetailsVo.MoneyWheelWinMessageFormat;
            _messageCoinFormat = winLinesDetailsVo.MessageCoinFormat;
            _loop = winLinesDetailsVo.Loop;
            _defaultSfxId = winLinesDetailsVo.DefaultSfxId;
            _playCustomsSfx = winLinesDetailsVo.PlayCustomSfx;
            _envelopeTime = winLinesDetailsVo.EnvelopeTime;
            _symbolDimmingParameter = winLinesDetailsVo.SymbolDimmingParameter;
            _onComplete = onComplete;
            // Resetting the index and audio flag here lets the same looper instance be reused for
            // every round.
            _currentIndex = 0;
            _audioPlaying = false;
            _winLines = FilterWinLines(winLinesDetailsVo.WinLines, _symbolIds);
            // Money wheel first and envelope second: each sorts by WinValue, and the stable sort
            // keeps equal values in insertion order.
            AddMoneyWheelPayout();
            AddEnvelopePayout();
            // Nothing matched and no payouts were added, so completion is reported without any
            // highlight.
            if (_winLines.IsEmpty())
            {
                OnWinLinesCompleted();
                _onComplete();
                return;
            }

            AnimateNextLine();

            // In loop mode the first line is already playing when completion is reported; the
            // lines keep cycling until StopLooping.
            if (_loop)
            {
                OnWinLinesCompleted();
                _onComplete();
            }
        }

        public void StopLooping()
        {
            // Presenters are reset only when a run is active, so a repeated stop does not call
            // them again.
            if (_winLines != null)
            {
                _tileHighlightPresenter.Stop();
                _paylinesHighlightPresenter.HideAll();
                _symbolDimmingPresenter.DimAllSymbols(_symbolDimmingParameter, false);
            }
            _winLines = null;
        }

        private void SkipRequested(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // Skip applies only to a non-looping run that is still playing; a looping run
            // completes at start, so a skip there would report completion twice.
            if (!_loop && _winLines != null && !_winLines.IsEmpty())
            {
                StopLooping();
                OnWinLinesCompleted();
                _onComplete();
            }
        }

        private void AnimateNextLine()
        {
            if (_winLines == null)
            {
                return;
            }

            // Reaching the end either wraps to the first line in loop mode or tears down the run
            // and reports completion once.
            if (_currentIndex == _winLines.Count)
            {
                if (_loop)
                {
                    _currentIndex = 0;
                }
                else
                {
                    _paylinesHighlightPresenter.HideAll();
                    _symbolDimmingPresenter.DimAllSymbols(_symbolDimmingParameter, false);
                    _winLines = null;
                    OnWinLinesCompleted();
                    _onComplete();
                    return;
                }
            }

            // Dims every symbol first so that only the current line's symbols are lit after the
            // next call.
            _symbolDimmingPresenter.DimAllSymbols(_symbolDimmingParameter, true);
            var winLine = _winLines[_currentIndex];
            _currentIndex++;

            // A line with no coordinates has no tiles to highlight, so a timer drives the next
            // step instead of the highlight callback, and OnWinLineCompleted is not raised for it.
            if (IsEnvelopeLine(winLine))
            {
                WaitForEnvelope();
            }
            else
            {
                _symbolDimmingPresenter.DimSymbols(winLine.WinCoordinates, _symbolDimmingParameter, false);
                _tileHighlightPresenter.Start(new TileHighlightConfigVO(winLine.WinCoordinates,
                    TileAnimation.WIN, _withDarkOverlay), WinLineCompleted);
            }

            // These run right after the highlight or timer starts, for envelope lines too.
            ShowInformationMessage(winLine);
            ShowPayline(winLine);
            PlaySfx(winLine);
            OnWinLineCalled(winLine);
        }

        /// <summary>
        /// Callback from the tile highlight when a line's animation ends; it reports that line and
        /// then starts the next one.
        /// </summary>
        private void WinLineCompleted()
        {
            if (_winLines != null)
            {
                // The index already points past the finished line, so the finished line is the one
                // before it.
                OnWinLineCompleted(_winLines[_currentIndex - 1]);
            }

            AnimateNextLine();
        }

        /// <summary>
        /// Keeps the input order and any duplicates; a line whose symbol is not listed is dropped,
        /// even the money wheel or a zero-coordinate line.
        /// </summary>
        private List<WinLineVO> FilterWinLines(List<WinLineVO> winLines, string[] symbolIds)
        {
            var filteredWinLines = new List<WinLineVO>();
            foreach (var winLine in winLines)
            {
                if (symbolIds.Contains(winLine.SymbolID))
                {
                    filteredWinLines.Add(winLine);
                }
            }

            return filteredWinLines;
        }

        private void AddMoneyWheelPayout()
        {
            WinLineVO moneyWheelWinLine = null;
            // Only the first line with the money wheel symbol is replaced; any later ones keep
            // their own values.
            foreach (var winLine in _winLines)
            {
                if (winLine.SymbolID == _moneyWheelSymbolId)
                {
                    moneyWheelWinLine = winLine;
                    break;
                }
            }

            if (moneyWheelWinLine != null)
            {
                _winLines.Remove(moneyWheelWinLine);
                // The new line keeps the symbol, payline, coordinates and ways of the old one, but
                // its WinValue is the wheel payout. The sort then moves it by that value, for
                // example lines of 50 and a wheel paying 500 play as 50, then 500.
                _winLines.Add(new WinLineVO(moneyWheelWinLine.SymbolID, moneyWheelWinLine.PaylineID,
                    moneyWheelWinLine.WinCoordinates, _moneyWheelModel.Payout, moneyWheelWinLine.Ways, 
                    1, false));
                _winLines = _winLines.OrderBy(winLine => winLine.WinValue).ToList();
            }
        }

        private void AddEnvelopePayout()
        {
            // A wild bonus suppresses the envelope line even when the envelope payout is included.
            if (_includeEnvelopePayout && _envelopeModel.HasEnvelope && !_envelopeModel.HasWildBonus)
            {
                // Empty coordinates mark this as the envelope line for IsEnvelopeLine, and the
                // empty payline ID makes ShowPayline draw nothing for it.
                _winLines.Add(new WinLineVO(string.Empty, string.Empty,
                    new Vector2[] { }, _envelopeModel.Payout, 0, 1, false));
                _winLines = _winLines.OrderBy(winLine => winLine.WinValue).ToList();
            }
        }

        private void ShowPayline(WinLineVO winLine)
        {
            // Hides the previous line's payline first, so at most one payline is visible at a
            // time.
            _paylinesHighlightPresenter.HideAll();
            if (winLine.PaylineID != string.Empty)
            {
                if (winLine.SymbolID == _moneyWheelSymbolId && !_showMoneyWheelWinOnPayline)
                {
                    _paylinesHighlightPresenter.ShowWinLine(winLine, _moneyWheelPaylineText);
                }
                else
                {
                    _paylinesHighlightPresenter.ShowWinline(winLine, _paylineCoinFormat);
                }
            }
        }

        private void ShowInformationMessage(WinLineVO winLine)
        {
            if (_showInformationMessages)
            {
                string message;
                // The envelope check comes first, so a zero-coordinate line always gets the
                // envelope format, whatever its symbol.
                if (IsEnvelopeLine(winLine))
                {
                    message = String.Format(_envelopeWinMessageFormat,
                        FormattingTools.FormatCoins(winLine.WinValue, _messageCoinFormat));
                }
                else if (IsWheelLine(winLine))
                {
                    // Uses the model's payout directly rather than the line's WinValue, though
                    // AddMoneyWheelPayout set both to the same value.
                    message = String.Format(_moneyWheelWinMessageFormat,
                        FormattingTools.FormatCoins(_moneyWheelModel.Payout, _messageCoinFormat));
                }
                else
                {
                    // For example, a format of "{0} on {1}" with payline "l5" shows the formatted
                    // coins followed by "on L5".
                    message = String.Format(_defaultWinMessageFormat,
                        FormattingTools.FormatCoins(winLine.WinValue, _messageCoinFormat), winLine.PaylineID.ToUpper());
                }
                _messageDisplayExecutor.Show(message, _messageId);
            }
        }

        private void PlaySfx(WinLineVO winLine)
        {
            if (!_audioPlaying)
            {
                AudioClip audioClip = _tileAudioProvider.GetAudioForSymbol(winLine.SymbolID);
                // A custom clip needs the flag, a clip for the symbol and more than three
                // coordinates. Otherwise the default effect plays, on every line, until a custom
                // clip has played.
                if (_playCustomsSfx && audioClip != null && winLine.WinCoordinates.Length > 3)
                {
                    _audioPlaying = true;
                    _audioSources.SoundEffects.PlayOneShot(audioClip);
                }
                else if (_defaultSfxId != string.Empty)
                {
                    _animationDrivenAudioPlayerController.PlayOneShotClip(_defaultSfxId);
                }
            }
        }

        private bool IsEnvelopeLine(WinLineVO winLine)
        {
            return winLine.WinCoordinates.Length == 0;
        }

        private bool IsWheelLine(WinLineVO winLine)
        {
            return winLine.SymbolID == _moneyWheelSymbolId;
        }

        /// <summary>
        /// With a zero or negative time, the next line starts on the next tick.
        /// Otherwise the handler unsubscribes itself from the ticker and the timer before moving
        /// on.
        /// </summary>
        private void WaitForEnvelope()
        {
            if (_envelopeTime <= 0)
            {
                Action<float> nextTick = null;
                // The handler is declared before it is assigned so the lambda can remove itself
                // from the ticker after firing once.
                nextTick = f =>
                {
                    _ticker.SecondsTicked -= nextTick;
                    AnimateNextLine();
                };
                _ticker.SecondsTicked += nextTick;
                return;
            }

            // A fresh timer per envelope line; the ticker advances it through Update until it
            // raises Completed.
            var timer = new TimerTween(_envelopeTime);
            Action<float> waitForEnvelope = null;
            waitForEnvelope = f =>
            {
                // Both subscriptions are removed before moving on, so the timer is dropped and
                // cannot fire again on a later line.
                _ticker.SecondsTicked -= timer.Update;
                timer.Completed -= waitForEnvelope;
                AnimateNextLine();
            };

            timer.Completed += waitForEnvelope;
            _ticker.SecondsTicked += timer.Update;
        }
    }
}
