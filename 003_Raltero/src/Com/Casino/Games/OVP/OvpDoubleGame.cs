/*
 * Runs the double-up bonus round. reset shuffles the shared deck and sets the stake. DealDouble
 * draws five cards, with index 0 as the dealer's card. CheckWinning compares the picked card's
 * rank with the dealer's, updates the stake and messages, and reports the outcome through
 * OvpGameEvents. Each round needs DealDouble before CheckWinning.
 */
using Raltero;
using Raltero.Cards;
using System;
using UnityEngine.Serialization;

namespace Com.Casino.Games.OVP
{
	public class OvpDoubleGame
	{
		Deck mDeck;
		Card[] mHand;
		OvpGameEvents _ovpGameEvents;
		
		public Card[] getCards()
		{
			return mHand;
		}

		public void setCards(Card[] cards)
		{
			mHand = cards;
		}

		/// <summary>
		/// Counts the DealDouble calls since reset. With maxDouble at 3, wins on deals 1 and 2
		/// return Win, and a win on deal 3 returns Final.
		/// </summary>
		public int doubleCount = 0;
		int riskAmount		= 0;
		string winningMsg = "";
		string gameMsg	="";
		int winningNum	=0;
		int maxDouble	=3;
		string inviteStr="Would you like to double your ";

		public OvpDoubleGame(Deck deck, OvpGameEvents ovpGameEvents)
		{
			mHand = new Card [5];
			mDeck = deck;
			_ovpGameEvents = ovpGameEvents;
		}
		
		public void reset(int risk)
		{
			mDeck.Shuffle();
			riskAmount = risk;
			winningNum = 0;
			doubleCount = 0;
		}

		public string getWinningMsg()
		{
			return winningMsg;
		}

		public string getGameMsg()
		{
			return gameMsg;
		}

		public int getWinningNum()
		{
			return winningNum;
		}

		public String GetInviteMsg(int risk)
		{
			return inviteStr + risk + " tokens?";
		}
		

		public Card[] DealDouble()
		{
			// Incremented before the comparison, so CheckWinning sees the count that includes the
			// current deal.
			doubleCount++;
			
			for (int i = 0; i < 5; i++)
			{
				mHand[i] = mDeck.GetNextCard();
			}
			
			// mHand[0] is the card the player must beat; slots 1 to 4 are the player's choices.
			gameMsg = "Pick a card. Beat the " + CardUtils.GetCardRankDisplayName(mHand[0].Rank) + 
				" and double your " + riskAmount.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture) + " tokens!";
			return mHand;
		}
		public DoubleResult CheckWinning(int cardIdx)
		{
			DoubleResult result;
			var pl_rank = (CardRank)mHand[cardIdx].Rank;
			var ai_rank = (CardRank)mHand[0].Rank;
			int pl_cnt = (int)pl_rank;
			int ai_cnt = (int)ai_rank;

			if (ai_cnt < pl_cnt)
			{
				winningMsg = "Your " + Ovp.CardNames[pl_cnt] + " beats the " + Ovp.CardNames[ai_cnt];
				// A win pays double: a risk of 100 gives 200. The stake is raised to that amount
				// only when another double is allowed.
				winningNum = riskAmount * 2;
				if (doubleCount < maxDouble)
				{
					gameMsg = "Try again and double your " + winningNum.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture) + " tokens?";
					riskAmount = winningNum;
					result = DoubleResult.Win;
				}
				else
				{
					gameMsg = "That's your final DOUBLE. Tap DEAL to begin another poker hand.";				
					result = DoubleResult.Final;
				}
			} 
			else if (ai_cnt > pl_cnt)
			{
				winningMsg = "Your " + Ovp.CardNames[pl_cnt] + " loses to the " + Ovp.CardNames[ai_cnt];
				winningNum = 0;
				gameMsg="Tap DEAL to begin a new poker hand.";
				result = DoubleResult.Lose;
			} 
			else
			{
				winningMsg = "Your " + Ovp.CardNames[pl_cnt] + " equals the " + Ovp.CardNames[ai_cnt];
				// On a tie the stake is returned unchanged.
				winningNum = riskAmount;
				gameMsg="It's a push. Tap DEAL to begin a new poker hand.";
				result = DoubleResult.Push;
			}
			
			_ovpGameEvents.SendBonusEvent(result, riskAmount, winningNum, mHand[cardIdx].CardIndex, pl_rank, mHand[0].CardIndex, ai_rank);
			
			return result;
		}
		
		/// <summary>
		/// Starts at index 1 so the dealer's card is never picked. The card must equal one of slots
		/// 1 to 4.
		/// </summary>
		public DoubleResult CheckWinning(Card card)
		{
			int cardIdx = 1;
			for (;cardIdx < mHand.Length; cardIdx++)
			{
				if (mHand[cardIdx].Equals(card))
				{
					break;
				}
			}
			return CheckWinning(cardIdx);
		}

		/// <summary>
		/// Final is a win on the last allowed double.
		/// </summary>
		public enum DoubleResult
		{
			Win,
			Lose,
			Push,
			Final,
		}
	}
}
