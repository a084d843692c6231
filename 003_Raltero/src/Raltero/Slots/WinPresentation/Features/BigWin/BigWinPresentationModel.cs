/*
 * Each frame Tick advances a count through tier thresholds scaled by the bet, and the model tells
 * the view and its waiting callers through events and one-shot callbacks. Start resets the count
 * and raises AnimationRequested. Skip jumps straight to the total. The view's
 * NotifyAnimationCompleted or NotifySkipAnimationCompleted ends the run. The callbacks set by
 * StartForDelegate, WaitForTapToSkip and WaitForBigWinCountUpComplete each fire at most once,
 * because each is cleared before it is invoked.
 */
using System;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	/// <summary>
	/// Runs one big win: asks the view for the celebration, counts the win up tier by tier (each
	/// tier's first set time is the seconds taken to reach its threshold, one second when unset),
	/// and reports the end once the view's animation completes.
	/// </summary>
	public class BigWinPresentationModel : IBigWinPresentationModel, IBigWinBridge, ITickable
	{
		public event Action AnimationRequested;
		public event Action<long> ValueUpdated;
		public event Action CountUpCompleted;
		public event Action<int> TierChanged;
		public event Action DisableSkipRequested;
		public event Action EnableSkipRequested;
		public event Action OnSkip;
		public event Action BigWinCompleted;

		private IBigWinConfigModel config;
		private IWinDataProvider winData;
		private IBetModel betModel;

		/// <summary>
		/// Set by SetSkipMode and read only in Start, where it enables skipping as soon as the
		/// celebration starts.
		/// </summary>
		private bool forceSkipMode;
		private bool countingUp;
		private long totalWin;
		private long segmentStart;
		private float segmentElapsed;
		private int tier;
		private long value;
		private Action completeCallback;
		private Action tapToSkipCallback;
		private Action countUpCompleteCallback;

		[Inject]
		public void Init(IBigWinConfigModel config, IWinDataProvider winData, IBetModel betModel)
		{
			this.config = config;
			this.winData = winData;
			this.betModel = betModel;
		}

		public void Start()
		{
			totalWin = winData.TotalWin;
			value = 0;
			segmentStart = 0;
			segmentElapsed = 0;
			tier = 0;
			countingUp = true;
			AnimationRequested?.Invoke();
			if (forceSkipMode)
			{
				EnableSkipRequested?.Invoke();
			}
		}

		public void StartForDelegate(Action completeCallback)
		{
			this.completeCallback = completeCallback;
			Start();
		}

		public void Tick()
		{
			if (!countingUp)
			{
				return;
			}

			// The count always starts at tier 0 and heads for the threshold of tier + 1, capped at
			// the total win. For example, with tier values 10, 25 and 50, a total bet of 100 and a
			// win of 3000, the first segment runs from 0 to 2500. TierChanged(1) then fires, and
			// the next segment runs from 2500 to min(5000, 3000) = 3000.
			long target = Math.Min(TierThreshold(tier + 1), totalWin);
			// The duration comes from the target tier's first set time. Past the last tier there
			// is no entry, so the segment lasts 1 second.
			float[] times = tier + 1 < config.BigWinTiers.Count ? config.BigWinTiers[tier + 1].BigWinTierSetTime : null;
			float duration = times != null && times.Length > 0 && times[0] > 0 ? times[0] : 1f;
			segmentElapsed += Time.deltaTime;
			// Linear interpolation with the ratio clamped at 1. For example, a segment from 2500
			// to 3000 with 0.25 of its duration elapsed gives 2500 + 125 = 2625.
			value = segmentStart + (long)((target - segmentStart) * Math.Min(1f, segmentElapsed / duration));
			ValueUpdated?.Invoke(value);

			if (value < target)
			{
				return;
			}
			// The count-up ends once the capped target equals the whole win. Otherwise the next
			// segment starts from the threshold just reached.
			if (target >= totalWin)
			{
				FinishCountUp();
				return;
			}
			tier++;
			segmentStart = target;
			segmentElapsed = 0;
			TierChanged?.Invoke(tier);
		}

		/// <summary>The win reaching the tier at this index, past the last tier the whole win.</summary>
		private long TierThreshold(int index)
		{
			// The tier Value is cast to long, then multiplied by the current total bet, so a Value
			// of 25 with a bet of 100 gives 2500.
			return index < config.BigWinTiers.Count ? (long)config.BigWinTiers[index].Value * betModel.CurrentTotalBet : totalWin;
		}

		private void FinishCountUp()
		{
			// The flag is cleared before anything is notified, so a callback that calls Skip
			// cannot finish the count-up a second time.
			countingUp = false;
			CountUpCompleted?.Invoke();
			Action callback = countUpCompleteCallback;
			countUpCompleteCallback = null;
			callback?.Invoke();
		}

		public void Skip()
		{
			OnSkip?.Invoke();
			// OnSkip is raised even when the count-up has already finished. Only a running
			// count-up is snapped to the total.
			if (countingUp)
			{
				value = totalWin;
				ValueUpdated?.Invoke(value);
				FinishCountUp();
			}
			// Afterwards the tap-to-skip waiter runs once, whether or not counting was still going
			// on.
			Action callback = tapToSkipCallback;
			tapToSkipCallback = null;
			callback?.Invoke();
		}

		public void NotifyAnimationCompleted()
		{
			Complete();
		}

		public void NotifySkipAnimationCompleted()
		{
			Complete();
		}

		private void Complete()
		{
			// BigWinCompleted is raised before the delegate passed to StartForDelegate, and that
			// delegate is cleared, so a second notification does not reach it.
			countingUp = false;
			Action callback = completeCallback;
			completeCallback = null;
			BigWinCompleted?.Invoke();
			callback?.Invoke();
		}

		public void RequestDisableSkip()
		{
			DisableSkipRequested?.Invoke();
		}

		public void RequestEnableSkip()
		{
			EnableSkipRequested?.Invoke();
		}

		public void WaitForTapToSkip(Action completeCallback)
		{
			// Only one waiter is kept, so a second call replaces the first before it fires.
			tapToSkipCallback = completeCallback;
		}

		public void WaitForBigWinCountUpComplete(Action completeCallback)
		{
			countUpCompleteCallback = completeCallback;
		}

		public void SetSkipMode(bool forceSkipMode)
		{
			this.forceSkipMode = forceSkipMode;
		}
	}
}
