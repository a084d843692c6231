using System;
using System.Linq;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Anticipation;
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
    /// Shows all qualifying win lines together for a fixed time, then hides them.
    /// </summary>
    [SPKTask("ShowAllPaylinesStandalone")]
    [SPKParameter("Duration (seconds)", typeof(float), Index = 0)]
    [SPKParameter("ShowLineColors", typeof(bool), Index = 1)]
    [SPKParameter("Skipable", typeof(bool), Index = 2)]
    [SPKParameter("Skip payline of symbol(A,B,C)", typeof(string), Index = 4)]
    public class ShowAllPaylinesStandaloneTask : AbstractTask
    {
        private readonly float _durationSeconds;
        private readonly bool _showLineColors;
        private readonly bool _skipable;
        private readonly AnticipationConfigVO _anticipationConfigVo;
        private readonly IWinDataProvider _winDataProvider;
        private readonly ITicker _ticker;
        private readonly IPaylinesHighlightPresenter _paylinesHighlightPresenter;
        private readonly IWinSequenceModel _winSequenceModel;
        private string _skipPaylineOfSymbols;
        private TimerTween _timer;

        public ShowAllPaylinesStandaloneTask(float durationSeconds, bool showWinLineColors, bool skipable,
            string skipPaylineOfSymbols, AnticipationConfigVO anticipationConfigVo, IWinDataProvider winDataProvider,
            ITicker ticker,
            IPaylinesHighlightPresenter paylinesHighlightPresenter, IWinSequenceModel winSequenceModel)
        {
            _durationSeconds = durationSeconds;
            _winDataProvider = winDataProvider;
            _ticker = ticker;
            _anticipationConfigVo = anticipationConfigVo;
            _showLineColors = showWinLineColors;
            _skipable = skipable;
            _paylinesHighlightPresenter = paylinesHighlightPresenter;
            _winSequenceModel = winSequenceModel;
            _skipPaylineOfSymbols = skipPaylineOfSymbols;
        }

        public override void Execute()
        {
            // If a skip is already under way, the task completes at once without showing anything.
            if (_skipable)
            {
                if (_winSequenceModel.IsSkipingNow)
                {
                    CleanUpEventsAndComplete();
                    return;
                }

                _winSequenceModel.SkipEvent += OnSkipWinSequence;
            }

            // Excludes lines of anticipation symbols and of the comma-separated skip list. Entries
            // are not trimmed, so "A, B" does not exclude "B".
            var lines = _winDataProvider
                .GetWinLines()
                .Where(wl =>
                    _anticipationConfigVo.anticipationConfigurations.All(ac => ac.Symbol != wl.SymbolID)).ToList()
                .Where(x => !_skipPaylineOfSymbols.Split(',').Contains(x.SymbolID)).ToList();

            if (lines.Count > 0)
            {
                _paylinesHighlightPresenter.ShowWinlines(lines, CoinFormat.Plain, _showLineColors);

                // Completion depends on the ticker; the timer's Update is removed from
                // SecondsTicked on completion.
                _timer = new TimerTween(_durationSeconds);
                _timer.Completed += f => { CleanUpEventsAndComplete(); };
                _ticker.SecondsTicked += _timer.Update;
                _timer.Start();
            }
            else
            {
                CleanUpEventsAndComplete();
            }
        }

        /// <summary>
        /// A skip stops the timer and completes at once, hiding all paylines.
        /// </summary>
        public void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            if (_timer != null)
            {
                _timer.Stop();
            }

            CleanUpEventsAndComplete();
        }

        /// <summary>
        /// Unsubscribing is harmless when the skip event was never subscribed, since removing an
        /// absent handler does nothing.
        /// </summary>
        private void CleanUpEventsAndComplete()
        {
            if (_timer != null)
            {
                _ticker.SecondsTicked -= _timer.Update;
            }
            _timer = null;
            _winSequenceModel.SkipEvent -= OnSkipWinSequence;
            _paylinesHighlightPresenter.HideAll();
            Complete();
        }
    }
}
