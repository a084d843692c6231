/*
 * Drives classic video poker in a freshly booted app through the inputs the UI would send: button
 * messages, hold toggles and the top bar's back button. The tests follow CardsStatesController's
 * states (BetPhase, HoldPhase, DONPopup) and compare the server's token balance before and after a
 * hand. They also check that a bet above the balance charges nothing and opens the shop, and that
 * leaving for the lobby and coming back keeps the chosen bet.
 */
using System.Linq;
using Frame.ScreenManagement;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker;
using Raltero.Modules.Games;
using Raltero.Modules.Shop;
using Raltero.Modules.TopBar;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using Zenject;
using static Raltero.Tests.Classic.CardsGame;

namespace Raltero.Tests.Classic
{
    public class VideoPokerFlowTests
    {
        /// <summary>Presses an NGUI button: the UI camera sends OnPress(true) to the pressed object.</summary>
        static void Press(Transform game, string button) => game.Find(button).gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

        /// <summary>
        /// The state is static on CardsStatesController; the test fails if it is not reached within
        /// RunUntil's limit of 10.
        /// </summary>
        static void RunUntilState(AppHarness app, string state)
        {
            Assert.True(app.App.RunUntil(() => CardsStatesController.CurrentState == state, state, 10));
        }

        [Fact]
        public void A_hand_dealt_held_and_drawn_is_paid_by_the_paytable_against_the_bet()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            var game = Load(app, "videoPoker");
            var poker = game.GetComponentInChildren<ClassicPoker>();

            RunUntilState(app, "BetPhase");
            Press(game, "BetDown");
            // The bet is read after BetDown so that the payout check uses the bet actually placed.
            long bet = poker.GetBet();
            long balance = app.App.Server.GetBalance(user, "token");

            Press(game, "DealButton");
            RunUntilState(app, "HoldPhase");
            // A copy of the dealt hand, taken before the draw replaces the cards that are not
            // held.
            var first = Get<Card[]>(poker, "hand").ToArray();
            // Sends each card's button object with ToggleCardHold; the assert shows that Card1 and
            // Card3 are hand indexes 0 and 2, so card names count from 1.
            foreach (var i in new[] { 1, 3 }) poker.gameObject.SendMessage("ToggleCardHold", game.Find($"Card{i}/Collider/Button").gameObject);
            Assert.True(first[0].Hold && !first[1].Hold && first[2].Hold);

            Press(game, "DealButton");
            Assert.True(app.App.RunUntil(() => CardsStatesController.CurrentState == "BetPhase" || CardsStatesController.CurrentState == "DONPopup", "hand drawn", 10));
            var drawn = Get<Card[]>(poker, "hand");
            Assert.Same(first[0], drawn[0]);
            Assert.Same(first[2], drawn[2]);
            // Held cards stay the same objects, while the unheld card at index 1 is replaced by
            // one not in the first hand.
            Assert.DoesNotContain(drawn[1], first);

            // The drawn hand is ranked again on a fresh PokerHand; JacksOrBetter or better must
            // lead to DONPopup, anything lower back to BetPhase.
            var ranked = new PokerHand(new Deck(), 5);
            ranked.SetCards(drawn.ToArray());
            var result = ranked.EvaluateHand();
            long payout = ClassicPoker.GetPokerResultModifier(result) * bet;
            Assert.Equal(result >= PokerHandResult.JacksOrBetter ? "DONPopup" : "BetPhase", CardsStatesController.CurrentState);
            Assert.Equal(ClassicPoker.GetPokerResultName(result), Get<UILabel>(poker, "results").text);
            // For example a balance of 1000, a bet of 5 and a modifier of 2 must settle at 1000 -
            // 5 + 10 = 1005.
            Assert.True(app.App.RunUntil(() => app.App.Server.GetBalance(user, "token") == balance - bet + payout, "hand paid", 10));
        }

        [Fact]
        public void A_deal_with_a_bet_above_the_balance_takes_nothing_and_opens_the_shop()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            var game = Load(app, "videoPoker");
            var poker = game.GetComponentInChildren<ClassicPoker>();
            RunUntilState(app, "BetPhase");
            long balance = app.App.Server.GetBalance(user, "token");
            // Raises the bet until it exceeds the balance, for at most 20 presses; the next assert
            // fails if the limit was reached first.
            for (var press = 0; press < 20 && poker.GetBet() <= balance; press++) Press(game, "BetUp");
            Assert.True(poker.GetBet() > balance);
            long outOfTokens = 0;
            // Records the total bet carried by the out-of-tokens signal, so it can be matched
            // against the refused bet.
            app.Resolve<SignalBus>().Subscribe<OutOfTokensSignal>(s => outOfTokens = s.TotalBet);

            Press(game, "DealButton");
            Assert.True(app.App.RunUntil(() => Object.FindObjectOfType<ShopView>() != null, "the shop", 10));
            Assert.Equal(poker.GetBet(), outOfTokens);
            Assert.Equal("BetPhase", CardsStatesController.CurrentState);
            // Nothing was taken: the state is still BetPhase and the balance is unchanged.
            Assert.Equal(balance, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void The_lobby_button_leaves_the_game_for_the_lobby_once_confirmed()
        {
            using var app = AppHarness.Boot();
            Load(app, "videoPoker");
            RunUntilState(app, "BetPhase");

            Object.FindObjectOfType<TopBarLobbyButton>().OnBackButtonPressed();
            // RunUntil repeats the press until it succeeds, that is, once the confirmation popup
            // is up; its negative button is the leave choice.
            Assert.True(app.App.RunUntil(() => app.App.Press(typeof(MultiusePopUpView), "buttonNegative"), "LEAVE", 10));
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "the lobby", 30));
            Assert.Null(Object.FindObjectOfType<ClassicPoker>());
            // Leaving must destroy the game and clear the activation model's in-game flag.
            Assert.False(app.Resolve<IGameActivationModel>().IsInGame);
        }

        [Fact]
        public void A_game_left_and_opened_again_starts_once_with_the_same_bet()
        {
            using var app = AppHarness.Boot();
            Load(app, "videoPoker");
            RunUntilState(app, "BetPhase");
            long picked = Object.FindObjectOfType<ClassicPoker>().GetBet();
            Object.FindObjectOfType<TopBarLobbyButton>().OnBackButtonPressed();
            Assert.True(app.App.RunUntil(() => app.App.Press(typeof(MultiusePopUpView), "buttonNegative"), "LEAVE", 10));
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "the lobby", 30));

            // A new instance of the game must come back with the bet picked before leaving.
            var poker = Load(app, "videoPoker").GetComponentInChildren<ClassicPoker>();
            RunUntilState(app, "BetPhase");
            Assert.Equal(picked, poker.GetBet());
        }
    }
}
