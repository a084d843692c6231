/*
 * Tracks respin state from each result on SpinResultReceivedSignal. It classifies the spin as
 * entering, inside or leaving respins by comparing GameState and NextGameState with RESPIN,
 * updates the spin counts, and publishes start and completion signals. It also fills the shared
 * RespinCurrentStepConfig, whose free reel indexes decide which reels RespinStrategy spins and
 * which reels StartRespinTask names in its animation key. Members that read GameSpecificValues
 * need a spin result to have arrived first.
 */
namespace JackpotBoogie
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Raltero.Slots.Bets;
	using Raltero.Slots.GameFeatures.Freespins;
	using Raltero.Slots.Keypad.Freespins.Multiplier;
	using Raltero.Slots.Services.Providers;
	using Raltero.Slots.Services.SpinService.Data;
	using Raltero.Slots.Services.SpinService.Signals;
	using Zenject;
	using Raltero.Slots;
	using Raltero.Slots.Services.SpinService.Parsers;
	using Raltero.Modules.Games;
	
	public class RespinsModel : IFreeSpinsModel, IDisposable
	{
		public event Action Updated;
		
		public long BaseGameTotalWin { get; private set; }
		
		public long LastSpinRunningTotalWin()
		{
			// Inside or leaving respins this returns the running total minus this spin's win,
			// floored at 0; e.g. 500 and 120 give 380. The stored value must be a boxed long for
			// the cast.
			if(IsInFreespins || IsExitingFreeSpins)
			{
				if(GameSpecificValues.TryGetValue(RespinsValues.runningTotalWin.ToString(), out object runningTotalWin))
					return Math.Max(0, (long)runningTotalWin - currentSpinResult.WinData.TotalWin);
			}
			return 0;
		}
		
		/// <summary>
		/// Reads through to the latest result, so before the first OnSpinResultReceived it throws
		/// NullReferenceException.
		/// </summary>
		public Dictionary<string, object> GameSpecificValues { get { return currentSpinResult.GameSpecificValues; } }
		
		public bool ShouldDoInitialRollUp { get { return freeSpinsRetriggerConfigVo.shouldDoInitialRollUp; } }
		public bool PlaySoundEachTick { get { return freeSpinsRetriggerConfigVo.playSoundEachTick; } }
		public Scripts.Raltero.Slots.Animation.EaseType EaseType { get { return freeSpinsRetriggerConfigVo.easeType; } }
		
		public void UpdateFreeSpinsModel(SpinResultVO currentSpinResult) 
		{ 
			Updated?.Invoke(); 
		}

		public bool IsEnteringFreespins { get; private set; }
		public bool IsInFreespins { get; private set; }
		public bool IsExitingFreeSpins { get; private set; }
		
		public event Action EnteringFreeSpins;
		public event Action ExitingFreeSpins;

		public bool HasRetriggerFeature { get { return freeSpinsRetriggerConfigVo.hasRetriggerFeature; } }
		public bool IsRetriggeringFreespins { get; private set; }

		public int FreeSpinsAwarded { get; private set; }
		public int RemainingFreeSpins { get; private set; }
		public int TotalFreeSpins { get; private set; }
		public int FreeSpinsMultiplier { get; private set; }
		
		public bool RunningTotalShouldIncludeBaseGameWin { get { return freeSpinsRetriggerConfigVo.runningTotalShouldIncludeBaseGameWin; } }
		
		private SpinResultVO currentSpinResult;
		private FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo;
		private PublishFreeSpinsStart _publishFreeSpinsStart;
		private PublishFreeSpinsCompleted _publishFreeSpinsCompleted;
		private IBetModel _betModel;
		private SpinResultReceivedSignal _spinResultReceivedSignal;
		private ITumblingOnSessionChecker _tumblingOnSessionChecker;
		private ISpinDataProvider _spinDataProvider;
		private RespinCurrentStepConfig respinCurrentStepConfig;
		
		[Inject]
		public void Init(SpinResultReceivedSignal spinResultReceivedSignal, FreeSpinsRetriggerConfigVO freeSpinsRetriggerConfigVo, 
			PublishFreeSpinsStart freeSpinsStart, PublishFreeSpinsCompleted freeSpinsCompleted, IBetModel betModel, RespinCurrentStepConfig respinCurrentStepConfig,
			[InjectOptional] ITumblingOnSessionChecker tumblingOnSessionChecker = null, [InjectOptional] ISpinDataProvider spinDataProvider = null)
		{
			_publishFreeSpinsStart = freeSpinsStart;
			_publishFreeSpinsCompleted = freeSpinsCompleted;
			_spinResultReceivedSignal = spinResultReceivedSignal;
			_tumblingOnSessionChecker = tumblingOnSessionChecker;
			this.respinCurrentStepConfig = respinCurrentStepConfig;
			
			spinResultReceivedSignal.Event += OnSpinResultReceived;
			IsInFreespins = false;
			IsExitingFreeSpins = false;
			
			_spinDataProvider = spinDataProvider;
			
			this.freeSpinsRetriggerConfigVo = freeSpinsRetriggerConfigVo;
			_betModel = betModel;
		}

		public void OnSpinResultReceived(SpinResultVO spinResultVO)
		{
			currentSpinResult = spinResultVO;
			
			// The three flags are mutually exclusive: not RESPIN to RESPIN is entering, RESPIN to
			// RESPIN is inside, and RESPIN to anything else is leaving. A base game spin sets none
			// of them.
			IsEnteringFreespins = GameModeEnum.RESPIN.ToString() != currentSpinResult.GameState && GameModeEnum.RESPIN.ToString() == currentSpinResult.NextGameState;
			IsInFreespins = GameModeEnum.RESPIN.ToString() == currentSpinResult.GameState && GameModeEnum.RESPIN.ToString() == currentSpinResult.NextGameState;
			IsExitingFreeSpins = GameModeEnum.RESPIN.ToString() == currentSpinResult.GameState && GameModeEnum.RESPIN.ToString() != currentSpinResult.NextGameState;
			
			if(IsEnteringFreespins || IsInFreespins || IsExitingFreeSpins)
			{
				// Counts are updated before the signals below fire, so their handlers see the new
				// values.
				UpdateFreeSpins();
			}
			
			if(IsEnteringFreespins)
			{
				if(GameSpecificValues.TryGetValue(RespinsValues.respinsRemaining.ToString(), out object remainingSpins))
					_publishFreeSpinsStart.Invoke(Convert.ToInt32(remainingSpins));
			
				// The win of the entering spin is kept as the base game win.
				BaseGameTotalWin = spinResultVO.WinData.TotalWin;
				EnteringFreeSpins?.Invoke();
			}
			if(IsExitingFreeSpins)
			{
				_publishFreeSpinsCompleted.Invoke(GetRunningTotalWin(), _betModel.CurrentTotalBet);
				ExitingFreeSpins?.Invoke();
			}
		}

		private void UpdateFreeSpins()
		{
			var gameSpecificValues = currentSpinResult.GameSpecificValues;
			// Without a respinsRemaining value, the counts and the reel set stay as they were for
			// this result.
			if(!gameSpecificValues.ContainsKey(RespinsValues.respinsRemaining.ToString()))
				return;
			
			if(IsEnteringFreespins)
			{
				RemainingFreeSpins = Convert.ToInt32(currentSpinResult.GameSpecificValues[RespinsValues.respinsRemaining.ToString()]);
				// A new session's total starts at the count awarded on entry.
				TotalFreeSpins = RemainingFreeSpins;
				FreeSpinsAwarded = TotalFreeSpins;
				
				if(currentSpinResult.GameSpecificValues.ContainsKey(FreespinsMultiplierValues.multiplier.ToString()))
					FreeSpinsMultiplier = Convert.ToInt32(currentSpinResult.GameSpecificValues[FreespinsMultiplierValues.multiplier.ToString()]);
				
				IsRetriggeringFreespins = false;
				
				respinCurrentStepConfig.Reset();
				respinCurrentStepConfig.IsActiveRespinStepConfig = true;
				
				// Starts at 1, so reel 0 is left out; with 5 reel stops the free set is 1, 2, 3,
				// 4.
				for(int i = 1; i < currentSpinResult.ReelStops.Length; i++)
				{
					respinCurrentStepConfig.freeReelIndexes.Add(i);
				}
			}
			else
			{
				// Expected remaining count if nothing was awarded: one fewer than before. Under a
				// tumbling session the count drops only when the current spin tumbles after a
				// non-tumbling or base game spin.
				int remainingSpins = RemainingFreeSpins;
				
				if(_tumblingOnSessionChecker != null && _tumblingOnSessionChecker.HasTumblingOnSession())
				{
					if(_spinDataProvider != null && _spinDataProvider.PreviousSpinResult != null)
					{
						if(!_spinDataProvider.PreviousSpinResult.TumblingOccurs || _spinDataProvider.PreviousSpinResult.GameState == GameModeEnum.BASEGAME.ToString())
						{
							if(currentSpinResult.TumblingOccurs)
							{
								remainingSpins = RemainingFreeSpins - 1;
							}
						}
					}
				}
				else
				{
					remainingSpins = RemainingFreeSpins - 1;
				}
				
				int newRemainingSpins = Convert.ToInt32(currentSpinResult.GameSpecificValues[RespinsValues.respinsRemaining.ToString()]);
				// More spins than expected means a retrigger; e.g. previously 3, expected 2 and a
				// reported 5 mean 3 are awarded and added to the total.
				IsRetriggeringFreespins = remainingSpins < newRemainingSpins;
				
				RemainingFreeSpins = newRemainingSpins;
				
				if(IsRetriggeringFreespins)
				{
					FreeSpinsAwarded = newRemainingSpins - remainingSpins;
					TotalFreeSpins += FreeSpinsAwarded;
				}
				
				// An empty free set is refilled with reels 1 onward before the previously stacked
				// reel is taken out.
				if(respinCurrentStepConfig.freeReelIndexes.Count == 0)
				{
					for(int i = 1; i < currentSpinResult.ReelStops.Length; i++)
					{
						respinCurrentStepConfig.freeReelIndexes.Add(i);
					}
				}
				
				if(respinCurrentStepConfig.currentRespinStack != null)
				{
					// The reel stacked on the previous result leaves the free set, so it no longer
					// spins in later respins.
					respinCurrentStepConfig.freeReelIndexes.Remove(respinCurrentStepConfig.currentRespinStack.Value);
				}
				
				if(currentSpinResult.GameSpecificValues.ContainsKey(RespinsValues.respinStack.ToString()))
				{
					// respinStack must be a Dictionary<string, object> with a reel entry. Its reel
					// becomes the stack that is removed on the next result, and a random land
					// offset is drawn with it.
					var respinStack = (Dictionary<string, object>)currentSpinResult.GameSpecificValues[RespinsValues.respinStack.ToString()];
					respinCurrentStepConfig.currentRespinStack = Convert.ToInt32(respinStack[RespinsValues.reel.ToString()]);
					respinCurrentStepConfig.currentRespinLandOffset = GetRandomLandStackOffset();
				}
				else
				{
					respinCurrentStepConfig.currentRespinStack = null;
					respinCurrentStepConfig.currentRespinLandOffset = null;
				}
				
				// When leaving respins with no free reels left, every reel from 1 on is made free
				// again.
				if(IsExitingFreeSpins && respinCurrentStepConfig.freeReelIndexes.Count == 0)
				{
					for(int i = 1; i < currentSpinResult.ReelStops.Length; i++)
					{
						respinCurrentStepConfig.freeReelIndexes.Add(i);
					}
				}
			}
		}
		
		public long GetRunningTotalWin()
		{
			if(!GameSpecificValues.ContainsKey(RespinsValues.runningTotalWin.ToString()))
				return 0;
			
			// A missing value gives 0; a present value must be boxed as long or the unboxing
			// throws.
			return (long)GameSpecificValues[RespinsValues.runningTotalWin.ToString()];
		}
		
		public int GetRandomLandStackOffset()
		{
			int offset = 1;
			// The range includes both ends. About 12.5% of draws give 0, 37.5% give 2 and the
			// other 50% give 1; e.g. 40 gives 1.
			float rng = UnityEngine.Random.Range(0, 100f);
			
			if(rng <= 12.5f)
			{
				offset = 0;
			}
			else if(rng >= 62.5f)
			{
				offset = 2;
			}
			
			return offset;
		}
		
		public void Dispose()
		{
			// Unsubscribes from the signal and drops every listener.
			_spinResultReceivedSignal.Event -= OnSpinResultReceived;
			
			Updated = null;
			EnteringFreeSpins = null;
			ExitingFreeSpins = null;
		}
	}
}
