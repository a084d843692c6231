/*
 * Runs one deuces-wild video poker session on a shared deck and hand. It picks a starting bet from
 * the balance, charges the bet in FirstDeal, replaces unheld cards and scores them in SecondDeal,
 * then turns the hand's multiplier into a payout in CheckWinning. Calls must follow that order,
 * because CheckWinning reads the multiplier that SecondDeal's evaluation stored. Balance changes
 * go through the balance service as async deltas tagged with the game source, and the paths that
 * pay out flag the next balance update to be ignored. The double game reuses the same deck and
 * moves its stake and winnings through the same service.
 */
using Raltero.Services.NetworkServices;
using Modules.Game.Poker;
using UnityEngine;
using Zenject;

public class DWPoker{
	
	private DWDeck deck;
	private DWHand hand;
	
	private IBalanceModel _balanceModel;
	private SignalBus _messageBus;
	private readonly Modules.Game.Scripts.App.IGameAnalyticsService _gameAnalytics;
	private IBalanceService _balanceService;
	
	private int betIdx;
	private int handsCount;
	private int winsCount;

	public bool bonusAdded = false;
	public int bonusWon = 0;
	
	private DWDoubleGame doubleGame;
	
	private float bonusPool;
	
	private int winsInARow;
	private int bonusCount;
	private string _source = "deucesWild";
	private int bonusLimit = 10;

	public DWPoker(IBalanceModel balanceModel, SignalBus messageBus,
		Modules.Game.Scripts.App.IGameAnalyticsService gameAnalytics
		, IBalanceService balanceService)
	{
		_balanceModel = balanceModel;
		_messageBus = messageBus;
		_gameAnalytics = gameAnalytics;
		_balanceService = balanceService;
		deck = new DWDeck();
		hand = new DWHand(deck);
		handsCount = 0;
		long balance = GetBalance();
		// Chooses the bet nearest to the balance divided by 100. The first bet above that value is
		// kept unless the bet below is strictly closer, and if no bet is above it the loop ends on
		// the last bet. For example, a balance of 1500 (15) between bets 10 and 20 gives two gaps
		// of 5, and the tie keeps 20.
		for (betIdx = 0; betIdx < DW.BETS.Length - 1; betIdx++) {
			if (DW.BETS[betIdx] > balance/100f) {
				if (betIdx > 0 && (DW.BETS[betIdx] - balance/100f) > (balance/100f - DW.BETS[betIdx - 1]))
					betIdx--;
				break;
			}
		}
	}

	public DWDeck getDeck(){return deck;}
	public DWHand getHand(){return hand;}
	public int getHandsCount(){return handsCount;}
	public int getWinsCount(){return winsCount;}
	public long GetBalance() { return _balanceModel.Balance; }
	public int GetBet() { return  DW.BETS[betIdx]; }
	
	public bool IncreaseBet() {
		if (betIdx == DW.BETS.Length - 1) return false;
		betIdx++;
		_gameAnalytics.FirePokerBetChange(DW.BETS[betIdx], DW.BETS[betIdx-1]);
		return true;
	}
	
	public bool DecreaseBet() {
		if (betIdx == 0) return false;
		betIdx--;
		_gameAnalytics.FirePokerBetChange(DW.BETS[betIdx], DW.BETS[betIdx+1]);
		return true;
	}

	public void ReduceBetToBalance(){
		// Steps down one bet at a time until the bet fits the balance or the lowest bet is
		// reached.
		while(GetBet()>GetBalance()){
			if (!DecreaseBet())break;
		}
	}
	
	public DWCard[] FirstDeal()
	{
		if (_balanceModel.CanWager(GetBet()))
		{
			_gameAnalytics.FirePokerRoundStarted(GetBet());

			handsCount++;
            _balanceService.UpdateBalanceAsync(-GetBet(), _source);
			// The integer part cancels back to the bet itself, so the pool grows by a hundredth of
			// the bet: a bet of 50 adds 0.5.
			bonusPool += GetBet()*100/100/100f;
			
			hand.GetFirstHand();
			return hand.GetCards();      
		}
		else
		{
			// Returns null when the bet cannot be wagered, so callers must check the result before
			// using the cards.
			DeucesWild.SetIgnoreNextBalanceUpdate(false);
			_gameAnalytics.FireOutOfTokens(GetBet(), -1);
			return null;
		}
	}
	
	public DWCard[] SecondDeal(){
		hand.GetSecondHand();
		hand.EvaluateHand();
		return hand.GetCards();
	}
	
	public int CheckWinning(){
		int win = hand.WinningNum;
		bonusAdded = CheckBonus(win);
		// The analytics event gets the multiplier times the bet, before any bonus; the returned
		// payout also adds GetBonus, which here adds 0.
		_gameAnalytics.FirePokerRoundFinished(GetBet(), win * GetBet(), getHand().WinningMsg);
		if (win > 0) {
			winsCount++;
			win *= GetBet();
			
			bonusWon = GetBonus();
			win += bonusWon;
			
			DeucesWild.SetIgnoreNextBalanceUpdate();
		}
		return win;
	}
	
	public DWDoubleGame LaunchDouble(int risk){
		
		// Created once and reused with the same deck, so its draws take from the cards the poker
		// hand also deals from.
		if (doubleGame == null){
			doubleGame = new DWDoubleGame(deck);
		}
		_balanceService.UpdateBalanceAsync(-risk, _source);
		doubleGame.reset(risk);
		return doubleGame;
		
	}
	
	public void NoThanks(){
		_gameAnalytics.FirePokerDoubleNoThanks(GetBet(), hand.WinningNum * GetBet(), getHand().WinningMsg);
	}
	
	public void continueDouble(){
		_gameAnalytics.FirePokerDoubled(GetBet(), doubleGame.getWinningNum(), 
			doubleGame.shownCard.Suit.ToString() + "_" + DW.CardNames[doubleGame.shownCard.Rank],
			doubleGame.lastTestedHand.Suit.ToString() + "_" + DW.CardNames[doubleGame.lastTestedHand.Rank]);
						
		_balanceService.UpdateBalanceAsync(-doubleGame.getWinningNum(), _source);
	}
	
	public void awardDoubleWin(){
		DeucesWild.SetIgnoreNextBalanceUpdate();
		_balanceService.UpdateBalanceAsync(doubleGame.getWinningNum(), _source);
	}
	
	public void FinishDouble(){
		_gameAnalytics.FirePokerDoubled(GetBet(), doubleGame.getWinningNum(), 
			doubleGame.shownCard.Suit.ToString() + "_" + DW.CardNames[doubleGame.shownCard.Rank],
			doubleGame.lastTestedHand.Suit.ToString() + "_" + DW.CardNames[doubleGame.lastTestedHand.Rank]);
		
		DeucesWild.SetIgnoreNextBalanceUpdate();
		_balanceService.UpdateBalanceAsync(doubleGame.getWinningNum(), _source);
	}
	
    public void setBonusLimit(int var) {
        bonusLimit = var;
    }
	
	/// <summary>
	/// Up to three triggers can fire in one call, and each raises bonusCount only while it is below
	/// bonusLimit: a multiplier of exactly 4, a third win in a row (which restarts the streak), and
	/// every tenth hand counted by FirstDeal.
	/// </summary>
	private bool CheckBonus(int won){
		
		bool bonus = false;
		if (won > 0) {
			winsInARow++;
		} else {
			winsInARow = 0;
		}
		
		if (won == 4 && bonusCount < bonusLimit){
			bonusCount++;
			bonus = true;
		}
		
		if (winsInARow == 3 && bonusCount < bonusLimit){
			bonusCount++;
			bonus = true;
			winsInARow = 0;
		}
		

		//Determine if a new bonus should be started
		if (handsCount % 10 == 0 && bonusCount < bonusLimit) {
			
			int winAmount = 0;
			// Takes whole multiples of 5 out of the pool: 12.3 floors to 10, which leaves 2.3.
			if (bonusPool >= 5f){
				winAmount = (int) ((Mathf.Floor(bonusPool/5f))*5f);
				bonusPool -= winAmount;
			}
			
			bonusCount++;
			bonus = true;	
		}
		return bonus;
	}
	
	private int GetBonus(){
		return 0;
	}

	public void RemoveBonus(){
	}

}
