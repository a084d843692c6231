/*
 * Shows win lines one at a time. For each line it shows a message with the formatted win value and
 * a row of icon ids, highlights the payline tiles and can play a sound, then waits for the tile
 * highlight presenter to call back before moving on. StartLooping copies the settings into fields
 * and starts the first line. _winLines and _currentIndex are the shared state, and StopLooping
 * nulls _winLines to halt the chain, because each AnimateNextLine call checks it first. Without
 * Loop the callback fires after the last highlight finishes; with Loop it fires right after the
 * first line starts, and the lines repeat until stopped.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.Wof10x.Paylines;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Audio;
using ModestTree;

namespace Raltero.Slots.Wof10x.CelebrationPhase
{
    public class Wof2x4xWinLineDetailsLooper : Wof2x4xIWinLineDetailsLooper
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly Wof2x4xIPaylineMapExecutor _paylineMapExecutor;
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
        /// Index of the next line to show. It is incremented after each line starts, so it equals
        /// Count once the last line's highlight has finished.
        /// </summary>
        private int _currentIndex;

        public Wof2x4xWinLineDetailsLooper(ITileHighlightPresenter tileHighlightPresenter,
                                     IMessageDisplayExecutor messageDisplayExecutor,
                                     IVisibleStoppedTilesModel visibleStoppedTilesModel,
                                     Wof2x4xIPaylineMapExecutor paylineMapExecutor,
                                     IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController)
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _messageDisplayExecutor = messageDisplayExecutor;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _paylineMapExecutor = paylineMapExecutor;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
        }
        
        public void StartLooping(Wof2x4xWinLinesDetailsVO winLinesDetailsVo, Action onComplete)
        {
            _winLines = winLinesDetailsVo.WinLines;
            _messageId = winLinesDetailsVo.MessageId;
            _messageFormat = winLinesDetailsVo.MessageFormat;
            _coinFormat = winLinesDetailsVo.CoinFormat;
            _anyId = winLinesDetailsVo.AnyId;
            _loop = winLinesDetailsVo.Loop;
            _sfxId = winLinesDetailsVo.SfxId;
            _onComplete = onComplete;

            // Resetting the index lets the same looper instance start again from the first line on
            // a later run.
            _currentIndex = 0;
            AnimateNextLine();
            
            // A looping run never reaches an end on its own, so the caller is released here
            // instead.
            if (_loop)
            {
                _onComplete();
            }
        }
        
        public void StopLooping()
        {
            // A null list means no run is active or it was already stopped, so a second call does
            // not stop the highlight presenter again.
            if (_winLines == null)
            {
                return;
            }
            
            // Clearing the list first makes any later AnimateNextLine callback return without
            // showing anything.
            _winLines = null;
            _tileHighlightPresenter.Stop();
        }
        
        private void AnimateNextLine()
        {
            if (_winLines == null)
            {
                return;
            }
            
            if (_currentIndex == _winLines.Count)
            {
                if (_loop)
                {
                    if (_winLines.Count == 0)
                    {
                        return;
                    }
                    _currentIndex = 0;
                }
                else
                {
                    _onComplete();
                    return;
                }
            }

            WinLineVO winLine = _winLines[_currentIndex];
            // The formatted win value is argument {0} of _messageFormat; a format that uses {1} or
            // higher makes string.Format throw FormatException.
            string message = string.Format(_messageFormat, winLine.WinValue.FormatCoins(_coinFormat));
            List<string> iconIds = GetIconIds(winLine);
			
            _messageDisplayExecutor.ShowWithIcons(message, _messageId, iconIds);
            TileHighlightConfigVO config = new TileHighlightConfigVO(GetPaylineCoordinates(winLine), TileAnimation.WIN, false, false, null);
            
            // Passing AnimateNextLine as the presenter's completion callback is what chains one
            // line to the next.
            _tileHighlightPresenter.Start(config, AnimateNextLine);
            
            // An empty sound id skips playback.
            if (!_sfxId.IsEmpty())
            {
                _animationDrivenAudioPlayerController.PlayOneShotClip(_sfxId);
            }

            _currentIndex++;
        }

        /// <summary>
        /// Builds the icon row. It adds the payline id first, then one entry per reel: the symbol
        /// id if any win coordinate has that reel's x, otherwise _anyId. Then it reverses the list.
        /// Example with 5 reels and wins on reels 0 to 2: [P, S, S, S, A, A] becomes [A, A, S, S,
        /// S, P].
        /// </summary>
        private List<string> GetIconIds(WinLineVO winLine)
        {
            List<string> iconIds = new List<string>();

            iconIds.Add(winLine.PaylineID);

            for (int x = 0; x < _visibleStoppedTilesModel.GetNumReels(); x++)
            {
                bool matching = false;

                foreach (UnityEngine.Vector2 coord in winLine.WinCoordinates)
                {
                    if (coord.x == x)
                    {
                        iconIds.Add(winLine.SymbolID);
                        matching = true;
                        break;
                    }
                }

                if (!matching)
                {
                    iconIds.Add(_anyId);
                }
            }

            iconIds.Reverse();
            return iconIds;
        }

        /// <summary>
        /// Turns the payline's row-per-reel array into (reel, row) vectors. Reels past the array's
        /// length keep the default (0, 0). Example: rows [1, 0, 2] with 3 reels give (0,1), (1,0),
        /// (2,2).
        /// </summary>
        private UnityEngine.Vector2[] GetPaylineCoordinates(WinLineVO winLine)
        {
            int[] paylineCoords = _paylineMapExecutor.GetPaylineCoords(winLine.PaylineID);
            UnityEngine.Vector2[] coords = new UnityEngine.Vector2[_visibleStoppedTilesModel.GetNumReels()];

            for (int x = 0; x < _visibleStoppedTilesModel.GetNumReels(); x++)
            {
                if (paylineCoords.Length > x)
                {
                    coords[x] = new UnityEngine.Vector2(x, paylineCoords[x]);
                }
            }

            return coords;
        }
    }
}
