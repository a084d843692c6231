/*
 * Dev-only helper that swaps a dealt poker hand for a fixed five-card hand chosen by payout name.
 * GetCheatCards records the hand and, if a cheat name is pending, runs Cheat, which fills the
 * shared cards array only while the allowCheats flag is on. The pending selection is cleared after
 * one use, so each selection applies to a single deal. OnToggleCheat flips the flag that gates
 * Cheat.
 */
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Common;
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Common.Dev
{
    public class Cheats : MonoBehaviour
    {
        private bool showCheatButtons;
        private bool showCheatHandMenu;
        private bool allowCheats;
        private string selectedCheat;
        private Card[] cheatHand;
        private Card[] cards;
        private Card[] playerHand;
        /// <summary>
        /// A 100 by 30 rectangle, 5 pixels in from the left, whose top sits 35 pixels above the
        /// screen height read when the component is created.
        /// </summary>
        private readonly Rect cheatMenuButtonRect = new Rect(5, Screen.height - 35, 100, 30);

        /// <summary>
        /// Always returns false; Cheat checks the private allowCheats field instead.
        /// </summary>
        public bool AllowCheats
        {
            get
            { 
                return false;
            }
        }

        /// <summary>
        /// Steps to the next rank in the same suit, treating Ace as the top and wrapping it to Two.
        /// Other ranks advance by adding one to the enum value.
        /// </summary>
        private Card NextCardRank(Card current)
        {
            if (current.Rank == CardRank.Ace)
            {
                return new Card(current.Suit, CardRank.Two);
            }

            return new Card(current.Suit, (CardRank)((int)current.Rank + 1));
        }

        /// <summary>
        /// Cycles suits by enum value, keeping the rank. Spades wraps back to Clubs.
        /// </summary>
        private Card NextCardSuit(Card current)
        {
            if (current.Suit == CardSuit.Spades)
            {
                return new Card(CardSuit.Clubs, current.Rank);
            }

            return new Card((CardSuit)((int)current.Suit + 1), current.Rank);
        }

        /// <summary>
        /// Returns the cards field, which keeps whatever the last applied cheat stored, not the
        /// hand passed in. If no cheat has ever filled it, the array field still holds its default.
        /// </summary>
        public Card[] GetCheatCards(Card[] hand)
        {
            playerHand = hand;

            // Only a pending, non-empty selection triggers a cheat. Clearing it afterwards and
            // closing the hand menu stop the same cheat from being applied again on the next call.
            if (selectedCheat != "")
            {
                playerHand = hand;
                Cheat(selectedCheat);
                selectedCheat = "";
                showCheatHandMenu = false;
            }

            return cards;
        }

        /// <summary>
        /// Maps a payout name to a hard-coded five-card hand and stores it in cards. A name that
        /// matches no case leaves cards unchanged.
        /// </summary>
        private void Cheat(string payoutType)
        {
            // While cheats are toggled off, cards is left as it was. GetCheatCards still clears
            // the pending selection in that case.
            if (!allowCheats)
            {
                return;
            }

            switch (payoutType)
            {
                case "ROYAL_FLUSH":
                    cards = new[] {
                        new Card(CardSuit.Hearts, CardRank.Ten),
                        new Card(CardSuit.Hearts, CardRank.Jack),
                        new Card(CardSuit.Hearts, CardRank.Queen),
                        new Card(CardSuit.Hearts, CardRank.King),
                        new Card(CardSuit.Hearts, CardRank.Ace)
                    };
                    break;

                case "STRAIGHT_FLUSH":
                    cards = new[] {
                        new Card(CardSuit.Spades, CardRank.Six),
                        new Card(CardSuit.Spades, CardRank.Seven),
                        new Card(CardSuit.Spades, CardRank.Eight),
                        new Card(CardSuit.Spades, CardRank.Nine),
                        new Card(CardSuit.Spades, CardRank.Ten)
                    };
                    break;

                case "FOUR_OF_A_KIND":
                    cards = new[] {
                        new Card(CardSuit.Spades, CardRank.Three),
                        new Card(CardSuit.Hearts, CardRank.Three),
                        new Card(CardSuit.Diamonds, CardRank.Three),
                        new Card(CardSuit.Clubs, CardRank.Three),
                        new Card(CardSuit.Diamonds, CardRank.Queen)
                    };
                    break;

                case "FULL_HOUSE":
                    cards = new[] {
                        new Card(CardSuit.Spades, CardRank.Nine),
                        new Card(CardSuit.Hearts, CardRank.Nine),
                        new Card(CardSuit.Diamonds, CardRank.Nine),
                        new Card(CardSuit.Spades, CardRank.Ace),
                        new Card(CardSuit.Hearts, CardRank.Ace)
                    };
                    break;

                case "FLUSH":
                    cards = new[] {
                        new Card(CardSuit.Hearts, CardRank.Two),
                        new Card(CardSuit.Hearts, CardRank.Six),
                        new Card(CardSuit.Hearts, CardRank.Seven),
                        new Card(CardSuit.Hearts, CardRank.Jack),
                        new Card(CardSuit.Hearts, CardRank.Ace)
                    };
                    break;

                case "STRAIGHT":
                    cards = new[] {
                        new Card(CardSuit.Clubs, CardRank.Seven),
                        new Card(CardSuit.Hearts, CardRank.Eight),
                        new Card(CardSuit.Diamonds, CardRank.Nine),
                        new Card(CardSuit.Clubs, CardRank.Ten),
                        new Card(CardSuit.Hearts, CardRank.Jack)
                    };
                    break;

                case "THREE_OF_A_KIND":
                    cards = new[] {
                        new Card(CardSuit.Clubs, CardRank.Queen),
                        new Card(CardSuit.Hearts, CardRank.Queen),
                        new Card(CardSuit.Spades, CardRank.Queen),
                        new Card(CardSuit.Diamonds, CardRank.Three),
                        new Card(CardSuit.Clubs, CardRank.Nine)
                    };
                    break;

                case "TWO_PAIR":
                    // Two aces and two eights, with a king as the fifth card.
                    cards = new[] {
                        new Card(CardSuit.Spades, CardRank.Ace),
                        new Card(CardSuit.Hearts, CardRank.Ace),
                        new Card(CardSuit.Clubs, CardRank.Eight),
                        new Card(CardSuit.Hearts, CardRank.Eight),
                        new Card(CardSuit.Diamonds, CardRank.King),
                    };
                    break;

                // A single pair of jacks, with no other matching ranks or suits.
                case "JACKS_OR_BETTER":
                    cards = new[] {
                        new Card(CardSuit.Hearts, CardRank.Jack),
                        new Card(CardSuit.Clubs, CardRank.Jack),
                        new Card(CardSuit.Hearts, CardRank.Five),
                        new Card(CardSuit.Clubs, CardRank.Nine),
                        new Card(CardSuit.Hearts, CardRank.King)
                    };
                    break;

                case "CUSTOM_DEBUG_HAND":
                    // Assigns the cheatHand array reference itself, so cards and cheatHand then
                    // point to the same array.
                    cards = cheatHand;
                    break;
            }
        }

        /// <summary>
        /// Flips the flag that Cheat checks. Each call reverses the previous state.
        /// </summary>
        void OnToggleCheat()
        {
            allowCheats = !allowCheats;
        }
    }
}
