using System;
using System.Collections.Generic;
using System.Linq;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;

namespace Raltero.Slots.InformationPhase.Paylines
{
    /// <summary>
    /// Shows win lines one at a time, in descending win value, each for SecondsBetweenPaylines,
    /// then hides them and completes.
    /// </summary>
    [SPKTask("ShowPaylinesIterationStandalone")]
    [SPKParameter("SecondsBetweenPaylines", typeof(float), Index = 0)]
    [SPKParameter("ShowSymbolPaylineFrames", typeof(bool), Index = 1)]
    [SPKParameter("ShowLineColors", typeof(bool), Index = 2)]
    [SPKParameter("Skipable", typeof(bool), Index = 3)]
    [SPKParameter("Skip payline of symbol(A,B,C)", typeof(string), Index = 4)]
    public class ShowPaylinesIterationStandaloneTask : AbstractTask
    {
        private float _secondsBetweenPaylines;
        private bool _showSymbolPaylineFrames;
        private bool _showLineColors;
        private bool _skipable;
        private IWinDataProvider _winDataProvider;
        private ITicker _ticker;
        private Queue<WinLineVO> _winLineVoQueue;
        private IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private IWinSequenceModel _winSequenceModel;
        private TimerTween _timer;
        private string _skipPaylineOfSymbols;

        public ShowPaylinesIterationStandaloneTask(float secondsBetweenPaylines, bool showSymbolPaylineFrames,
            bool showWinLineColors,
            bool skipable, string skipPaylineOfSymbols,
            IWinDataProvider winDataProvider, ITicker ticker,
            IPaylinesHighlightPresenter paylinesHighlightPresenter, IWinSequenceModel winSequenceModel)
        {
            _secondsBetweenPaylines = secondsBetweenPaylines;
            _winDataProvider = winDataProvider;
            _ticker = ticker;
            _showLineColors = showWinLineColors;
            _paylinesHighlightPresenter = paylinesHighlightPresenter;
            _showSymbolPaylineFrames = showSymbolPaylineFrames;
            _skipable = skipable;
            _winSequenceModel = winSequenceModel;
            _skipPaylineOfSymbols = skipPaylineOfSymbols;
        }

        public override void Execute()
        {
            if (_skipable)
            {
                if (_winSequenceModel.IsSkipingNow)
                {
                    CleanupAndComplete();
                    return;
                }

                _winSequenceModel.SkipEvent += OnSkip;
            }

            _winLineVoQueue = new Queue<WinLineVO>();
            // Descending order shows the biggest win first; equal values keep their source order.
            // Skip symbols are split on commas and are not trimmed.
            foreach (var winLineVo in _winDataProvider.GetWinLines().OrderByDescending(x => x.WinValue)
                .Where(x => !_skipPaylineOfSymbols.Split(',').Contains(x.SymbolID)))
            {
                _winLineVoQueue.Enqueue(winLineVo);
            }

            // With no lines the task completes at once and no timer or skip handler cleanup runs,
            // so a subscribed skip handler stays attached.
            if (_winLineVoQueue.Count == 0)
            {
                Complete();
                return;
            }

            // The first line shows immediately; the timer then governs only the change to each
            // following line.
            ShowNextWinLine();


            _timer = new TimerTween(_secondsBetweenPaylines);
            // The closure holds this timer so it can be reset and restarted for every remaining
            // line.
            _timer.Completed += TimerOnCompleted(_timer);
            _ticker.SecondsTicked += _timer.Update;
            _timer.Start();
        }

        private void OnSkip(SkipWinSequenceBehaviour obj)
        {
            if (_timer != null)
            {
                _timer.Stop();
            }

            CleanupAndComplete();
        }

        private void CleanupAndComplete()
        {
            _winSequenceModel.SkipEvent -= OnSkip;
            if (_timer != null)
            {
                _ticker.SecondsTicked -= _timer.Update;
            }
            _timer = null;
            _paylinesHighlightPresenter.HideAll();
            Complete();
        }

        private Action<float> TimerOnCompleted(TimerTween timer)
        {
            return f =>
            {
                // The queue is checked when each interval ends, so the last line stays up for a
                // full interval before everything is hidden.
                if (_winLineVoQueue.Count > 0)
                {
                    ShowNextWinLine();
                    timer.Reset();
                    timer.Start();
                }
                else
                {
                    // The normal finish detaches the ticker but not the skip handler; the skip
                    // path detaches both.
                    _ticker.SecondsTicked -= timer.Update;
                    _paylinesHighlightPresenter.HideAll();
                    Complete();
                }
            };
        }

        private void ShowNextWinLine()
        {
            var winLineVo = _winLineVoQueue.Dequeue();
            _paylinesHighlightPresenter.HideAll();
            _paylinesHighlightPresenter.ShowWinline(winLineVo, CoinFormat.Plain, _showSymbolPaylineFrames,
                _showLineColors);
        }
    }
}
