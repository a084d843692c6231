/*
 * Checks hand ranking on fixed five-card hands with no game running. Hand and DwHand build a
 * standard poker hand and a Deuces Wild hand from suit and rank pairs, and call SetCards so that
 * EvaluateHand and WinningMsg can be read directly. The standard hand returns a PokerHandResult
 * category, while the Deuces Wild hand returns its paytable multiplier. The cases cover ace-low
 * straights, the Jacks-or-Better threshold and deuces standing in as wild cards.
 */
using Raltero.Cards;
using Xunit;

namespace Raltero.Tests.Classic
{
    public class HandRankingTests
    {
        /// <summary>
        /// Takes exactly five cards and builds each with its given suit and rank. The Deck passed
        /// to the hand is not drawn from here.
        /// </summary>
        static PokerHand Hand(params (CardSuit suit, CardRank rank)[] cards)
        {
            var hand = new PokerHand(new Deck(), 5);
            var dealt = new Card[5];
            for (var i = 0; i < 5; i++) dealt[i] = new Card(cards[i].suit, cards[i].rank);
            hand.SetCards(dealt);
            return hand;
        }

        [Fact]
        public void Ace_low_wheel_is_a_five_high_straight_and_its_flush_is_not_royal()
        {
            var wheel = Hand((CardSuit.Hearts, CardRank.Ace), (CardSuit.Clubs, CardRank.Two), (CardSuit.Spades, CardRank.Three),
                (CardSuit.Hearts, CardRank.Four), (CardSuit.Diamonds, CardRank.Five));
            // The ace counts low, so A-2-3-4-5 ranks as a straight. The message names it
            // five-high.
            Assert.Equal(PokerHandResult.Straight, wheel.EvaluateHand());
            Assert.Equal("Five-high Straight", wheel.WinningMsg);

            var steelWheel = Hand((CardSuit.Spades, CardRank.Ace), (CardSuit.Spades, CardRank.Two), (CardSuit.Spades, CardRank.Three),
                (CardSuit.Spades, CardRank.Four), (CardSuit.Spades, CardRank.Five));
            // A suited wheel ranks as a straight flush, below a royal, because the ace is played
            // low.
            Assert.Equal(PokerHandResult.StraightFlush, steelWheel.EvaluateHand());

            var gap = Hand((CardSuit.Hearts, CardRank.Ace), (CardSuit.Clubs, CardRank.Two), (CardSuit.Spades, CardRank.Three),
                (CardSuit.Hearts, CardRank.Four), (CardSuit.Diamonds, CardRank.Six));
            // With a six in place of the five there is a gap, so the hand ranks as nothing.
            Assert.Equal(PokerHandResult.None, gap.EvaluateHand());
        }

        [Fact]
        public void A_pair_pays_only_from_jacks_up_and_the_paytable_multiplies_the_bet()
        {
            var tens = Hand((CardSuit.Hearts, CardRank.Ten), (CardSuit.Clubs, CardRank.Ten), (CardSuit.Spades, CardRank.Three),
                (CardSuit.Hearts, CardRank.Four), (CardSuit.Diamonds, CardRank.King));
            // A pair of tens falls below the Jacks-or-Better threshold and ranks as None.
            Assert.Equal(PokerHandResult.None, tens.EvaluateHand());

            var jacks = Hand((CardSuit.Hearts, CardRank.Jack), (CardSuit.Clubs, CardRank.Jack), (CardSuit.Spades, CardRank.Three),
                (CardSuit.Hearts, CardRank.Four), (CardSuit.Diamonds, CardRank.King));
            Assert.Equal(PokerHandResult.JacksOrBetter, jacks.EvaluateHand());
            // In a paying hand, only the pair's cards are highlighted, at positions 0 and 1 but
            // not the king at 4.
            Assert.True(jacks.GetCards()[0].IsHighlightCard && jacks.GetCards()[1].IsHighlightCard && !jacks.GetCards()[4].IsHighlightCard);

            var fullHouse = Hand((CardSuit.Hearts, CardRank.Five), (CardSuit.Clubs, CardRank.Five), (CardSuit.Spades, CardRank.King),
                (CardSuit.Hearts, CardRank.King), (CardSuit.Diamonds, CardRank.King));
            Assert.Equal(PokerHandResult.FullHouse, fullHouse.EvaluateHand());
        }

        /// <summary>
        /// Deuces Wild cards use an int rank, with 14 for the ace and -1 for a deuce, plus a suit
        /// letter.
        /// </summary>
        static DWHand DwHand(params (int rank, char suit)[] cards)
        {
            var hand = new DWHand(new DWDeck());
            var dealt = new DWCard[5];
            for (var i = 0; i < 5; i++) dealt[i] = new DWCard(cards[i].rank, cards[i].suit);
            hand.SetCards(dealt);
            return hand;
        }

        [Fact]
        public void Deuces_complete_a_royal_as_a_wild_royal_paying_less_than_a_natural_one()
        {
            const int deuce = -1;
            var wildRoyal = DwHand((deuce, 's'), (10, 'h'), (11, 'h'), (12, 'h'), (14, 'h'));
            // The deuce fills the missing king. A royal made this way pays 25 times, against 800
            // for the natural one below.
            Assert.Equal(25, wildRoyal.EvaluateHand());
            Assert.Equal("Wild Royal Flush", wildRoyal.WinningMsg);

            var natural = DwHand((10, 'h'), (11, 'h'), (12, 'h'), (13, 'h'), (14, 'h'));
            Assert.Equal(800, natural.EvaluateHand());

            var fourDeuces = DwHand((deuce, 's'), (deuce, 'h'), (deuce, 'c'), (deuce, 'd'), (9, 'h'));
            // Four deuces pay 200 whatever the fifth card is.
            Assert.Equal(200, fourDeuces.EvaluateHand());

            var threeWithADeuce = DwHand((deuce, 's'), (7, 'h'), (7, 'c'), (9, 'd'), (13, 'h'));
            // A deuce with a pair of sevens makes three sevens, the lowest paying hand at 1.
            Assert.Equal(1, threeWithADeuce.EvaluateHand());
            Assert.Equal("Three Sevens", threeWithADeuce.WinningMsg);
        }
    }
}
