using System;

namespace Raltero.Cards
{
    /// <summary>
    /// Class which exposes some helpful methods to translate card ranks, suits, and faces
    /// </summary>
    public class CardUtils
    {

        private static readonly String[] Suits = new String[] { "Clubs", "Diamonds", "Hearts", "Spades" };
        private static readonly String[] CardFaces = new String[] { "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Jack", "Queen", "King", "Ace" };
        private static readonly String[] CardFacesPlural = new String[] { "Twos", "Threes", "Fours", "Fives", "Sixes", "Sevens", "Eights", "Nines", "Tens", "Jacks", "Queens", "Kings", "Aces" };

        /// <summary>
        /// Gets the display name for a card rank, specifying whether the result should be pluralized or not
        /// </summary>
        /// <param name="rank">The card rank whose display name you desire</param>
        /// <param name="isPlural">Whether or not you want the output pluralized</param>
        public static String GetCardRankDisplayName(CardRank rank, Boolean isPlural = false)
        {
            // Ranks run from 2 to 14, and the arrays are indexed by rank - 2, so 14 maps to index
            // 12, "Ace".
            Com.Casino.Games.OVP.Validation.CheckRangeInclusive((int)rank,2,14, "rank");
            return isPlural ? CardFacesPlural[(int)rank - 2] : CardFaces[(int)rank - 2];
        }

        /// <summary>
        /// Gets the display name for a card rank, specifying whether the result should be pluralized or not
        /// </summary>
        /// <param name="card">The card whose display name you desire</param>
        /// <param name="isPlural">Whether or not you want the output pluralized</param>
        public static String GetCardRankDisplayName(Card card, Boolean isPlural)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNull(card, "card");
            return GetCardRankDisplayName(card.Rank, isPlural);
        }

        /// <summary>
        /// Gets the full card description
        /// </summary>
        /// <param name="card">The card whose description you desire</param>
        /// <returns>The full card description</returns>
        public static String GetCardDescription(Cards card)
        {
            // Splits the Cards index into face and suit, then turns the face back into a rank for
            // the name lookup. For example, 27 gives suit 2 and face 1.
            return String.Format("{0} of {1}", GetCardRankDisplayName(CardFaceToCardRank(GetCardFace(card)), false), GetCardSuitDisplayName(GetCardSuit(card)));
        }

        /// <summary>
        /// Gets the full card description
        /// </summary>
        /// <param name="card">The card whose description you desire</param>
        /// <returns>The full card description</returns>
        public static String GetCardDescription(Card card)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNull(card, "card");
            return String.Format("{0} of {1}", GetCardRankDisplayName(card.Rank, false), GetCardSuitDisplayName(card.Suit));
        }

        /// <summary>
        /// Gets the display name for a given card suit
        /// </summary>
        /// <param name="suit">The suit whose display name you desire</param>
        public static String GetCardSuitDisplayName(CardSuit suit)
        {
            // Only suits 0 to 3 are valid, matching the four entries in Suits.
            Com.Casino.Games.OVP.Validation.CheckRangeInclusive((int)suit, 0, 3, "suit");
            return Suits[(int)suit];
        }

        /// <summary>
        /// Gets the display name for a card's suit
        /// </summary>
        /// <param name="card">The card whose display name you desire</param>
        public static String GetCardSuitDisplayName(Card card)
        {
            Com.Casino.Games.OVP.Validation.CheckNotNull(card, "card");
            return GetCardSuitDisplayName(card.Suit);
        }

        /// <summary>
        /// Gets the card face associated with a card rank
        /// </summary>
        /// <param name="cardRank">The card rank for which you want the associated card face</param>
        /// <returns>The card face</returns>
        public static CardFace CardRankToCardFace(CardRank cardRank)
        {
            // Inverse of CardFaceToCardRank: subtract 2 to go from rank to face.
            return (CardFace)((int)cardRank - 2);
        }

        /// <summary>
        /// Gets the card rank associated with a card face
        /// </summary>
        /// <param name="cardFace">The card face for which you want the associated card rank</param>
        /// <returns>The card rank</returns>
        public static CardRank CardFaceToCardRank(CardFace cardFace)
        {
            return (CardRank)((int)cardFace + 2);
        }

        /// <summary>
        /// Gets the card suit for a given card
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public static CardSuit GetCardSuit(int card)
        {
            // Integer division by 13 gives the suit block; CardIndex multiplies the suit by 13 to
            // build it.
            return (CardSuit)((card) / 13);
        }

        /// <summary>
        /// Gets the card suit for a given card
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public static CardSuit GetCardSuit(Cards card)
        {
            return GetCardSuit((int)card);
        }

        /// <summary>
        /// Gets the card face displayed on a Cards enum value
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public static CardFace GetCardFace(int card)
        {
            // The remainder within a block of 13 is the face. For example, 27 % 13 = 1.
            return (CardFace)(card % 13);
        }

        /// <summary>
        /// Gets the card face displayed on a Cards enum value
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public static CardFace GetCardFace(Cards card)
        {
            return GetCardFace((int)card);
        }
    }
}
