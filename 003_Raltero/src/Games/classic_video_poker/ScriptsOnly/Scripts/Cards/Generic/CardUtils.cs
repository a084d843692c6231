/*
 * Converts between the card encodings used by poker code and builds display names. Ranks start at
 * 2 (the arrays are read at rank - 2), faces are 0-based, and a packed card index is suit * 13 +
 * face. For example, index 38 gives suit 38 / 13 = 2 and face 38 % 13 = 12. Face 12 becomes rank
 * 14, which reads entry 12 of the face names and entry 2 of the suit names, giving "Ace of
 * Hearts". The name arrays must stay in the same order as the enums.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Utils;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic
{
    public class CardUtils
    {
        private static readonly string[] Suits =
        {
            "Clubs",
            "Diamonds",
            "Hearts",
            "Spades"
        };

        private static readonly string[] CardFaces =
        {
            "Two",
            "Three",
            "Four",
            "Five",
            "Six",
            "Seven",
            "Eight",
            "Nine",
            "Ten",
            "Jack",
            "Queen",
            "King",
            "Ace"
        };

        /// <summary>
        /// Parallel to CardFaces, so entry i is the plural of the same face.
        /// </summary>
        private static readonly string[] CardFacesPlural =
        {
            "Twos",
            "Threes",
            "Fours",
            "Fives",
            "Sixes",
            "Sevens",
            "Eights",
            "Nines",
            "Tens",
            "Jacks",
            "Queens",
            "Kings",
            "Aces"
        };

        public static string GetCardRankDisplayName(CardRank rank, bool isPlural)
        {
            // The range check runs before indexing, so the rank must lie between Two and Ace
            // inclusive.
            Validation.CheckRangeInclusive((int) rank, (int) CardRank.Two, (int) CardRank.Ace, "rank");

            return isPlural ? CardFacesPlural[(int) rank - 2] : CardFaces[(int) rank - 2];
        }

        public static string GetCardRankDisplayName(Card card, bool isPlural)
        {
            Validation.CheckNotNull(card, "card");

            return GetCardRankDisplayName(card.Rank, isPlural);
        }

        public static string GetCardDescription(Cards card)
        {
            // No validation is done here; the range checks happen inside the two display-name
            // calls.
            return string.Format("{0} of {1}", GetCardRankDisplayName(CardFaceToCardRank(GetCardFace(card)), false),
                GetCardSuitDisplayName(GetCardSuit(card)));
        }

        public static string GetCardDescription(Card card)
        {
            Validation.CheckNotNull(card, "card");

            return string.Format("{0} of {1}", GetCardRankDisplayName(card.Rank, false),
                GetCardSuitDisplayName(card.Suit));
        }

        public static string GetCardSuitDisplayName(CardSuit suit)
        {
            Validation.CheckRangeInclusive((int)suit, (int)CardSuit.Clubs, (int)CardSuit.Spades, "suit");
            
            return Suits[(int) suit];
        }

        public static string GetCardSuitDisplayName(Card card)
        {
            Validation.CheckNotNull(card, "card");

            return GetCardSuitDisplayName(card.Suit);
        }

        public static CardFace CardRankToCardFace(CardRank cardRank)
        {
            // Rank 14 minus 2 gives face 12. CardFaceToCardRank reverses this.
            return (CardFace) (cardRank - 2);
        }

        public static CardRank CardFaceToCardRank(CardFace cardFace)
        {
            return (CardRank) (cardFace + 2);
        }

        public static CardSuit GetCardSuit(int card)
        {
            return (CardSuit) (card / 13);
        }

        public static CardSuit GetCardSuit(Cards card)
        {
            return GetCardSuit((int) card);
        }

        public static CardFace GetCardFace(int card)
        {
            // Face repeats every 13 indices, so 38 % 13 = 12.
            return (CardFace) (card % 13);
        }

        public static CardFace GetCardFace(Cards card)
        {
            return GetCardFace((int) card);
        }
    }
}
