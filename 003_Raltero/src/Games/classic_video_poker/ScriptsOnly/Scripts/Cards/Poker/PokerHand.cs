/*
 * Holds and evaluates a draw poker hand. GetFirstHand shuffles the deck and deals numCards fresh
 * cards, the player marks cards with Hold, and GetSecondHand replaces the unheld cards from the
 * same deck. EvaluateHand then ranks the hand, sets WinningMsg, stores handResult and flags the
 * cards that form the result. The straight and high-card checks index the fifth sorted card, so
 * evaluation needs five cards. GetBonusAmount reads the stored result, so it must follow
 * EvaluateHand.
 */
using System.Collections.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker
{
	public class PokerHand
	{
		private Deck deck;
		private Card[] cards;
		private int numCards;
		private PokerHandResult handResult;
		/// <summary>
		/// Holds a count per rank, indexed by the rank's integer value; only the Two to Ace slots
		/// are cleared and used.
		/// </summary>
		private int[] sameCardCount = new int[15];
		public string WinningMsg;

	    public PokerHand()
	    {
	    }

		/// <summary>
		/// Dealing needs this constructor, because the parameterless one leaves deck and cards
		/// unset.
		/// </summary>
		public PokerHand(Deck deck, int numCards)
		{
			this.deck = deck;
			this.numCards = numCards;
			this.cards = new Card[numCards];
		}

		public Card[] GetCards()
		{
			return cards;
		}

		public void SetCards(Card[] cards)
		{
			this.cards = cards;
		}

		public PokerHandResult GetHandResult()
		{
			return handResult;
		}

		
		// Gets a new hand of card, to start the game
		public void GetFirstHand()
		{
			// Clearing the result here makes GetBonusAmount return 0 until the new hand is
			// evaluated.
			handResult = PokerHandResult.None;
			deck.Shuffle();
			for (int i=0; i<numCards; i++)
			{
				cards[i] = deck.GetNextCard();
				cards[i].Reset();
			}
		}
		

		// Swaps out non-held cards, after player selects some to hold
		public void GetSecondHand()
		{
			for (int i=0; i<numCards; i++)
			{
                if (!cards[i].Hold)
				{
				    cards[i] = deck.GetNextCard();
				    cards[i].Reset();
				}
			}
		}

		/// <summary>
		/// Determines the winning hand and returns it
		/// </summary>
		public PokerHandResult EvaluateHand()
		{
			// Sorting a copy by rank keeps the dealt order of cards, which Hold and highlighting
			// work on.
			List<Card> sortedCards = new List<Card>();
			for (int i=0; i<numCards; i++)
			{
				sortedCards.Add(cards[i]);
			}
			sortedCards.Sort((c1, c2) => (c1.Rank.CompareTo(c2.Rank)));
			bool isFlush = IsFlush();
			bool isStraight = IsStraight(sortedCards);
			Card highCard = GetHighCard(sortedCards);
			int[] sameCards = GetSameCards();
			WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + " high";
			handResult = PokerHandResult.None;
			if (isFlush)
			{
				if (isStraight)
				{
					// Because GetHighCard returns the Five for A-2-3-4-5, a low straight flush is
					// not taken for a Royal Flush.
					if (highCard.Rank == CardRank.Ace)
					{
						WinningMsg = "Royal Flush";
						handResult = PokerHandResult.RoyalFlush;
					}
					else
					{
						WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + "-high Straight Flush";
						handResult = PokerHandResult.StraightFlush;
					}	
				}
				else
				{
					WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + "-high Flush";
					handResult = PokerHandResult.Flush;
				}
				// 99 is above every rank value, which makes SetHighlightCards flag all cards.
				SetHighlightCards(99, 0);
			}
			else if (isStraight)
			{
				WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + "-high Straight";
				handResult = PokerHandResult.Straight;
				SetHighlightCards(99, 0);
			}
			else if (sameCards[0] == 4)
			{
				WinningMsg = "Four " + CardUtils.GetCardRankDisplayName((CardRank)sameCards[1], true);
				handResult = PokerHandResult.FourOfAKind;
				SetHighlightCards(sameCards[1], 0);
			}
			else if (sameCards[0] == 3)
			{
				if (sameCards[2] == 2)
				{
					WinningMsg = "Full House, " + CardUtils.GetCardRankDisplayName((CardRank)sameCards[1], true) + " over " +
									 CardUtils.GetCardRankDisplayName((CardRank)sameCards[3], true);
					handResult = PokerHandResult.FullHouse;
					SetHighlightCards(sameCards[1], sameCards[3]);
				}
				else
				{
					WinningMsg = "Three "+ CardUtils.GetCardRankDisplayName((CardRank)sameCards[1], true);
					handResult = PokerHandResult.ThreeOfAKind;
					SetHighlightCards(sameCards[1], 0);
				}
			}
			else if (sameCards[0] == 2)
			{
				if (sameCards[2] == 2)
				{
					WinningMsg = "Two Pair, " + CardUtils.GetCardRankDisplayName((CardRank)sameCards[1], true) + " and " +
									CardUtils.GetCardRankDisplayName((CardRank)sameCards[3], true);
					handResult = PokerHandResult.TwoPair;
					SetHighlightCards(sameCards[1], sameCards[3]);
				}
				else
				{
					WinningMsg = "Pair of " + CardUtils.GetCardRankDisplayName((CardRank)sameCards[1], true);
					// A pair whose rank value is 11 or more pays as JacksOrBetter; a lower pair
					// still gets a message and a highlight, but its result is None.
					handResult = (sameCards[1] >= 11) ? PokerHandResult.JacksOrBetter : PokerHandResult.None;
					SetHighlightCards(sameCards[1], 0);
				}
			}
			else
			{
				SetHighlightCards((int)highCard.Rank, 0);
			}

			return handResult;
		}

		/// <summary>
		/// Determines the bonus amount the player gets for winning hand
		/// </summary>
		public int GetBonusAmount()
		{
			int bonus = 0;
			// The bonus is the sum of each card's Bonus, paid only when the last evaluation was a
			// winning result.
			if (handResult != PokerHandResult.None)
			{
				for (int i = 0; i < numCards; i++)
				{
					bonus += cards[i].Bonus;
				}
			}
			return bonus;
		}
		
		private bool IsFlush() 
		{
			for (int i = 1; i < numCards; i++) 
			{
				if (cards[i-1].Suit != cards[i].Suit) 
				{
					return false;
				}
			}
			return true;
		}

		private bool IsStraight(List<Card> sortedCards)	
		{
			bool straight = true;
			int i = 1;
			// Scans neighbours in sorted order and stops at the first gap or repeated rank.
			for (; i < sortedCards.Count; ++i) 
			{
				if ((int)sortedCards[i].Rank - (int)sortedCards[i-1].Rank > 1 ||
					(sortedCards[i].Rank == sortedCards[i-1].Rank)) 
				{
					straight = false;
					break;
				}
			}
			// Low-Ace straight: stopping at the last index means the first four cards were
			// consecutive. So 2,3,4,5,A stops at i = 4 on the Ace's gap, and with a Two first and
			// an Ace last it counts as a straight.
			if (i == (sortedCards.Count - 1) && 
				sortedCards[0].Rank == CardRank.Two &&
				sortedCards[4].Rank == CardRank.Ace)
			{
				straight = true;
			}
			return straight;
		}


		// Returns the highest ranked card
		private Card GetHighCard(List<Card> sortedCards)
		{
			if (IsStraight(sortedCards) &&
				sortedCards[0].Rank == CardRank.Two &&
				sortedCards[4].Rank == CardRank.Ace)
			{
				// In A-2-3-4-5 the Ace plays low, so the Five at index 3 is the high card.
				return sortedCards[3];
			}
			return sortedCards[4];
		}


		private void resetCardCount() 
		{
			for (int i = (int)CardRank.Two; i <= (int)CardRank.Ace; ++i) 
			{
				sameCardCount[i] = 0;
			}
		}


		// Returns a list of how many cards are the same
		private int[] GetSameCards()
		{
			resetCardCount();

			for (int i = 0; i < numCards; ++i) 
			{
				sameCardCount[(int)cards[i].Rank]++;
			}
			
			// Layout is [top count, its rank, second count, its rank]. Counts start at 1, so only
			// repeated ranks are recorded, and equal counts keep the lower rank first. For
			// 7,7,K,K,2 this gives [2, rank of 7, 2, rank of K]. For a full house whose pair ranks
			// below the triple, the pair moves into the second slot once the triple is reached.
			int[] retList = new int[]{1,1,1,1};

			for (int i = (int)CardRank.Two; i <= (int)CardRank.Ace; ++i) 
			{
				if (sameCardCount[i] > retList[0])
				{
					retList[2] = retList[0];
					retList[3] = retList[1];
					retList[0] = sameCardCount[i];
					retList[1] = i;
				}
				else if(sameCardCount[i] > retList[2])
				{
					retList[2] = sameCardCount[i];
					retList[3] = i;
				}
			}
			return retList;
		}
		
		private void SetHighlightCards(int rank1, int rank2)
		{
			// Rank values above 14 act as a flag to highlight the whole hand.
			if (rank1 > 14)
			{
				for (int i = 0; i < numCards; i++)
				{
					cards[i].IsHighlightCard = true;
				}
				return;
			}

			for (int i = 0; i < numCards; i++)
			{
				if ((int) cards[i].Rank == rank1 || (int) cards[i].Rank == rank2)
				{
					cards[i].IsHighlightCard = true;
				}
			}
		}
	}
}
