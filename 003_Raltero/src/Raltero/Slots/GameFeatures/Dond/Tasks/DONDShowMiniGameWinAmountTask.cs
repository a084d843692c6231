/*
 * Writes the mini-game's claimed amount into the win box, optionally adding the base game's total
 * win first. It then raises the mini-game-ended event with that figure and the current total bet,
 * and completes at once.
 */
using System.Resources;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowMiniGameWinAmount")]
	[SPKParameter("With Base Win?", typeof(bool), Index = 0)]
	public class DONDShowMiniGameWinAmountTask : AbstractTask
	{
		private readonly DondClaimModel _claimModel;
		private readonly bool _withBaseWin;
		private readonly IWinBoxExecutor _winBoxExecutor;
		private readonly WinDataProvider _winDataProvider;
		private PublishMinigameEndedEvent miniGameEnd;
		private IBetModel betModel;

		private DONDShowMiniGameWinAmountTask(bool withBaseWin, DondClaimModel claimModel,
			IWinBoxExecutor winBoxExecutor, WinDataProvider winDataProvider, PublishMinigameEndedEvent _miniGameEnd, IBetModel _betModel)
		{
			_claimModel = claimModel;
			_withBaseWin = withBaseWin;
			_winBoxExecutor = winBoxExecutor;
			_winDataProvider = winDataProvider;
			miniGameEnd = _miniGameEnd;
			betModel = _betModel;
		}

		public override void Execute()
		{
			// Example: a base win of 500 with the flag set and a claim of 1200 shows 1700; with
			// the flag clear the win box shows 1200.
			long totalWin = _withBaseWin ? _winDataProvider.TotalWin : 0;
			// Peek reads the claim model's amount for display here.
			totalWin += _claimModel.Peek();
			_winBoxExecutor.ShowWinAmount(totalWin);
			// The event is skipped when it is null. The game is reported under the fixed key
			// "dondGame".
			miniGameEnd?.Invoke("dondGame", totalWin, betModel.CurrentTotalBet);
			Complete();
		}
	}
}
