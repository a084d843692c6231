/*
 * Exposes the bet model to the bet view: model updates and Enable both push the current total bet,
 * and Disable asks the view to disable its buttons. Increase and decrease steps run only when the
 * model's next value differs from the current total.
 */
using System;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.BetPerLine
{
	public class BetSizePerLinePM : IBetSizePerLinePM, IBetPerLineExecutor, IDisposable
	{
		private IBetModel betModel;
		private IBalanceModel balanceModel;

		public event Action<int> ShowBetSizeRequested;
		public event Action DisableRequested;

		public BetSizePerLinePM(IBetModel betModel)
		{
			this.betModel = betModel;
			this.betModel.Updated += OnBetModelUpdated;
		}

		/// <summary>
		/// For example, if the current total is 100 and NextIncreaseBetValue also returns 100,
		/// CanIncrease is false and IncreaseBetSize does nothing.
		/// </summary>
		public bool CanIncrease => !(betModel.NextIncreaseBetValue() == betModel.CurrentTotalBet);
		
		public bool CanDecrease => !(betModel.NextDecreaseBetValue() == betModel.CurrentTotalBet);


		public void IncreaseBetSize()
		{
			if (CanIncrease)
			{
				betModel.IncreaseBet();
			}
		}

		public void DecreaseBetSize()
		{
			if (CanDecrease)
			{
				betModel.DecreaseBet();
			}
		}

		private void OnBetModelUpdated()
		{
			ShowBetSizeRequested?.Invoke(betModel.CurrentTotalBet);
		}

		/// <summary>
		/// Re-sends the current total so the view also refreshes its button states.
		/// </summary>
		public void Enable()
		{
			ShowBetSizeRequested?.Invoke(betModel.CurrentTotalBet);
		}

		public void Disable()
		{
			DisableRequested?.Invoke();
		}

		public void Dispose()
		{
			betModel.Updated -= OnBetModelUpdated;

			ShowBetSizeRequested = null;
			DisableRequested = null;
		}

	}
}
