using Games.classic_video_poker.ScriptsOnly.Scripts.Utils;
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic
{
    /// <summary>
    /// Playing card identified by rank and suit, which are fixed at construction, with mutable
    /// hold, highlight and bonus state. Equality and hashing use only rank and suit, so two cards
    /// with different hold or bonus values are equal.
    /// </summary>
    public class Card
    {
        public Card(CardSuit suit, CardRank rank)
        {
            Suit = suit;
            Rank = rank;
            Hold = false;
        }

        public CardRank Rank { get; private set; }
        public CardSuit Suit { get; private set; }
        public bool Hold { get; set; }
        public bool IsHighlightCard { get; set; }
        public int Bonus { get; set; }

        public CardFace Face
        {
            get { return CardUtils.CardRankToCardFace(Rank); }
        }

        public Cards CardIndex
        {
            // Packs the card as face + suit * 13. For example, face value 12 with suit value 2
            // gives 38.
            get { return (Cards)((int)Face + ((int)Suit * 13)); }
        }

        public void ToggleHold()
        {
            Hold = !Hold;
        }

        // Resets a card to its initial state
        public void Reset()
        {
            // Bonus is not cleared here.
            Hold = false;
            IsHighlightCard = false;
        }

        public override bool Equals(object obj)
        {
            Card other = obj as Card;

            if (other == null)
            {
                return false;
            }

            return other.Rank == Rank && other.Suit == Suit;
        }

        public override int GetHashCode()
        {
            return ((int)Suit * 397) ^ (int)Rank;
        }
    }
}
