using System.Linq;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using static Raltero.Tests.Classic.ClassicScene;

namespace Raltero.Tests.Classic
{
    public class VideoPokerFlowTests
    {
        /// <summary>Presses an NGUI button: the UI camera sends OnPress(true) to the pressed object.</summary>
        static void Press(Component button) => button.gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

        static void RunUntilState(AppHarness app, string state)
        {
            Assert.True(app.App.RunUntil(() => CardsStatesController.CurrentState == state, state, 10));
        }

        [Fact]
        public void A_hand_dealt_held_and_drawn_is_paid_by_the_paytable_against_the_bet()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;

            var root = new GameObject("ClassicPokerScene");
            root.SetActive(false);
            var t = root.transform;
            Make<CardsStatesController>("CardsStates", t);

            var paytable = Make<Paytable>("Paytable", t);
            var rows = new PayRow[ClassicPoker.BETS.Length];
            for (var i = 0; i < rows.Length; i++) rows[i] = PayRowWithPrizes("Row" + i, paytable.transform);
            Set(paytable, "payrows", rows);
            Set(paytable, "titles", PayRowWithPrizes("Titles", paytable.transform));
            var poker = Make<ClassicPoker>("ClassicPoker", t); // after the paytable, whose Start lays out the rows the bet steps through
            var views = new CardView[5];
            var holdButtons = new GameObject[5];
            for (var i = 0; i < 5; i++)
            {
                views[i] = Make<CardView>("Card" + (i + 1), t);
                Set(views[i], "FlipSpeed", new[] { 0.25f, 0.1f, 0f });
                holdButtons[i] = new GameObject("Button");
                holdButtons[i].transform.parent = new GameObject("Collider") { transform = { parent = views[i].transform } }.transform;
            }
            var speed = Make<SpeedController>("Speed", t);
            speed.gameObject.AddComponent<UIImageButtonExtended>();
            Set(speed, "classicPoker", poker);
            Set(poker, "playerHand", views);
            Set(poker, "speedController", speed);
            Set(poker, "paytable", paytable);
            var deal = Make<DealButton>("DealButton", t);
            deal.gameObject.AddComponent<UIImageButtonExtended>();
            Set(deal, "target", poker.gameObject);
            Set(deal, "function", "Deal");
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(component);
            app.App.Scene.Container.InjectGameObject(root);
            root.SetActive(true);

            RunUntilState(app, "BetPhase");
            long bet = poker.GetBet();
            long balance = app.App.Server.GetBalance(user, "token");

            Press(deal);
            RunUntilState(app, "HoldPhase");
            var first = ((Card[])Get(poker, "hand")).ToArray();
            foreach (var i in new[] { 0, 2 }) poker.gameObject.SendMessage("ToggleCardHold", holdButtons[i]);
            Assert.True(first[0].Hold && !first[1].Hold && first[2].Hold);

            Press(deal);
            Assert.True(app.App.RunUntil(() => CardsStatesController.CurrentState == "BetPhase" || CardsStatesController.CurrentState == "DONPopup", "hand drawn", 10));
            var drawn = (Card[])Get(poker, "hand");
            Assert.Same(first[0], drawn[0]);
            Assert.Same(first[2], drawn[2]);
            Assert.DoesNotContain(drawn[1], first);

            var ranked = new PokerHand(new Deck(), 5);
            ranked.SetCards(drawn.ToArray());
            var result = ranked.EvaluateHand();
            long payout = ClassicPoker.GetPokerResultModifier(result) * bet;
            Assert.Equal(result >= PokerHandResult.JacksOrBetter ? "DONPopup" : "BetPhase", CardsStatesController.CurrentState);
            Assert.Equal(ClassicPoker.GetPokerResultName(result), ((UILabel)Get(poker, "results")).text);
            Assert.True(app.App.RunUntil(() => app.App.Server.GetBalance(user, "token") == balance - bet + payout, "hand paid", 10));
        }

        static PayRow PayRowWithPrizes(string name, Transform parent)
        {
            var row = Make<PayRow>(name, parent);
            var prizes = new UILabel[PayRow.PayoutValues.Length];
            for (var i = 0; i < prizes.Length; i++) prizes[i] = Make<UILabel>("Prize" + i, row.transform);
            Set(row, "prizes", prizes);
            return row;
        }
    }
}
