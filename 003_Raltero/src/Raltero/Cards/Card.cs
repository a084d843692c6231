namespace Raltero.Cards
{
    /// <summary>
    /// Class that represents a card
    /// </summary>
    public class Card
    {

        /// <summary>
        /// Creates a card from a suit and rank
        /// </summary>
        public Card(CardSuit suit, CardRank rank)
        {
            Suit = suit;
            Rank = rank;
            Hold = false;
        }

        /// <summary>
        /// The card rank
        /// </summary>
        public CardRank Rank { get; private set; }

        /// <summary>
        /// The cards suit
        /// </summary>
        public CardSuit Suit { get; private set; }

        /// <summary>
        /// Property determining whether this card is held or not
        /// </summary>
        public bool Hold { get; set; }

        /// <summary>
        /// Property determining whether this was one of the result highlight cards, this can be used
        /// in conjuction with the card's hold property to highlight winning cards upon hand/win resolution
        /// Also aids in highlighting cards after each hand during player autohold.
        /// </summary>
        public bool IsHighlightCard { get; set; }

        /// <summary>
        /// Property determining the bonus granted to the card (gets granted during bonus hands)
        /// </summary>
        public int Bonus { get; set; }

        /// <summary>
        /// The cards face, Opposite to the Cards Rank.
        /// </summary>
        public CardFace Face
        {
            get
            {
                // Face is zero-based while Rank starts at 2, so Rank 2 maps to Face 0.
                return CardUtils.CardRankToCardFace(Rank);
            }
        }

        /// <summary>
        /// The cards index, the Cards enum used for representing unity textures.
        /// </summary>
        public Cards CardIndex
        {
            get
            {
                // Cards are laid out 13 per suit, so the index is Face + Suit * 13. For example,
                // Face 0 in suit 2 gives 26.
                return (Cards)((int)Face + ((int)Suit * 13));
            }
        }

        public void ToggleHold()
        {
            Hold = !Hold;
        }

        public void Reset()
        {
            // Bonus is not cleared here; only Hold and the highlight flag are reset.
            Hold = false;
            IsHighlightCard = false;
        }

        /// <summary>
        /// Override for card equality
        /// </summary>
        public override bool Equals(object obj)
        {
            Card card = obj as Card;
            if (card == null)
            {
                return false;
            }
            // Two cards are equal when rank and suit match; Hold, the highlight flag and Bonus are
            // ignored.
            return card.Rank == this.Rank && card.Suit == this.Suit;
        }

        /// <summary>
        /// Get the hash code for the card
        /// </summary>
        public override int GetHashCode()
        {
            return ((int)Suit * 397) ^ (int)Rank;
        }
    }
}
