/*
 * Opens the bonus-case symbols on the stopped reels one at a time and keeps a running total in the
 * win box, then closes the cases again. Execute pairs each case it finds with the spin's
 * bonus-case win list by index and subscribes RevealCases to the ticker. The last reveal's
 * callback re-reads the reels and hands over to HideCases, and the final close there completes the
 * task. Both phases reuse the shared _timer and _bonusCases, which are reset between them.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDRevealBonusCases")]
	[SPKParameter("Bonus Case Symbol ID", typeof(string), Index = 0)]
	[SPKParameter("Open Interval", typeof(float), Index = 1)]
	[SPKParameter("Close Interval", typeof(float), Index = 2)]
	public class DONDRevealBonusCasesTask : AbstractTask
	{
		/// <summary>
		/// Seconds accumulated toward the next open or close step, shared by both phases.
		/// </summary>
		private float _timer;
		/// <summary>
		/// Running sum of the revealed case amounts, reset on each Execute.
		/// </summary>
		private long _winAmount;
		private readonly ITicker _ticker;
		private readonly float _openInterval;
		private readonly float _closeInterval;
		private readonly string _bonusCaseId;
		private readonly IWinBoxExecutor _winBoxExecutor;
		/// <summary>
		/// Cases still waiting to be opened or closed; the front item is always taken first.
		/// </summary>
		private readonly List<BonusCaseView> _bonusCases = new List<BonusCaseView>();
		private readonly ISpinDataProvider _spinDataProvider;
		private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;

		public DONDRevealBonusCasesTask(string bonusCaseId, float openIinterval, float closeIinterval,
			ITicker ticker, IWinBoxExecutor winBoxExecutor, ISpinDataProvider spinDataProvider, IVisibleStoppedTilesModel visibleStoppedTilesModel)
		{
			_ticker = ticker;
			_bonusCaseId = bonusCaseId;
			_openInterval = openIinterval;
			_closeInterval = closeIinterval;
			_winBoxExecutor = winBoxExecutor;
			_spinDataProvider = spinDataProvider;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
		}

		/// <summary>
		/// Rebuilds _bonusCases from the visible tiles that show the bonus symbol. It keeps only
		/// tiles that are MonoBehaviours carrying a BonusCaseView component, in the order the tiles
		/// model returns them.
		/// </summary>
		private void GetBonusCasesOnReel()
		{
			_bonusCases.Clear();
			List<Tiles.ITileView> bonusCaseTiles = _visibleStoppedTilesModel.GetTilesWithSymbolID(_bonusCaseId);
			foreach (Tiles.ITileView tile in bonusCaseTiles)
			{
				MonoBehaviour mb = tile as MonoBehaviour;
				// Unity's bool conversion rejects null and destroyed objects, so tiles without a
				// live component are skipped.
				if (mb)
				{
					var bonusCaseView = mb.GetComponent<BonusCaseView>();
					if (bonusCaseView)
					{
						_bonusCases.Add(bonusCaseView);
					}
				}
			}
		}

		public override void Execute()
		{
			_timer = 0;
			_winAmount = 0;
			GetBonusCasesOnReel();
			if (_bonusCases.Count > 0)
			{
				var winAmounts = (_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.bonusCaseWinOrder.ToString()] as List<object>).Select(x => (long) x).ToList();
				// Amounts are assigned by position, so the list must hold exactly one entry per
				// case found; a count mismatch, or no cases at all, goes straight to Complete.
				if (winAmounts != null && winAmounts.Count == _bonusCases.Count)
				{
					for (int i = 0; i < winAmounts.Count; i++)
					{
						_bonusCases[i].WinAmount = winAmounts[i];
					}
					// Starting the timer at a full interval makes the first case open on the very
					// first tick.
					_timer = _openInterval;
					_ticker.SecondsTicked += RevealCases;
					return;
				}
			}
			Complete();
		}

		private void RevealCases(float timeDeltaInSeconds)
		{
			_timer += timeDeltaInSeconds;
			// The loop lets one long frame open several cases. For example, with _timer at 0, an
			// interval of 0.5 and a 1.2 s tick, two cases open and 0.2 carries over.
			while (_timer >= _openInterval)
			{
				_timer -= _openInterval;
				if (_bonusCases.Count > 0)
				{
					var bonusCaseView = _bonusCases[0];
					_bonusCases.RemoveAt(0);
					// Every case except the last adds its amount to the total and refreshes the
					// win box when its reveal finishes.
					if (_bonusCases.Count > 0)
					{
						bonusCaseView.Reveal(
							view =>
							{
								_winAmount += view.WinAmount;
								_winBoxExecutor.ShowWinAmount(_winAmount);
							});
					}
					else
					{
						// The last case's reveal callback drives the next phase, so the ticker is
						// unsubscribed here and the loop exits even if time remains.
						bonusCaseView.Reveal(OnLastCaseRevealed);
						_ticker.SecondsTicked -= RevealCases;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Adds the final amount, then reloads the cases from the reels, because the open phase has
		/// emptied the list, so that the close phase covers every case. If no cases are found, the
		/// task completes at once.
		/// </summary>
		private void OnLastCaseRevealed(BonusCaseView bonusCaseView)
		{
			_winAmount += bonusCaseView.WinAmount;
			_winBoxExecutor.ShowWinAmount(_winAmount);
			GetBonusCasesOnReel();
			if (_bonusCases.Count > 0)
			{
				// As in the open phase, a full interval makes the first close happen on the next
				// tick.
				_timer = _closeInterval;
				_ticker.SecondsTicked += HideCases;
			}
			else
			{
				Complete();
			}
		}

		private void HideCases(float timeDeltaInSeconds)
		{
			_timer += timeDeltaInSeconds;
			while (_timer >= _closeInterval)
			{
				_timer -= _closeInterval;
				if (_bonusCases.Count > 0)
				{
					var bonusCaseView = _bonusCases[0];
					_bonusCases.RemoveAt(0);
					if (_bonusCases.Count > 0)
					{
						// Intermediate closes need no follow-up, so an empty callback is passed.
						bonusCaseView.Transform(a => { });
					}
					else
					{
						// Only the final close's callback completes the task, so completion waits
						// for that animation to end.
						_ticker.SecondsTicked -= HideCases;
						bonusCaseView.Transform(a => Complete());
						return;
					}
				}
			}
		}
	}
}
