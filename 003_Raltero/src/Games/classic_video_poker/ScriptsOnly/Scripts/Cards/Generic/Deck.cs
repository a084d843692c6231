/*
 * Holds one card per suit and rank in a list. Cards are dealt in order from a position counter,
 * the deck is reshuffled in place once 51 cards have gone, and a bonus value can be placed on a
 * random card that is outside the given hand.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Random = System.Random;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic
{
    public class Deck
    {
        private List<Card> deck;
        /// <summary>
        /// Index of the next card to deal; Shuffle resets it to 0.
        /// </summary>
        private int count;

        public Deck()
        {
            deck = new List<Card>();

            foreach (CardSuit suit in Enum.GetValues(typeof (CardSuit)))
            {
                foreach(CardRank rank in Enum.GetValues(typeof(CardRank)))
                {
                    deck.Add(new Card(suit, rank));
                }
            }
        }

        /// <summary>
        /// In-place Fisher-Yates shuffle driven by single cryptographic random bytes, so it works
        /// only while the deck has at most 255 cards.
        /// </summary>
        public void Shuffle()
        {
            RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
            int n = deck.Count;

            while (n > 1)
            {
                byte[] box = new byte[1];
                
                do provider.GetBytes(box);
                while (box[0] >= n * (255 / n));
                
                int k = (box[0] % n);
                n--;
                Card value = deck[k];
                // Swaps the chosen card into position n, which is then fixed. Bonus values travel
                // with their cards.
                deck[k] = deck[n];
                deck[n] = value;
            }
            
            count = 0;
        }

        public Card GetNextCard()
        {
            // When count reaches 51, the deck reshuffles before dealing. Before the first Shuffle,
            // cards come out in construction order.
            if (count > 50)
            {
                Shuffle();
            }

            return deck[count++];
        }

        public void AddBonus(int amount, Card[] cardsInHand)
        {
            // If every card were in the hand, or every card outside it already had a bonus, no
            // candidate could exist and the loop would never end.
            if (deck.Count == cardsInHand.Length
                || !deck.Exists(c => c.Bonus == 0 && !Array.Exists(cardsInHand, h => c.Equals(h))))
            {
                return;
            }

            bool added = false;
            Random random = new Random();

            while (!added)
            {
                // Retries random indices until it finds a card with no bonus that is not in the
                // hand. The guard above ensures one exists. Hand membership uses Card.Equals, so
                // any card with the same rank and suit counts as held.
                int randomIndex = random.Next(0, deck.Count);
                Card randomCard = deck[randomIndex];

                if (randomCard.Bonus == 0)
                {
                    bool inHand = false;

                    foreach (Card card in cardsInHand)
                    {
                        if (randomCard.Equals(card))
                        {
                            inHand = true;
                            break;
                        }
                    }

                    if (!inHand)
                    {
                        randomCard.Bonus = amount;
                        added = true;
                    }
                }
            }
        }
    }
}
