/*
 * Highlights, for a set number of seconds, the visible stopped tiles that show one symbol, then
 * hides the highlights and completes the task. The coordinates of those tiles are wrapped in a
 * single win line so the payline highlight presenter can show them. A timer fed by the ticker's
 * seconds ends the task. When the task is skippable, a skip event from the win sequence model can
 * end it early instead. Both paths end in the same cleanup, which unhooks the timer and the skip
 * handler, hides the highlights and calls Complete.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;


namespace Raltero.Slots.InformationPhase
{
	[SPKTask("HighlightSymbolStandaloneTask")]
	[SPKParameter("Duration (seconds)", typeof(float), Index = 0)]
	[SPKParameter("Symbol ID", typeof(string), Index = 1)]
	[SPKParameter("Skipable", typeof(bool), Index = 3)]
	public class HighlightSymbolStandaloneTask : AbstractTask
	{
		float _durationSeconds;
		bool _skipable;
		string _symbolId;

		private ITicker _ticker;
		private IPaylinesHighlightPresenter _paylinesHighlightPresenter;
		private IWinSequenceModel _winSequenceModel;
		private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

		/// <summary>
		/// Null before Execute creates it and again after cleanup; the skip handler and cleanup
		/// check it before use.
		/// </summary>
		Between.Unity.TimerTween _timer;

		public HighlightSymbolStandaloneTask(
			float durationSeconds, 
			string symbolId, 
			bool skipable,
			ITicker ticker,
			IPaylinesHighlightPresenter paylinesHighlightPresenter,
			IVisibleStoppedTilesModel visibleStoppedTilesModel,
			IWinSequenceModel winSequenceModel)
		{
			_durationSeconds = durationSeconds;
			_symbolId = symbolId;
			_ticker = ticker;
			_skipable = skipable;
			_paylinesHighlightPresenter = paylinesHighlightPresenter;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
			_winSequenceModel = winSequenceModel;
		}

		public override void Execute()
		{
			// The skip handler is attached only when the task is skippable, and before any
			// highlight is shown.
			if (_skipable)
			{
				if (_winSequenceModel.IsSkipingNow)
				{
					// We reach this point when the notification are already skipped but the task didn't call the Refresh() yet.
					CleanUpEventsAndComplete();
					return;
				}
				_winSequenceModel.SkipEvent += OnSkipWinSequence;
			}

			// The coordinates are read when Execute runs, so they reflect the tiles visible at
			// that moment.
			var coords = _visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(_symbolId);

			WinLineVO winline = new WinLineVO(_symbolId, "1", coords.ToArray(), 0, 1, 1, false);
			_paylinesHighlightPresenter.ShowOnlyHighlightsOfWinline(winline, 1.0f, false);
			
			_timer = new Between.Unity.TimerTween(_durationSeconds);
			// The float that Completed passes is ignored; reaching the end of the timer just runs
			// the shared cleanup.
			_timer.Completed += (float f) => CleanUpEventsAndComplete();
			// The timer advances through this ticker subscription; cleanup removes the same Update
			// handler.
			_ticker.SecondsTicked += _timer.Update;
			_timer.Start();
		}

		public void OnSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
		{
			// The skip handler is attached before the timer is created, so a skip can arrive while
			// _timer is still null.
			if (_timer != null)
			{
				_timer.Stop();
			}
			CleanUpEventsAndComplete();
		}

		/// <summary>
		/// Runs on both timer end and skip; the timer update handler is removed from the ticker
		/// here.
		/// </summary>
		private void CleanUpEventsAndComplete()
		{
			if (_timer != null)
			{
				_ticker.SecondsTicked -= _timer.Update;
			}
			// Clearing the field makes a repeated cleanup call skip the ticker unsubscribe.
			_timer = null;

			_winSequenceModel.SkipEvent -= OnSkipWinSequence;

			_paylinesHighlightPresenter.HideAll();
			Complete();
		}
	}
}
