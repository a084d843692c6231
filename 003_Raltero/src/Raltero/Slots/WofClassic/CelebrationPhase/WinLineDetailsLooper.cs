/*
 * Cycles through win lines one at a time. For each line it shows a formatted message with a row of
 * icons, highlights the line's tiles and optionally plays a sound, then moves on when the
 * highlight presenter calls back. StartLooping stores the settings and shows the first line.
 * StopLooping clears the list, which turns any pending callback into a no-op. Without looping, the
 * completion callback fires after the last line; with looping, it fires at once and the lines
 * repeat until stopped.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WofClassic.Paylines;
using ModestTree;
using UnityEngine;


namespace Raltero.Slots.WofClassic.CelebrationPhase
{
    public class WinLineDetailsLooper: IWinLineDetailsLooper
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IPaylineMapExecutor _paylineMapExecutor;
        private readonly IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;

        private List<WinLineVO> _winLines;
        private string _messageId;
        private string _messageFormat;
        private CoinFormat _coinFormat;
        private string _anyId;
        private bool _loop;
        private string _sfxId;
        private Action _onComplete;

        /// <summary>
        /// Index of the next line to show; it is advanced after each line is shown and wrapped to 0
        /// when looping.
        /// </summary>
        private int _currentIndex;

        public WinLineDetailsLooper(ITileHighlightPresenter tileHighlightPresenter, IMessageDisplayExecutor messageDisplayExecutor, IVisibleStoppedTilesModel visibleStoppedTilesModel, IPaylineMapExecutor paylineMapExecutor, IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _messageDisplayExecutor = messageDisplayExecutor;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _paylineMapExecutor = paylineMapExecutor;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
        }

        public void StartLooping(WinLinesDetailsVO winLinesDetailsVo, Action onComplete)
        {
            _winLines = winLinesDetailsVo.WinLines;
            _messageId = winLinesDetailsVo.MessageId;
            _messageFormat = winLinesDetailsVo.MessageFormat;
            _coinFormat = winLinesDetailsVo.CoinFormat;
            _anyId = winLinesDetailsVo.AnyId;
            _loop = winLinesDetailsVo.Loop;
            _sfxId = winLinesDetailsVo.SfxId;
            _onComplete = onComplete;
            
            _currentIndex = 0;
            AnimateNextLine();

            // With looping on, the caller is released right away, since a looping run never
            // reaches the non-looping end branch.
            if (_loop) { _onComplete(); }
        }

        public void StopLooping()
        {
            if (_winLines == null) { return; }
            
            // Nulling the list is the stop signal checked at the top of AnimateNextLine; the early
            // return above makes repeated stops harmless.
            _winLines = null;
            _tileHighlightPresenter.Stop();
        }

        private void AnimateNextLine()
        {
            if (_winLines == null) { return; }
            
            // An empty list with loop off completes immediately; with loop on it shows nothing.
            if (_currentIndex == _winLines.Count)
            {
                if (_loop)
                {
                    // Wrapping an empty list to 0 would index past its end, so the method returns
                    // here without calling back.
                    if (_winLines.Count == 0) { return; }
                    _currentIndex = 0;
                }
                else
                {
                    _onComplete();
                    return;
                }
            }
            
            var winLine = _winLines[_currentIndex];
            // _messageFormat gets a single argument, the line's win value formatted per
            // _coinFormat, so only {0} may appear in it.
            var message = string.Format(_messageFormat, FormattingTools.FormatCoins(winLine.WinValue, _coinFormat));
            var iconIds = GetIconIds(winLine);
            _messageDisplayExecutor.ShowWithIcons(message, _messageId, iconIds);

            var tileHighlightConfigVo = new TileHighlightConfigVO(GetPaylineCoordinates(winLine), TileAnimation.WIN);
            // AnimateNextLine is handed to Start as the callback, which is what chains one line to
            // the next.
            _tileHighlightPresenter.Start(tileHighlightConfigVo, AnimateNextLine);

            // A sound is played only when the id is not empty.
            if (!_sfxId.IsEmpty())
            {
                _animationDrivenAudioPlayerController.PlayOneShotClip(_sfxId);
            }
            
            _currentIndex++;
        }

        private List<string> GetIconIds(WinLineVO winLine)
        {
            var result = new List<string>();

            result.Add(winLine.PaylineID);
            
            // Each reel contributes one icon: the winning symbol if any win coordinate lies on
            // that reel, otherwise the any id.
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                var hasWin = false;
                foreach (var coordinate in winLine.WinCoordinates)
                {
                    if (coordinate.x == i)
                    {
                        result.Add(winLine.SymbolID);
                        hasWin = true;
                        break;
                    }
                }

                if (!hasWin)
                {
                    result.Add(_anyId);
                }
            }

            // Reversing puts the reels from last to first, followed by the payline id. For
            // example, with 3 reels and wins on reels 0 and 1, [payline, symbol, symbol, any]
            // becomes [any, symbol, symbol, payline].
            result.Reverse();
            return result;
        }

        private Vector2[] GetPaylineCoordinates(WinLineVO winLine)
        {
            var payline = _paylineMapExecutor.GetPaylineCoords(winLine.PaylineID);
            var result = new Vector2[_visibleStoppedTilesModel.GetNumReels()];
            for (int i = 0; i < _visibleStoppedTilesModel.GetNumReels(); i++)
            {
                // Reels beyond the payline's length keep the default zero vector.
                if (payline.Length > i)
                {
                    result[i] = new Vector2(i, payline[i]);
                }
            }
            return result;
        }
    }
}
