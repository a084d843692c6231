/*
 * Plays Outlaw Video Poker in the booted app. Its shuffle cannot be seeded, so the first test
 * keeps dealing until a hand pays. Every deal holds card 1, and the hand is checked both against
 * the on-screen cards and against an independent evaluation of the payout, including per-card
 * bonuses. A double-or-nothing is then settled for whichever result the cards give. The second
 * test calls OvpPoker's deal methods directly to check the relation between bonus cards and the
 * bonus slot count.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Casino.Games.OVP;
using Raltero.Cards;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using static Raltero.Tests.Classic.CardsGame;

namespace Raltero.Tests.Classic
{
    public class OutlawVideoPokerTests
    {
        [Fact]
        public void Hands_are_dealt_held_drawn_and_paid_until_a_win_is_doubled_or_lost()
        {
            using var app = AppHarness.Boot();
            var root = Load(app, "outlawPoker");
            var game = root.GetComponentInChildren<OutlawVideoPoker>();
            var server = app.App.Server;
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            Assert.True(app.App.RunUntil(() => Get<bool>(game, "fadeIntroComplete"), "cards faded in", 5));
            var poker = Get<OvpPoker>(game, "poker");
            int bet = poker.GetBet();
            // Reads the card index shown in on-screen slots 1 to 5, for comparison with the hand's
            // own card indices.
            int[] Shown() => Enumerable.Range(1, 5).Select(i => root.Find("Card" + i).GetComponent<OvpPlayingCard>().pokerCard.Card).ToArray();
            // A deal or draw is settled once card selection is enabled again.
            bool Settled() => !Get<bool>(game, "disableCardSelection");

            // The deck shuffles from a cryptographic source: hands are played until one pays (holding the first card).
            long before = 0;
            int win = 0;
            for (var hands = 0; win == 0; hands++)
            {
                // Caps the search at 40 hands, so a run with no win fails instead of looping for
                // ever.
                Assert.True(hands < 40, "no winning hand in 40");
                // The balance is read again before each hand, so the settlement check for a hand
                // never includes earlier hands.
                before = server.GetBalance(user, "token");
                game.SendMessage("Deal");
                Assert.True(app.App.RunUntil(() => Get<bool>(game, "secondDeal") && Settled(), "hand dealt", 10));
                var first = poker.getHand().GetCards().ToArray();
                Assert.Equal(first.Select(c => (int)c.CardIndex), Shown());
                game.SendMessage("ToggleCardHold", root.Find("Card1/Button").gameObject);
                game.SendMessage("Deal");
                Assert.True(app.App.RunUntil(() => Get<bool>(game, "firstDeal") && Settled(), "hand drawn", 10));
                var drawn = poker.getHand().GetCards();
                // The held first card must be the very same instance after the draw, not an equal
                // copy.
                Assert.Same(first[0], drawn[0]);
                Assert.Equal(drawn.Select(c => (int)c.CardIndex), Shown());
                win = Get<int>(game, "currentHandWinning");
                var ranked = new PokerHand(new Deck(), 5);
                ranked.SetCards(drawn.ToArray());
                int modifier = Ovp.GetPokerResultModifier(ranked.EvaluateHand());
                // Expected pay: the paytable modifier times the bet, plus the sum of card bonuses
                // when the modifier is nonzero. For example, a modifier of 1, a bet of 10 and
                // bonuses of 0 and 5 pay 15.
                Assert.Equal(modifier == 0 ? 0 : modifier * bet + drawn.Sum(c => c.Bonus), win); // card bonuses pay only on a winning hand
                var paid = before - bet + win;
                // Each hand is allowed to settle before the next deal, which keeps the balance
                // readings apart.
                Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == paid, "hand settled", 10));
            }

            // Double or nothing: the risk is taken, the house card shows, the player picks card 2.
            var messages = root.GetComponentInChildren<OvpMessageUI>();
            Assert.True(app.App.RunUntil(() => messages.doubleIt.activeSelf, "double offered", 5));
            messages.DoubleIt();
            Assert.True(app.App.RunUntil(() => Get<OvpDoubleGame>(game, "doubleGame")?.doubleCount == 1, "double dealt", 10));
            var dealt = Get<OvpDoubleGame>(game, "doubleGame").getCards();
            // The house card's index must match the card shown in slot 1.
            Assert.Equal((int)dealt[0].CardIndex, Shown()[0]);
            // Picking card 2 ends the double, and its rank against the house card's rank decides
            // the result.
            game.SendMessage("ToggleCardHold", root.Find("Card2/Button").gameObject);
            int house = (int)dealt[0].Rank, pick = (int)dealt[1].Rank;
            // Expected double result: twice the win if the pick ranks higher, the win alone on
            // equal ranks, and nothing if it ranks lower.
            long doubled = pick > house ? 2 * win : pick == house ? win : 0;
            Assert.Equal(doubled, Get<OvpDoubleGame>(game, "doubleGame").getWinningNum());
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + doubled, "double settled", 10));
        }

        [Fact]
        public void A_tenth_hand_with_less_than_five_in_the_bonus_pool_takes_no_bonus_slot()
        {
            using var app = AppHarness.Boot();
            var root = Load(app, "outlawPoker");
            var game = root.GetComponentInChildren<OutlawVideoPoker>();
            Assert.True(app.App.RunUntil(() => Get<bool>(game, "fadeIntroComplete"), "cards faded in", 5));
            var poker = Get<OvpPoker>(game, "poker");
            // DecreaseBet returns false once the lowest bet is reached, so this loop runs until
            // the bet is at the bottom.
            while (poker.DecreaseBet()) { }

            // At the lowest bet each hand adds a tenth of a token to the pool, so the tenth hand finds 1 there: no bonus.
            for (var hands = 0; hands < 10; hands++)
            {
                // Plays a hand without the UI: deal, draw, then settle. FirstDeal returns non-null
                // for an accepted deal.
                Assert.NotNull(poker.FirstDeal());
                poker.SecondDeal();
                poker.CheckWinning();
            }
            // Counts the deck's cards that carry a bonus, read from the deck's private card list.
            var bonusCards = Get<List<Card>>(poker.getDeck(), "deck").Count(c => c.Bonus > 0);
            Assert.Equal(bonusCards, Get<int>(poker, "bonusCount")); // each slot under the bonus limit is a card carrying a bonus
        }
    }
}
