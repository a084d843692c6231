/*
 * Cycles through a list of win highlights one at a time, repeating from the first after the last,
 * until Stop is called. For each entry, SendNextWinLine starts a tile animation and a background
 * highlight, and may show a status message and a line indicator. The next entry is sent only after
 * both the tile callback and the background Completed event have set their flags. Stop marks the
 * loop as stopped and tears down the current entry. Once both flags are set, the loop
 * unsubscribes, drops its list and raises StopCompleted instead of advancing.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils
{
    public class WinHighlightStepperLooper : IWinHighlightStepperLooper, IDisposable
    {
        private readonly ITileHighlightPresenter _tileHighlightPresenter;
        private readonly IBackgroundHighlightStepperExecutor _backgroundHighlightStepperExecutor;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;
        private readonly ILineIndicatorStepperExecutor _lineIndicatorStepperExecutor;

        public event Action StopCompleted;

        /// <summary>
        /// Entries in display order. The cursor below wraps around, so the list is walked as a
        /// ring.
        /// </summary>
        private LinkedList<WinHighlightStepperLooperVO> _winLines;
        /// <summary>
        /// The entry to send next, not the one on screen, because SendNextWinLine advances it right
        /// after showing an entry.
        /// </summary>
        private LinkedListNode<WinHighlightStepperLooperVO> _currentWinline;
        /// <summary>
        /// Set by Stop and cleared on each SendNextWinLine. It decides whether a finished entry
        /// leads to the next entry or to StopCompleted.
        /// </summary>
        private bool _stopped;

        private bool _currentBackgroundHighlightCompleted;
        private bool _currentTileHighlightCompleted;

        public WinHighlightStepperLooper(
            ITileHighlightPresenter tileHighlightPresenter,
            IBackgroundHighlightStepperExecutor backgroundHighlightStepperExecutor,
            IMessageDisplayExecutor messageDisplayExecutor,
            ILineIndicatorStepperExecutor lineIndicatorStepperExecutor
            )
        {
            _tileHighlightPresenter = tileHighlightPresenter;
            _backgroundHighlightStepperExecutor = backgroundHighlightStepperExecutor;
            _messageDisplayExecutor = messageDisplayExecutor;
            _lineIndicatorStepperExecutor = lineIndicatorStepperExecutor;
        }

        public void Start(List<WinHighlightStepperLooperVO> winHighlightStepperLooperVos)
        {
            // This subscription lasts for the whole loop and is removed only in OnStopCompleted.
            _backgroundHighlightStepperExecutor.Completed += OnBackgroundHighlightCompleted;
            _winLines = new LinkedList<WinHighlightStepperLooperVO>(winHighlightStepperLooperVos);
            _currentWinline = _winLines.First;
            SendNextWinLine();
        }

        private void SendNextWinLine()
        {
            TileHighlightConfigVO tileHighlightConfigVO = new TileHighlightConfigVO(
                _currentWinline.Value.WinCoords, _currentWinline.Value.TileAnimation);
            BackgroundHighlightStepperVO backgroundHighlightStepperVO = new BackgroundHighlightStepperVO(
                _currentWinline.Value.BinaryWinline,
                _currentWinline.Value.ShouldBlink);
            // Flags are cleared before the presenters start, since a presenter may call back
            // during Start and set its flag at once.
            _stopped = false;
            _currentBackgroundHighlightCompleted = false;
            _currentTileHighlightCompleted = false;
            _tileHighlightPresenter.Start(tileHighlightConfigVO, OnTileHighlightCompleted);
            _backgroundHighlightStepperExecutor.HighlightWinLine(backgroundHighlightStepperVO);

            if (!string.IsNullOrEmpty(_currentWinline.Value.MessageId))
            {
                _messageDisplayExecutor.Show(_currentWinline.Value.Message, _currentWinline.Value.MessageId);
            }

            if (_currentWinline.Value.HasWinlinesLineIndicator())
            {
                _lineIndicatorStepperExecutor.IndicateWinline(_currentWinline.Value.BinaryWinlineForLineIndicator);
            }

            // Wraps to the first entry after the last, so with a single entry the same entry is
            // shown again each round.
            _currentWinline = _currentWinline.Next ?? _winLines.First;
        }

        private void OnTileHighlightCompleted()
        {
            _currentTileHighlightCompleted = true;
            OnWinLineCompleted();
        }

        private void OnBackgroundHighlightCompleted()
        {
            _currentBackgroundHighlightCompleted = true;
            OnWinLineCompleted();
        }

        private void OnWinLineCompleted()
        {
            if (_currentTileHighlightCompleted && _currentBackgroundHighlightCompleted)
            {
                if (_stopped)
                {
                    OnStopCompleted();
                }
                else
                {
                    // The finished entry's presenters, message and indicator are cleared before
                    // the next entry is shown.
                    StopAndClearElements();
                    SendNextWinLine();
                }
            }
        }
        
        
        public void Stop()
        {
            _stopped = true;
            // If both flags are already set, no completion callback is left to arrive, so the stop
            // finishes right away instead of waiting.
            if( _currentTileHighlightCompleted && _currentBackgroundHighlightCompleted ) 
            {
                OnStopCompleted();
                return;
            }
            // Otherwise the presenters are stopped, and OnStopCompleted runs later from
            // OnWinLineCompleted once both completion callbacks have arrived.
            StopAndClearElements();
        }

        private void StopAndClearElements()
        {
            _tileHighlightPresenter.Stop();
            _backgroundHighlightStepperExecutor.Stop();
            
            // By now _currentWinline points to the next line, so these checks use the line
            // shown last, which is the one before it.
            LinkedListNode<WinHighlightStepperLooperVO> shownWinline =
                _currentWinline == null ? null : (_currentWinline.Previous ?? _winLines.Last);
            if (shownWinline != null && shownWinline.Value.HasWinlinesLineIndicator())
            {
                _lineIndicatorStepperExecutor.Stop();
            }
            
            if (shownWinline != null && !String.IsNullOrEmpty(shownWinline.Value.MessageId))
            {
                _messageDisplayExecutor.Clear(shownWinline.Value.MessageId);
            }
        }

        private void OnStopCompleted()
        {
            _backgroundHighlightStepperExecutor.Completed -= OnBackgroundHighlightCompleted;
            _winLines = null;
            _currentWinline = null;
            // The list and cursor are dropped before the event is raised. A new Start rebuilds
            // them and subscribes again.
            StopCompleted?.Invoke();
        }

        public void Dispose()
        {
            // Removes all StopCompleted subscribers so that none of them is called after disposal.
            StopCompleted = null;
        }
    }
}
