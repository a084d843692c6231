/*
 * Listens for each spin result and records whether its game-specific values contain a picks entry
 * and, if so, that bonus's total win.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using System.Collections.Generic;
using Zenject;

namespace JackpotBoogie
{
	public class BonusRoundModel : IBonusRoundModel, System.IDisposable
	{
		public long TotalWin { get; private set; }

		public bool HasBonusRound { get; private set; }

		private IBetModel _betModel;
		private SpinResultReceivedSignal _spinResultReceivedSignal;
		private ISpinDataProvider _spinDataProvider;
		private SpinResultVO _currentSpinResult;

		[Inject]
		public void Init(SpinResultReceivedSignal spinResultReceivedSignal,
			IBetModel betModel,
			ISpinDataProvider spinDataProvider)
		{
			_spinResultReceivedSignal = spinResultReceivedSignal;
			_betModel = betModel;
			_spinDataProvider = spinDataProvider;
			// Dispose removes this handler, so the model stops updating once disposed.
			_spinResultReceivedSignal.Event += OnspinResultReceivedSignal;
		}

		public void Dispose()
		{
			_spinResultReceivedSignal.Event -= OnspinResultReceivedSignal;
		}

		private void OnspinResultReceivedSignal(SpinResultVO spinResult)
		{
			_currentSpinResult = spinResult;
			// Cleared on every spin; TotalWin is only written when picks is present and otherwise
			// keeps its previous value.
			HasBonusRound = false;
			if (spinResult.GameSpecificValues.ContainsKey(BonusGameValues.picks.ToString()))
			{
				HasBonusRound = true;

				var bonusResult = spinResult.GameSpecificValues[BonusGameValues.picks.ToString()] as Dictionary<string, object>;
				// An unboxing cast: the stored object must be a boxed long, or the cast throws
				// InvalidCastException.
				TotalWin = (long) bonusResult[BonusGameValues.totalWin.ToString()];
			}
		}
	}
}
