/*
 * Tracks free-spins progress from each spin result on the signal it subscribes to in Init.
 * OnSpinResultReceived compares the result's GameState and NextGameState with FREESPINS to mark
 * the spin as entering, inside or exiting free spins. UpdateFreeSpins then recounts remaining,
 * total and awarded spins from GameSpecificValues. Entering publishes the awarded count and
 * records the base-game win, and exiting publishes the running total win with the current total
 * bet. Updated fires after each result, or only through UpdateFreeSpinsModel when
 * ShouldUpdateFromTask is set.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.Freespins.Multiplier;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Scripts.Raltero.Slots.Animation;
using Zenject;

namespace Raltero.Slots.Services.Providers
{
	public class FreeSpinsModel : IFreeSpinsModel, IDisposable
	{
		/// <summary>
		/// Latest result from the signal. It is null until the first one arrives, so
		/// GameSpecificValues and GetRunningTotalWin throw before then.
		/// </summary>
		private SpinResultVO currentSpinResult;
		private FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo;

		private PublishFreeSpinsStart _publishFreeSpinsStart;
		private PublishFreeSpinsCompleted _publishFreeSpinsCompleted;
		private IBetModel _betModel;
		private SpinResultReceivedSignal _spinResultReceivedSignal;
		private ITumblingOnSessionChecker _tumblingOnSessionChecker;
		private ISpinDataProvider _spinDataProvider;

		/// <summary>
		/// When true, OnSpinResultReceived skips raising Updated and leaves it to
		/// UpdateFreeSpinsModel, so listeners update when the task sequence makes that call.
		/// </summary>
		[InjectOptional(Id = "ShouldUpdateFSFromTask")]
		public bool ShouldUpdateFromTask = false;

		public event Action Updated;
		public event Action EnteringFreeSpins;
		public event Action ExitingFreeSpins;

		public long BaseGameTotalWin { get; private set; }

		/// <summary>
		/// Win accumulated before the current spin: runningTotalWin minus this spin's total win,
		/// floored at 0. For example, 500 running and 120 this spin gives 380. It returns 0 outside
		/// free spins or when the key is absent, and the stored value must be a boxed long or the
		/// cast throws.
		/// </summary>
		public long LastSpinRunningTotalWin()
		{
			if (IsInFreespins || IsExitingFreeSpins)
			{
				if (GameSpecificValues.TryGetValue(FreespinsValues.runningTotalWin.ToString(), out var runningTotalWin))
				{
					return Math.Max(0, (long) runningTotalWin - currentSpinResult.WinData.TotalWin);
				}
			}
			return 0;
		}
		public Dictionary<string, object> GameSpecificValues => currentSpinResult.GameSpecificValues;

		public bool ShouldDoInitialRollUp => freeSpinsRetriggerConfigVo.shouldDoInitialRollUp;
		public bool PlaySoundEachTick => freeSpinsRetriggerConfigVo.playSoundEachTick;
		public EaseType EaseType => freeSpinsRetriggerConfigVo.easeType;


		/// <summary>
		/// Raises Updated only. Its argument is not read because OnSpinResultReceived already
		/// stored the result.
		/// </summary>
		public void UpdateFreeSpinsModel(SpinResultVO currentSpinResult)
		{
			Updated?.Invoke();
		}

		#region IFreespins
		public bool IsEnteringFreespins { get; private set; }
		public bool IsInFreespins { get; private set; }
		public bool IsExitingFreeSpins { get; private set; }

		public bool HasRetriggerFeature => freeSpinsRetriggerConfigVo.hasRetriggerFeature;

		public bool IsRetriggeringFreespins { get; private set; }
		public int FreeSpinsAwarded { get; private set; }
		public int RemainingFreeSpins { get; private set; }
		public int TotalFreeSpins { get; private set; }

		public int FreeSpinsMultiplier { get; private set; }

		public bool RunningTotalShouldIncludeBaseGameWin => freeSpinsRetriggerConfigVo.runningTotalShouldIncludeBaseGameWin;

		#endregion

		[Inject]
		public void Init(SpinResultReceivedSignal spinResultReceivedSignal, FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo, PublishFreeSpinsStart freeSpinsStart, PublishFreeSpinsCompleted freeSpinsCompleted, IBetModel betModel, [InjectOptional] ITumblingOnSessionChecker tumblingOnSessionChecker = null, [InjectOptional] ISpinDataProvider spinDataProvider = null)
		{
			_publishFreeSpinsStart = freeSpinsStart;
			_publishFreeSpinsCompleted = freeSpinsCompleted;
			_spinResultReceivedSignal = spinResultReceivedSignal;
			_tumblingOnSessionChecker = tumblingOnSessionChecker;
			spinResultReceivedSignal.Event += OnSpinResultReceived;
			IsInFreespins = false;
			IsExitingFreeSpins = false;
			_spinDataProvider = spinDataProvider;
			this.freeSpinsRetriggerConfigVo = freeSpinsRetriggerConfigVo;
			_betModel = betModel;
		}

		/// <summary>
		/// The three flags are mutually exclusive, and a spin that stays in the base game sets none
		/// of them.
		/// </summary>
		public void OnSpinResultReceived(SpinResultVO spinResultVO)
		{
			currentSpinResult = spinResultVO;

			IsEnteringFreespins = GameModeEnum.FREESPINS.ToString() != currentSpinResult.GameState && GameModeEnum.FREESPINS.ToString() == currentSpinResult.NextGameState;
			IsInFreespins = GameModeEnum.FREESPINS.ToString() == currentSpinResult.GameState && GameModeEnum.FREESPINS.ToString() == currentSpinResult.NextGameState;
			IsExitingFreeSpins = GameModeEnum.FREESPINS.ToString() == currentSpinResult.GameState && GameModeEnum.FREESPINS.ToString() != currentSpinResult.NextGameState;

			if (IsEnteringFreespins || IsInFreespins || IsExitingFreeSpins)
			{
				UpdateFreeSpins();
			}

			if (IsEnteringFreespins)
			{
				// The awarded count is published only when the server sent it, while
				// BaseGameTotalWin is recorded either way.
				if (GameSpecificValues.TryGetValue(FreespinsValues.freespins.ToString(), out var freespins))
				{
					_publishFreeSpinsStart.Invoke(Convert.ToInt32(freespins));
				}

				BaseGameTotalWin = spinResultVO.WinData.TotalWin;
				EnteringFreeSpins?.Invoke();
			}

			if (IsExitingFreeSpins)
			{
				_publishFreeSpinsCompleted.Invoke(GetRunningTotalWin(), _betModel.CurrentTotalBet);
				ExitingFreeSpins?.Invoke();
	}

			if (!ShouldUpdateFromTask)
			{
				Updated?.Invoke();
			}
		}

		/// <summary>
		/// All counts stay unchanged unless both freespins and freespinsRemaining are present.
		/// </summary>
		private void UpdateFreeSpins()
		{
			if (!currentSpinResult.GameSpecificValues.ContainsKey(FreespinsValues.freespins.ToString()) ||
				!currentSpinResult.GameSpecificValues.ContainsKey(FreespinsValues.freespinsRemaining.ToString()))
			{
				return;
			}

			// On entry, the awarded count seeds both total and remaining spins. The multiplier
			// keeps its previous value if its key is missing.
			if (IsEnteringFreespins)
			{
				TotalFreeSpins = Convert.ToInt32(currentSpinResult.GameSpecificValues[FreespinsValues.freespins.ToString()]);
				RemainingFreeSpins = Convert.ToInt32(currentSpinResult.GameSpecificValues[FreespinsValues.freespins.ToString()]);
				FreeSpinsAwarded = TotalFreeSpins;

				if (currentSpinResult.GameSpecificValues.ContainsKey(FreespinsMultiplierValues.multiplier.ToString()))
				{
					FreeSpinsMultiplier = Convert.ToInt32(currentSpinResult.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()]);
				}

				IsRetriggeringFreespins = false;
				return;
			}

			// Predicts the remaining count after this spin. Without a tumbling session every spin
			// uses one. With a tumbling session, a spin uses one only when it starts tumbling,
			// meaning the previous result did not tumble or was a base-game spin and this one
			// tumbles. PreviousSpinResult is the spin just before this one only if
			// SpinDataProvider handled the same signal first.
			var freespinsRemaining = RemainingFreeSpins;
			if (_tumblingOnSessionChecker == null || !_tumblingOnSessionChecker.HasTumblingOnSession())
			{
				freespinsRemaining--;
			}
			else if(_spinDataProvider != null && _spinDataProvider.PreviousSpinResult != null)
			{
				if (!_spinDataProvider.PreviousSpinResult.TumblingOccurs
					  || _spinDataProvider.PreviousSpinResult.GameState == GameModeEnum.BASEGAME.ToString())
				{
					if (currentSpinResult.TumblingOccurs)
					{
						freespinsRemaining--;
					}
				}
			}

			// A server count above the prediction means a retrigger. For example, 5 remaining is
			// predicted to drop to 4, the server reports 7, so 3 are awarded and added to the
			// total. Otherwise FreeSpinsAwarded keeps its earlier value.
			var currentFreespinsRemaining = Convert.ToInt32(currentSpinResult.GameSpecificValues[FreespinsValues.freespinsRemaining.ToString()]);
			IsRetriggeringFreespins = freespinsRemaining < currentFreespinsRemaining;
			RemainingFreeSpins = currentFreespinsRemaining;
			if (IsRetriggeringFreespins)
			{
				FreeSpinsAwarded = currentFreespinsRemaining - freespinsRemaining;
				TotalFreeSpins += FreeSpinsAwarded;
			}
		}
		/// <summary>
		/// Throws ArgumentException when runningTotalWin is absent, so call it only while the
		/// current result carries free-spins data.
		/// </summary>
		public long GetRunningTotalWin()
		{
			if (!GameSpecificValues.ContainsKey(FreespinsValues.runningTotalWin.ToString()))
				throw new ArgumentException("No free spins runningTotalWinValue value. This should only be called during freespins.");
			return (long) GameSpecificValues[FreespinsValues.runningTotalWin.ToString()];
		}

		public void Dispose()
		{
			_spinResultReceivedSignal.Event -= OnSpinResultReceived;
			Updated = null;
			EnteringFreeSpins = null;
			ExitingFreeSpins = null;
		}
	}
}
