/*
 * Forwards game bets and winnings into the Winners Rush service by listening on the Zenject
 * SignalBus. Init is called by injection and subscribes three bet signals to OnBetPlaced
 * overloads, chosen by signal type, and three result signals to their winnings handlers. Each
 * handler pulls one amount off its signal and passes it straight to ContributeGameBet or
 * ContributeGameWinnings. OnDestroy removes the same six subscriptions so a destroyed component is
 * no longer called.
 */
using Frame.Logger;
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.WinnersRush
{
	public class GameWinnersRushContributor : MonoBehaviour
	{
		private SignalBus _signalBus;
		private IGameActivationModel _gameModel;
		private IWinnersRushService _winnersRushService;

		[Inject]
		private void Init(SignalBus signalBus, IGameActivationModel gameModel, IWinnersRushService winnersRushService)
		{
			_signalBus = signalBus;
			_gameModel = gameModel;
			_winnersRushService = winnersRushService;
			// The three bet signals share one method name; the compiler picks the overload that
			// matches each signal type.
			_signalBus.Subscribe<BetPlacedSignal>(OnBetPlaced);
			_signalBus.Subscribe<PokerRoundStartSignal>(OnBetPlaced);
			_signalBus.Subscribe<BingoSessionStartedSignal>(OnBetPlaced);
			_signalBus.Subscribe<PokerRoundOverSignal>(OnPokerResults);
			_signalBus.Subscribe<SpinSuccessSignal>(OnSpinSuccess);
			_signalBus.Subscribe<BingoResultSignal>(OnBingoResult);
		}
		
		private void OnBetPlaced(BetPlacedSignal signal)
		{
			_winnersRushService.ContributeGameBet(signal.TotalBet);
		}
		
		private void OnBetPlaced(PokerRoundStartSignal signal)
		{
			_winnersRushService.ContributeGameBet(signal.Bet);
		}
		
		private void OnBetPlaced(BingoSessionStartedSignal signal)
		{
			// A bingo session's bet is card value times selected cards, e.g. 500 × 4 = 2000.
			long bet = signal.CardValue * signal.SelectedCards;
			_winnersRushService.ContributeGameBet(bet);
		}
		
		private void OnBingoResult(BingoResultSignal signal)
		{
			_winnersRushService.ContributeGameWinnings(signal.CoinsGained);
		}
		
		private void OnPokerResults(PokerRoundOverSignal signal)
		{
			_winnersRushService.ContributeGameWinnings(signal.CoinsRewarded);
		}
		
		private void OnSpinSuccess(SpinSuccessSignal signal)
		{
			_winnersRushService.ContributeGameWinnings(signal.Winnings);
		}

		private void OnDestroy()
		{
			// TryUnsubscribe does not throw for a subscription that is not present, so teardown
			// works even if Init never ran.
			_signalBus.TryUnsubscribe<BetPlacedSignal>(OnBetPlaced);
			_signalBus.TryUnsubscribe<PokerRoundStartSignal>(OnBetPlaced);
			_signalBus.TryUnsubscribe<BingoSessionStartedSignal>(OnBetPlaced);
			_signalBus.TryUnsubscribe<PokerRoundOverSignal>(OnPokerResults);
			_signalBus.TryUnsubscribe<SpinSuccessSignal>(OnSpinSuccess);
			_signalBus.TryUnsubscribe<BingoResultSignal>(OnBingoResult);
		}
	}
}
