/*
 * Keeps the latest and previous spin results, plus the game-state strings taken from them, updated
 * from the spin-result signal it subscribes to in Init. SpinDataUpdated fires after every field is
 * set. It also remembers the base-game result that triggered a bonus and lets callers snapshot the
 * current result.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Logging;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Services.Providers
{
	public class SpinDataProvider : ISpinDataProvider, IDisposable
	{
		private SpinResultReceivedSignal _spinResultReceivedSignal;

		public SpinResultVO CurrentSpinResult { get; private set; }
		public event Action SpinDataUpdated;
		public SpinResultVO PreviousSpinResult { get; private set; }
		public SpinResultVO PreviousSpinResultFromFreeSpinsTrigger { get; private set; }
		public string CurrentReelGridId { get; set; }
		public string NextGameState { get; set; }
		public string GameState { get; set; }
		public string PreviousGameState { get; set; }
		public SpinResultVO SavedSpinResult { get; private set; }

		[Inject]
		public void Init(SpinResultReceivedSignal spinResultReceivedSignal)
		{
			// Defaults to the base game so that state reads made before the first spin result are
			// not null.
			CurrentReelGridId = GameModeEnum.BASEGAME.ToString();
			PreviousGameState = GameState = GameModeEnum.BASEGAME.ToString();
			_spinResultReceivedSignal = spinResultReceivedSignal;
			_spinResultReceivedSignal.Event += OnSpinResultReceived;
		}

		public int[] GetReelStops()
		{
			return CurrentSpinResult.ReelStops;
		}

		public void OnSpinResultReceived(SpinResultVO spinResultVO)
		{
			// Shifts the old result into PreviousSpinResult before replacing it. On the first spin
			// that value is null.
			PreviousSpinResult = CurrentSpinResult;
			CurrentSpinResult = spinResultVO;			
			
			// Only a bonus triggered from the base game is kept, so a bonus triggered inside
			// another state does not overwrite it.
			if (CurrentSpinResult.BonusTriggered)
			{
				if (CurrentSpinResult.GameState == GameModeEnum.BASEGAME.ToString())
				{
					PreviousSpinResultFromFreeSpinsTrigger = CurrentSpinResult;
				}
			}

			Log.INFO("Spin Result Received {0}", spinResultVO);
			// This overwrites any reel grid id that a task set earlier.
			CurrentReelGridId = spinResultVO.ReelGridId;
			PreviousGameState = GameState;
			NextGameState = spinResultVO.NextGameState;
			GameState = spinResultVO.GameState;
			SpinDataUpdated?.Invoke();
		}

		public List<List<string>> GetReelGridSymbols()
		{
			return CurrentSpinResult.ReelGridSymbols;
		}

		public void SaveCurrentResult()
		{
			SavedSpinResult = CurrentSpinResult;
		}

		[Obsolete]
		public void RestoreSpinResultToSaved()
		{
			CurrentSpinResult = SavedSpinResult;
		}

		public bool HasGameSpecificValue(string paramName)
		{
			return CurrentSpinResult.GameSpecificValues.ContainsKey(paramName);
		}

		public void Dispose()
		{
			_spinResultReceivedSignal.Event -= OnSpinResultReceived;
			SpinDataUpdated = null;
		}
	}
}
