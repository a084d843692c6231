using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Views;
using Raltero.Slots.GameStates;
using Raltero.Tests.App;
using Scripts.Raltero.Slots.GameFeatures.Dond.Views;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>Deal or No Deal ("dond_slots", the id the app asks for): the player picks cases, takes or refuses the banker's offers, swaps or peeks; the deal made is claimed and paid.</summary>
    public class DondTests
    {
        /// <summary>Spins into the bonus and plays it as the player would (cases clicked, the view's buttons), until the game is idle again; returns the states visited.</summary>
        static List<string> Play(AppHarness app, out DondMiniGameController dond, out long paid, bool deal)
        {
            var game = GameLoad.Load(app, "dond_slots");
            var fsm = game.Resolve<GameFlowFSMWithoutEnum>();
            var states = new List<string>();
            string user = app.Resolve<IUserModel>().User.Id;
            long atResult = 0;
            fsm.OnTransitioned(t => { states.Add(t.Destination.Name); if (t.Destination.Name == "DOND_RESULT") atResult = app.App.Server.GetBalance(user, "token"); });
            var controller = dond = game.Resolve<DondMiniGameController>();
            Assert.True(GameLoad.SpinUntil(app, game, () => states.Contains("DOND_MY_CASE")));
            var view = Object.FindObjectOfType<DondMiniGameView>();
            Assert.True(app.App.RunUntil(() =>
            {
                switch (GameLoad.State(game))
                {
                    case "DOND_MY_CASE": case "DOND_OPEN_CASE":
                        var shut = view.GetComponentsInChildren<MiniGameCaseView>().FirstOrDefault(c => !c.Selected && c != view.FinalCase);
                        if (shut != null) controller.SelectCase(shut); // what a click on the case does
                        break;
                    case "DOND_BANKER_OFFER": if (deal) view.GetComponentInChildren<DondDealExecutorView>().Execute(); else view.GetComponentInChildren<DondNoDealExecutorView>().Execute(); break;
                    case "DOND_PEEK": view.GetComponentInChildren<DondPeekCaseExecutorView>().Execute(); break;
                    case "DOND_SWAP": view.GetComponentInChildren<DondSwapCaseExecutorView>().Execute(); break;
                }
                return GameLoad.State(game) == "IDLE";
            }, "the bonus played", 60));
            paid = app.App.Server.GetBalance(user, "token") - atResult;
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<IBalanceModel>().Balance); // the claim's credit reaches the app's balance
            return states;
        }

        [Fact]
        public void Deal_taken_at_the_first_offer_is_claimed_and_paid_and_the_player_may_peek_at_the_case()
        {
            using var app = AppHarness.Boot();
            var states = Play(app, out var dond, out var paid, deal: true);

            Assert.Equal(1, dond.FinalDeal.phaseNumber);
            Assert.Equal(dond.FinalDeal.offer, paid);
            Assert.True(dond.HasPeeked());
            Assert.Contains("DOND_PEEK", states);
            Assert.DoesNotContain("DOND_SWAP", states);
        }

        [Fact]
        public void No_deal_opens_every_phase_then_the_player_swaps_and_the_last_phase_is_paid()
        {
            using var app = AppHarness.Boot();
            var states = Play(app, out var dond, out var paid, deal: false);

            Assert.True(dond.IsFinalPhase());
            Assert.Equal(dond.FinalDeal.offer, paid);
            Assert.True(dond.HasSwapped());
            Assert.Equal(2, states.Count(s => s == "DOND_BANKER_OFFER"));
            Assert.DoesNotContain("DOND_PEEK", states);
        }
    }
}
