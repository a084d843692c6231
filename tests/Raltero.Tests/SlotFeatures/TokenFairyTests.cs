/*
 * Plays live spins until the server sends a token fairy token award, then follows the game into
 * MTF_STATE and back to IDLE. It adds the two MTF keys to the user feature configs the app
 * requests and listens to the fairy animator's state behaviours to record which award animations
 * play. It then checks each token's animation against the token's size relative to the total bet,
 * the closing meter drop, the hidden view, and the payout on both the server balance and the app
 * balance.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Raltero.Slots.Bets;
using Raltero.Slots.Features.TokenFairy;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotFeatures
{
    public class TokenFairyTests
    {
        [Fact]
        public void A_token_award_on_a_spin_without_a_win_plays_each_token_in_its_bet_range_in_the_fairy_state_and_is_paid_to_both_balances()
        {
            using var g = new FeatureGame(editSettings: s =>
            {
                var keys = (JArray)s["installers"]["Frame.Networking.SeamMonoInstaller"]["userFeatureConfigs"]; // the keys the app asks the server for
                keys.Add(TokenFairyConfigModel.MTF_ENABLED_KEY);
                keys.Add(TokenFairyConfigModel.MTF_CONFIG_KEY);
            });
            var fsm = g.Container.Resolve<GameFlowFSMWithoutEnum>();
            var award = g.Container.Resolve<ITokenFairyAwardModel>();
            g.RunUntil(() => fsm.State.Name == "IDLE", "IDLE"); // the fairy's prefab loads with the game
            var animator = Object.FindObjectOfType<TokenFairyTokenAwardView>().GetComponentInChildren<Animator>(true);
            var shown = new List<string>();
            foreach (var state in animator.GetBehaviours<TokenFairyAnimationEvent>())
                state.OnStateEntered += (a, info, layer) => shown.Add(state.GetType().Name);
            long bet = g.Container.Resolve<IBetModel>().CurrentTotalBet;
            // Maps a token to the animation expected for its multiple of the bet, using integer
            // division. With a bet of 100, a token of 700 gives 7 and so SimpleWinTwo, and a token
            // of 2500 gives 25 and so BigWin.
            string Range(long token) => (token / bet) switch { < 5 => "SimpleWinOne", < 10 => "SimpleWinTwo", < 25 => "MidWin", _ => "BigWin" };

            for (int spin = 0; spin < 60; spin++)
            {
                g.RunUntil(() => fsm.State.Name == "IDLE", "IDLE");
                long balance = g.Server.GetBalance(g.UserId, "token");
                int received = g.Received.Count;
                shown.Clear();
                g.Container.Resolve<ISpinButtonExecutor>().RequestSpin();
                g.RunUntil(() => g.Received.Count > received, "spin result");
                // Spins without an award are skipped. The token list is copied before the fairy
                // state plays it out.
                if (!award.IsMTFTokenAwardAvailable()) continue;
                var tokens = award.TokenAwardList().ToArray();
                g.RunUntil(() => fsm.State.Name == "MTF_STATE", "MTF_STATE");
                // Playing the award takes longer than a spin, so this wait is given the larger
                // limit of 30.
                g.RunUntil(() => fsm.State.Name == "IDLE", "the award shown", 30);

                // Prefixes and suffixes are stripped so the Win animations compare as range names.
                // Both sides are sorted, so the order in which tokens play is not asserted.
                Assert.Equal(tokens.Select(Range).OrderBy(x => x),
                    shown.Select(n => n.Replace("TokenFairyTokenAward", "").Replace("AnimEvent", "")).Where(n => n.Contains("Win")).OrderBy(x => x));
                Assert.Equal("TokenFairyTokenAwardMeterDropAnimEvent", shown.Last());
                Assert.False(animator.gameObject.activeSelf); // hidden again
                // The server balance drops by the bet and rises by the sum of all tokens.
                Assert.Equal(balance - bet + tokens.Sum(), g.Server.GetBalance(g.UserId, "token"));
                Assert.Equal(g.Server.GetBalance(g.UserId, "token"), g.App.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token")); // the app credited it too
                // One award is enough, so the test ends after its checks.
                return;
            }
            Assert.Fail("no token award in 60 spins");
        }
    }
}
