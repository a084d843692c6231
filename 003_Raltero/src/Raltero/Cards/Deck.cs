using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Raltero.Cards
{
    /// <summary>
    /// Class for managing a card deck
    /// </summary>
    public class Deck
    {
        private List<Card> deck;
        private int count;

        /// <summary>
        /// Create a card deck
        /// </summary>
        public Deck()
        {
            deck = new List<Card>();

            // Builds one card per suit and rank pair, in enum order, so the deck starts unshuffled
            // and its size is the suit count times the rank count.
            foreach (CardSuit suit in Enum.GetValues(typeof(CardSuit)))
            {
                foreach (CardRank rank in Enum.GetValues(typeof(CardRank)))
                {
                    deck.Add(new Card(suit, rank));
                }
            }
        }

        /// <summary>
        /// Shuffle the deck
        /// </summary>
        public void Shuffle()
        {
            // A cryptographic generator is used for the deal order, while AddBonus uses
            // System.Random.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

            int n = deck.Count;
            // Fisher-Yates from the back: each pass swaps a random card from the first n into slot
            // n-1, which is then fixed.
            while (n > 1)
            {
                // Only one byte is drawn, so this loop relies on the deck holding fewer than 256
                // cards.
                byte[] b = new byte[1];
                do
                {
                    // Bytes at or above the largest multiple of n that fits under 255 are redrawn,
                    // so every k is equally likely. For n = 52 the limit is 52 * 4 = 208, so
                    // 0..207 are kept and each k comes from exactly four byte values.
                    rng.GetBytes(b);
                } while (b[0] >= n * (255 / n));
                int k = (b[0] % n);
                n--;
                Card card = deck[k];
                deck[k] = deck[n];
                deck[n] = card;
            }

            // Reset the card count after we shuffle
            count = 0;
        }

        /// <summary>
        /// Get the next card in the deck
        /// </summary>
        /// <returns>The next card in the deck</returns>
        public Card GetNextCard()
        {
            // Shuffle the deck if almost all cards have been dealt
            if (count > 50)
            {
                // Reshuffling resets count to 0, so the deck is reused and never runs past its
                // end.
                Shuffle();
            }
            // Returns the card at count, then advances. The deck stays in build order until
            // Shuffle is first called.
            return deck[count++];
        }

        /// <summary>
        /// Adds the specified amount to a random card in the deck
        /// </summary>
        /// <param name="amount">The amount to add to a random card's bonus property</param>
        /// <param name="cardsInHand">An array of the cards the user has in their hand</param>
        public void AddBonus(int amount, Card[] cardsInHand)
        {
            // Returns with no bonus when every card in the deck is in the hand, or when every
            // card outside the hand already carries a bonus.
            if(deck.Count == cardsInHand.Length
                || !deck.Exists(c => c.Bonus == 0 && !Array.Exists(cardsInHand, h => c.Equals(h))))
            {
                return;
            }
            bool finished = false;
            Random rnd = new Random();
            while (!finished)
            {
                int randomIndex = rnd.Next(0, deck.Count);
                Card card = deck[randomIndex];
                // Only a card that has no bonus yet, and is not in the hand, can receive one;
                // other picks are drawn again.
                if (card.Bonus == 0)
                {
                    bool alreadyAvailable = false;
                    foreach (Card heldCard in cardsInHand)
                    {
                        // Card.Equals compares rank and suit, so a matching card counts as held
                        // even if it is a different instance.
                        if(card.Equals(heldCard))
                        {
                            alreadyAvailable = true;
                            break;
                        }
                    }
                    if(!alreadyAvailable)
                    {
                        card.Bonus = amount;
                        finished = true;
                    }
                }
            }
        }
    }
}
