/*
 * Rolls a chosen win amount up into either the win box or the balance box over a set duration, and
 * lets a skip signal end it early. Execute gets the amount from GetAmount. A positive amount
 * starts a ticker-driven count in the win box or hands the roll-up to the balance box executor,
 * while zero completes at once. SafeComplete is the single exit for the roll-up, the balance
 * callback and the skip event, and it removes both subscriptions.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance;
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDUpdateBalanceBox")]
	[SPKParameter("Amount Type", typeof(AmountType), Index = 0)]
	[SPKParameter("Balance Type", typeof(BalanceType), Index = 1)]
	[SPKParameter("Duration", typeof(float), Index = 2)]
	[SPKParameter("Play Sound", typeof(bool), Index = 3)]
	public class DONDUpdateBalanceBox : AbstractTask
	{
		/// <summary>
		/// Source of the amount: the base win data, the Dond claim model, or the spin's bonus-case
		/// win value.
		/// </summary>
		public enum AmountType
		{
			WinDataTotalWin,
			MiniGameWinAmount,
			BonusCaseWinAmount,
		}

		/// <summary>
		/// Target display: WinBox is counted up locally by RollUp, and BalanceBox is delegated to
		/// the balance box executor.
		/// </summary>
		public enum BalanceType
		{
			WinBox,
			BalanceBox,
		}

		/// <summary>
		/// Guards SafeComplete so the task completes once, whichever arrives first: the end of the
		/// roll-up or a skip.
		/// </summary>
		private bool _running;
		private bool _playSound;
		private long _winAmount;
		private readonly ITicker _ticker;
		private readonly float _duration;
		private readonly AmountType _amountType;
		private readonly BalanceType _balanceType;
		private readonly DondClaimModel _claimModel;
		private readonly IWinDataProvider _winDataProvider;
		private readonly ISpinDataProvider _spinDataProvider;
		private readonly IBalanceBoxExecutor _balanceBoxExecutor;
		private readonly DONDSkipBalanceRollUp _balanceRollUp;
		private readonly IWinBoxExecutor _winBoxExecutor;
		private readonly IAudioSources _audioSource;
		private readonly DondConfig _config;
		/// <summary>
		/// Elapsed roll-up seconds, clamped to _duration by RollUp.
		/// </summary>
		private float _timer;

		public DONDUpdateBalanceBox(AmountType amountType, BalanceType balanceType, float duration, bool playSound,
			DondClaimModel claimModel, DONDSkipBalanceRollUp balanceRollUp,
			IWinDataProvider winDataProvider, IBalanceBoxExecutor balanceBoxExecutor, ISpinDataProvider spinDataProvider,
			ITicker ticker, IWinBoxExecutor winBoxExecutor, IAudioSources audioSource, DondConfig config)
		{
			_ticker = ticker;
			_duration = duration;
			_claimModel = claimModel;
			_amountType = amountType;
			_balanceType = balanceType;
			_balanceRollUp = balanceRollUp;
			_winDataProvider = winDataProvider;
			_balanceBoxExecutor = balanceBoxExecutor;
			_spinDataProvider = spinDataProvider;
			_winBoxExecutor = winBoxExecutor;
			_audioSource = audioSource;
			_playSound = playSound;
			_config = config;
		}

		public override void Execute()
		{
			_winAmount = GetAmount();
			if (_winAmount > 0)
			{
				switch (_balanceType)
				{
					case BalanceType.WinBox:
						_running = true;
						_balanceRollUp.OnSkip += SafeComplete;
						_timer = 0;
						_ticker.SecondsTicked += RollUp;
						break;

					case BalanceType.BalanceBox:
						_running = true;
						_balanceRollUp.OnSkip += SafeComplete;
						// The executor calls SafeComplete when its roll-up ends. A skip may call
						// it earlier, and the _running guard ignores whichever call comes second.
						_balanceBoxExecutor.ShowBalanceRollup(_winAmount, 0, _duration, SafeComplete);
						if (_playSound)
						{
							// Sound plays only on the balance-box path; the win-box path ignores
							// _playSound.
							_audioSource.SoundEffects.PlayOneShot(_config.BalanceRollUpSFX().Audio, _config.BalanceRollUpSFX().Volume);
						}
						break;
				}
			}
			else
			{
				_running = false;
				Complete();
			}
		}

		/// <summary>
		/// Returns the positive amount from the configured source, or 0 when that source has
		/// nothing. A result of 0 makes Execute complete without a roll-up.
		/// </summary>
		private long GetAmount()
		{
			switch (_amountType)
			{
				case AmountType.WinDataTotalWin:
					if (_winDataProvider.HasWin())
					{
						return _winDataProvider.TotalWin;
					}
					break;

				case AmountType.MiniGameWinAmount:
					if (_claimModel.Peek() > 0)
					{
						return _claimModel.Peek();
					}
					break;

				case AmountType.BonusCaseWinAmount:
					// The spin value must be a boxed long for this unboxing cast to succeed.
					var bonusWinAmount = (long)_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.bonusCaseWin.ToString()];
					if (bonusWinAmount > 0)
					{
						return bonusWinAmount;
					}
					break;
			}

			return 0;
		}

		private void RollUp(float delta)
		{
			// Example: with a win of 1000, a duration of 2 s and ticks of 0.5 s, the win box shows
			// 250, 500, 750 and 1000. The next tick takes the else branch, writes the exact amount
			// and completes.
			if (_timer < _duration)
			{
				_timer = Mathf.Min(_timer + delta, _duration);
				var amountSoFar = Mathf.Lerp(0, _winAmount, _timer / _duration);
				_winBoxExecutor.ShowWinAmount((long) amountSoFar);
			}
			else
			{
				// The final write uses the exact long amount, because the interpolated value
				// passes through float.
				_winBoxExecutor.ShowWinAmount(_winAmount);
				SafeComplete();
			}
		}

		private void SafeComplete()
		{
			if (!_running)
			{
				return;
			}
			_running = false;
			// Removing RollUp does nothing on the balance-box path, where it was never added,
			// because removing a handler that isn't subscribed has no effect.
			_ticker.SecondsTicked -= RollUp;
			_balanceRollUp.OnSkip -= SafeComplete;
			Complete();
		}
	}
}
