/*
 * Sends analytics-style game events. Each method has the Zenject instantiator build a new
 * PokerGameEventPropertyWrapper, fills in the fields that event needs, and calls the matching send
 * method. Nothing is kept between calls. OvpDoubleGame calls SendBonusEvent after every double-up
 * comparison.
 */
using UnityEngine;
using Raltero.Cards;
using Zenject;

public class OvpGameEvents
{
	/// <summary>
	/// Filled in by Zenject injection; every send method needs it, so the object must come from the
	/// container.
	/// </summary>
	[Inject]
	private IInstantiator _instantiator;
	public void SendDealEvent (int betAmount)
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.TokensWagered = (ulong)betAmount;
		props.SendDealEvent();
	}
	
	public void SendDealEvent()
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.SendDealEvent();
	}
	
	public void SendRoundOverEvent(long betAmount, long tokensWon, PokerHandResult result)
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.TokensWagered = (ulong)betAmount;
		props.TokensWon = (ulong)tokensWon;
		props.HandResult = result;
		// Depends on the enum order: every result at or above JacksOrBetter counts as a winning
		// hand.
		props.WinningHand = (result >= PokerHandResult.JacksOrBetter);
	
		props.SendRoundOverEvent(tokensWon, result.ToString());
	}
	
	public void SendDoubleNoThanksEvent(long betAmount, long tokensWon, PokerHandResult result)
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.TokensWagered = (ulong)betAmount;
		props.TokensWon = (ulong)tokensWon;
		props.HandResult = result;
		props.WinningHand = (result >= PokerHandResult.JacksOrBetter);
				
		props.SendDoubleNoThanksEvent(tokensWon, result.ToString());
	}
	
	public void SendBetChangedEvent(long currentBet, long previousBet)
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.SendBetChangeEvent(currentBet, previousBet);
	}

	/// <summary>
	/// Final is reported as a win. Any value not listed stays at the default of Lose.
	/// </summary>
	private static DoubleResultType MapOvpDoubleResult(Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult ovpResult)
	{
		DoubleResultType result = DoubleResultType.Lose;
		switch (ovpResult)
		{
		case Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Win:
		case Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Final:
			result = DoubleResultType.Win;
			break;
		case Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Lose:
			result = DoubleResultType.Lose;
			break;
		case Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Push:
			result = DoubleResultType.Push;
			break;
				
		}
		return result;
	}

	public void SendBonusEvent(Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult result, int betAmount, int winAmount, 
	 	Raltero.Cards.Cards myCard, CardRank myRank, Raltero.Cards.Cards yourCard, CardRank yourRank)
	{
		var props = _instantiator.Instantiate<PokerGameEventPropertyWrapper>();
		props.TokensWagered = (ulong)betAmount;
		props.TokensWon = (ulong)winAmount;
		// Both Win and Final count as winning the double game.
		props.WonDoubleGame = (result == Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Win || result == Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Final);
		props.DoubleResult = MapOvpDoubleResult(result);
		// WinOut marks only the win on the last allowed double.
		props.WinOut = (result == Com.Casino.Games.OVP.OvpDoubleGame.DoubleResult.Final);
		props.MyCard = myCard;
		props.MyRank = myRank;
		props.YourCard = yourCard;
		props.YourRank = yourRank;
		
		props.SendDoubleGameEvent();
	}
}
