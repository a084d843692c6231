using System;
using System.Collections.Generic;

namespace Raltero.Cards
{
    public class PokerHand
    {
        private Deck deck;
        private Card[] cards;
        private int numCards;
        private PokerHandResult handResult;
        /// <summary>
        /// The array is indexed directly by the CardRank numeric value. Fifteen slots cover Ace as
        /// the highest index used, in the range from Two to Ace.
        /// </summary>
        private int[] sameCardCount = new int[15];
        /// <summary>
        /// EvaluateHand sets this text. Before the first evaluation it is null.
        /// </summary>
        public string WinningMsg;

        public PokerHand()
        {
        }

        /// <summary>
        /// Create a poker hand with a specific amount of cards dealt from a certain deck of cards
        /// </summary>
        /// <param name="deck">Deck that you want to deal the cards from</param>
        /// <param name="numCards">Number of cards you want a hand to contain</param>
        public PokerHand(Deck deck, int numCards)
        {
            this.deck = deck;
            this.numCards = numCards;
            this.cards = new Card[numCards];
        }

        /// <summary>
        /// Request the cards from this PokerHand instance
        /// </summary>
        public Card[] GetCards()
        {
            return cards;
        }

        /// <summary>
        /// Set the cards
        /// </summary>
        public void SetCards(Card[] cards)
        {
            this.cards = cards;
        }

        /// <summary>
        /// Request the result of the hand
        /// </summary>
        public PokerHandResult GetHandResult()
        {
            return handResult;
        }

        /// <summary>
        /// Shuffle the deck and assign Card values from the newly shuffled deck.
        /// Resets the HandResult value
        /// </summary>
        public void GetFirstHand()
        {
            // The result resets here so that a bonus query between the deal and the evaluation
            // returns 0.
            handResult = PokerHandResult.None;

            deck.Shuffle();

            for (int index = 0; index < numCards; index++)
            {
                cards[index] = deck.GetNextCard();
                cards[index].Reset();
            }
        }

        /// <summary>
        /// Assign Card values to the second hand. This function will hold 
        /// on to any cards that have the Hold flag as true.
        /// </summary>
        public void GetSecondHand()
        {

            for (int index = 0; index < numCards; index++)
            {
                // Held cards keep their Card instance and state. Only replaced cards get Reset,
                // which clears flags such as IsHighlightCard.
                if (false == cards[index].Hold)
                {
                    cards[index] = deck.GetNextCard();
                    cards[index].Reset();
                }
            }
        }

        /// <summary>
        /// Evaluate the cards in the hand and set the appropriate hand result type
        /// </summary>
        /// <returns>The result of the hand</returns>
        public PokerHandResult EvaluateHand()
        {
            List<Card> holder = new List<Card>();
            for (int index = 0; index < numCards; index++)
            {
                holder.Add(cards[index]);
            }
            // The sorted copy is used for the straight and high-card checks. IsFlush and
            // GetSameCards read the unsorted cards array directly.
            holder.Sort(delegate(Card c1, Card c2) { return c1.Rank.CompareTo(c2.Rank); });
            bool flush = IsFlush();
            bool straight = IsStraight(holder);
            Card highCard = GetHighCard(holder);
            int[] sameCards = GetSameCards();
            // This is the default label for a hand with no combination. Every branch below that
            // finds a combination overwrites it.
            WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + " high";
            handResult = PokerHandResult.None;
            if (flush)
            {
                if (straight)
                {
                    // In a wheel straight (A-2-3-4-5), GetHighCard returns the Five, so only a
                    // Ten-to-Ace straight flush reaches the Royal Flush branch.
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
                // Passing 99, which is above Ace, tells SetHighlightCards to highlight all cards.
                SetHighlightCards(99, 0);
            }
            else if (straight)
            {
                WinningMsg = CardUtils.GetCardRankDisplayName(highCard, false) + "-high Straight";
                handResult = PokerHandResult.Straight;
                SetHighlightCards(99, 0);
            }
            else if (sameCards[0] == 4)
            {
                WinningMsg = "Four " + CardUtils.GetCardRankDisplayName((CardRank) sameCards[1], true);
                handResult = PokerHandResult.FourOfAKind;
                SetHighlightCards(sameCards[1], 0);
            }
            else if (sameCards[0] == 3)
            {
                // A rank counted by GetSameCards needs at least 2 cards, so a secondary count of 2
                // here means a second pair. That makes the hand a full house.
                if (sameCards[2] == 2)
                {
                    WinningMsg = "Full House, "
                                 + CardUtils.GetCardRankDisplayName((CardRank) sameCards[1], true)
                                 + " over "
                                 + CardUtils.GetCardRankDisplayName((CardRank) sameCards[3], true);
                    handResult = PokerHandResult.FullHouse;
                    SetHighlightCards(sameCards[1], sameCards[3]);
                }
                else
                {
                    WinningMsg = "Three " + CardUtils.GetCardRankDisplayName((CardRank) sameCards[1], true);
                    handResult = PokerHandResult.ThreeOfAKind;
                    SetHighlightCards(sameCards[1], 0);
                }
            }
            else if (sameCards[0] == 2)
            {
                if (sameCards[2] == 2)
                {
                    WinningMsg = "Two Pair, "
                                 + CardUtils.GetCardRankDisplayName((CardRank) sameCards[1], true)
                                 + " and "
                                 + CardUtils.GetCardRankDisplayName((CardRank) sameCards[3], true);
                    handResult = PokerHandResult.TwoPair;
                    SetHighlightCards(sameCards[1], sameCards[3]);
                }
                else
                {
                    WinningMsg = "Pair of " + CardUtils.GetCardRankDisplayName((CardRank) sameCards[1], true);
                    // Only pairs ranked 11 or higher score. For example, a pair of Tens (10) has
                    // the label "Pair of" text but its result stays None.
                    handResult = (sameCards[1] >= 11 ? PokerHandResult.JacksOrBetter : PokerHandResult.None);
                    SetHighlightCards(sameCards[1], 0);
                }
            }
            else
            {
                // With nothing else found, only the high card is highlighted. The result remains
                // None.
                SetHighlightCards((int) highCard.Rank, 0);
            }
            return handResult;
        }

        /// <summary>
        /// Calculate the bonus amount this hand is worth
        /// </summary>
        public int GetBonusAmount()
        {
            int bonusAmount = 0;
            // Card bonuses are paid only on a scoring hand, and they are summed across every card
            // in the hand, not just the highlighted ones.
            if (handResult != PokerHandResult.None)
                for (int index = 0; index < numCards; index++)
                {
                    bonusAmount += cards[index].Bonus;
                }
            return bonusAmount;
        }

        /// <summary>
        /// Determines if the hand is a Flush
        /// </summary>
        private bool IsFlush()
        {
            for (int index = 1; index < numCards; index++)
            {
                if (cards[index - 1].Suit != cards[index].Suit)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if the hand is a Straight
        /// </summary>
        private bool IsStraight(List<Card> sortedCards)
        {
            bool straight = true;
            int ndx;
            for (ndx = 1; ndx < sortedCards.Count; ndx++)
            {
                // Adjacent sorted ranks must differ by exactly 1. A gap or a duplicate rank ends
                // the check early, and ndx records the index where it stopped.
                if (sortedCards[ndx].Rank - sortedCards[ndx - 1].Rank > 1 ||
                    sortedCards[ndx].Rank == sortedCards[ndx - 1].Rank)
                {
                    straight = false;
                    break;
                }
            }
            // This is the Ace-low wheel. It passes only when the first break falls on the last
            // pair, which means 2 through 5 were consecutive and the Ace is the outlier. The check
            // assumes a five-card hand.
            if (ndx == (sortedCards.Count - 1) && sortedCards[0].Rank == CardRank.Two && sortedCards[4].Rank == CardRank.Ace)
            {
                straight = true;
            }
            return straight;
        }

        /// <summary>
        /// Returns the highest card based on sorted cards
        /// Assumes the cards are in ascending order
        /// </summary>
        private Card GetHighCard(List<Card> sortedCards)
        {
            if (IsStraight(sortedCards) && sortedCards[0].Rank == CardRank.Two && sortedCards[4].Rank == CardRank.Ace)
            {
                // In a wheel the Five is the high card, so with the sort order 2,3,4,5,A it is
                // returned from index 3.
                return sortedCards[3];
            }
            else
            {
                return sortedCards[4];
            }
        }

        /// <summary>
        /// Clears the card count array
        /// </summary>
        private void resetCardCount()
        {
            for (int index = (int) CardRank.Two; index <= (int) CardRank.Ace; index++)
            {
                sameCardCount[index] = 0;
            }
        }

        /// <summary>
        /// return an array of same cards
        /// </summary>
        private int[] GetSameCards()
        {
            resetCardCount();
            int index;
            for (index = 0; index < numCards; index++)
            {
                sameCardCount[(int) cards[index].Rank]++;
            }
            // The layout is [top count, top rank, second count, second rank]. Counts start at 1 so
            // that single cards never register, and a rank of 1 means none was found.
            int[] sameCards = { 1, 1, 1, 1 };
            for (index = (int) CardRank.Two; index <= (int) CardRank.Ace; index++)
            {
                // Strict comparisons mean ties go to the lower rank that was scanned first. For
                // two pairs, for example 5-5-9-9, this gives [2,9,2,5], with the higher pair
                // first.
                if (sameCardCount[index] > sameCards[0])
                {
                    sameCards[2] = sameCards[0];
                    sameCards[3] = sameCards[1];
                    sameCards[0] = sameCardCount[index];
                    sameCards[1] = index;
                }
                else if (sameCardCount[index] > sameCards[2])
                {
                    sameCards[2] = sameCardCount[index];
                    sameCards[3] = index;
                }
            }

            return sameCards;
        }

        /// <summary>
        /// Set the cards to be highlighted after a hand is evaluated.
        /// </summary>
        private void SetHighlightCards(int rank1, int rank2)
        {
            // Any rank above Ace, such as the value 99, means highlight the whole hand. Otherwise
            // only cards matching rank1 or rank2 are marked, and 0 matches no card.
            if (rank1 > (int) CardRank.Ace)
            {
                for (int index = 0; index < numCards; index++)
                {
                    cards[index].IsHighlightCard = true;
                }
                return;
            }
            for (int index = 0; index < numCards; index++)
            {
                if ((int) cards[index].Rank == rank1 || (int) cards[index].Rank == rank2)
                {
                    cards[index].IsHighlightCard = true;
                }
            }
        }
    }
}
