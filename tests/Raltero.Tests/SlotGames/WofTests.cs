/*
 * Drives three wheel games (wof3d, wof_classic, wof10x) through the booted app harness and asserts
 * that each wheel lands on the drawn prize and that its payout reaches the right total. Most tests
 * follow the same path: load the game, spin with GameLoad.SpinUntil until a result carries the
 * feature's key, then run engine frames until the feature settles and check the view's rotation
 * and the model's numbers. Wheel reads a view's private wheel transform, TurnedTo compares its
 * rotation with the expected angle, and PickFreePlay answers the free play pick so that spin loops
 * do not stall there. One test builds the money wheel model directly over a spin data provider,
 * with no app.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Views;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.Wof3d.Features.FreePlaySelector.Views;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.View;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Views;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>The wheel games: a spin whose result carries a wheel runs the game's wheel feature from its own state machine.</summary>
    public class WofTests
    {
        /// <summary>
        /// Reads a non-public instance field by reflection. GetField returns null for a wrong name,
        /// so the chained GetValue then throws; a field that is not a Transform fails the cast.
        /// </summary>
        static Transform Wheel(Component view, string field) => (Transform)view.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);

        /// <summary>The player's pick (the first item) each time the game waits in FREE_PLAY_PICK.</summary>
        static System.Action PickFreePlay(Zenject.DiContainer game)
        {
            // Captured by the returned closure, so the flag persists between calls of the same
            // action; each call of PickFreePlay gets its own flag.
            var picked = false;
            return () =>
            {
                // Leaving FREE_PLAY_PICK re-arms the flag, so every visit to that state gets
                // exactly one click on the first selection view; the assignment inside the
                // SendMessage argument sets the flag as the click is sent.
                if (GameLoad.State(game) != "FREE_PLAY_PICK") picked = false;
                else if (!picked) Object.FindObjectsOfType<FreePlaySelectionView>()[0].SendMessage("OnMouseDown", picked = true);
            };
        }

        /// <summary>
        /// Quaternion.Angle gives degrees, so the wheel must be within a hundredth of a degree of
        /// the target.
        /// </summary>
        static bool TurnedTo(Transform wheel, Quaternion expected) => Quaternion.Angle(wheel.localRotation, expected) < 0.01f;

        [Fact]
        public void Wof3d_money_wheel_turns_to_the_drawn_prize_which_the_session_pays()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof3d");
            var wheel = Wheel(Object.FindObjectOfType<MoneyWheelView>(), "_moneyWheelTransform");
            var model = game.Resolve<IMoneyWheelModel>();

            var result = GameLoad.SpinUntil(app, game, r => r.Value("moneyWheel") != null);

            // The target is the prize index times one slice about the Y axis; for example, 8
            // prizes and index 3 give 360 / 8 * 3 = 135 degrees.
            Assert.True(app.App.RunUntil(() => TurnedTo(wheel, Quaternion.Euler(0, 360 / model.NumberOfPrizesInWheel * model.Index, 0)), "money wheel turned", 5));
            Assert.True(model.Payout > 0);
            // The session win is the spin's own win plus the wheel's payout, so the prize is added
            // on top of the line wins rather than replacing them.
            Assert.Equal(result.WinData.TotalWin + model.Payout, game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin);
        }

        /// <summary>A result without the money wheel, after one with it, has no money wheel prize: the wheel neither spins nor pays again.</summary>
        [Fact]
        public void Wof3d_a_result_without_a_money_wheel_after_one_with_it_has_no_money_wheel_prize()
        {
            // No app here: the model reads results only from this provider, which the test feeds
            // by hand.
            var spinData = new Raltero.Slots.Services.Providers.SpinDataProvider();
            var model = new MoneyWheelModel(spinData, new Raltero.Slots.Wof3d.Features.MoneyWheel.Data.MoneyWheelConfiguration { prizesCount = 8 });
            var withWheel = new Raltero.Slots.Services.SpinService.Data.SpinResultVO(new int[0]);
            // The nested shape the model reads: moneyWheel.result holds the index and prize, and
            // moneyWheel.payout holds the amount paid, all as longs.
            withWheel.GameSpecificValues["moneyWheel"] = new Dictionary<string, object> { ["result"] = new Dictionary<string, object> { ["index"] = 3L, ["prize"] = 500L }, ["payout"] = 500L };
            spinData.OnSpinResultReceived(withWheel);
            Assert.True(new Raltero.Slots.Wof3d.Features.MoneyWheel.Conditions.HasMoneyWheelPrizeCondition(model).isMet());

            // A second result whose GameSpecificValues has no moneyWheel key at all.
            spinData.OnSpinResultReceived(new Raltero.Slots.Services.SpinService.Data.SpinResultVO(new int[0]));

            // Both the condition and the payout must reset from the new result instead of keeping
            // the previous wheel's values.
            Assert.False(new Raltero.Slots.Wof3d.Features.MoneyWheel.Conditions.HasMoneyWheelPrizeCondition(model).isMet());
            Assert.Equal(0, model.Payout);
        }

        [Fact]
        public void Wof3d_credit_envelope_pays_its_multiple_of_the_bet_in_the_win_box_and_a_spin_without_one_clears_it()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof3d");
            var envelope = game.Resolve<IEnvelopeModel>();
            // Starts at -1 so that a shown amount of 0 still counts as a change.
            long shown = -1;
            game.Resolve<IWinBoxPM>().OnShowWinAmount += amount => shown = amount;

            // Spins, for at most 40 spins, until a credit envelope comes up, meaning an envelope
            // that is not the wild bonus; PickFreePlay keeps any free play pick from blocking the
            // loop.
            Assert.True(GameLoad.SpinUntil(app, game, () => envelope.HasEnvelope && !envelope.HasWildBonus, 40, PickFreePlay(game)));

            Assert.True(app.App.RunUntil(() => shown == envelope.Payout, "envelope credits shown", 5));
            // Payout is the multiplier times the total bet, so a multiplier of 5 at a total bet of
            // 100 pays 500; casting to long makes the product a long, like Payout.
            Assert.Equal((long)envelope.Multiplier * game.Resolve<Raltero.Slots.Bets.IBetModel>().CurrentTotalBet, envelope.Payout);
            Raltero.Slots.Services.SpinService.Data.SpinResultVO none = null;
            // The ??= keeps the first matching result, because later results assign null only
            // while none is still null.
            game.Resolve<Raltero.Slots.Services.SpinService.Signals.SpinResultReceivedSignal>().Event += r => none ??= r.GameSpecificValues.ContainsKey("envelope") && r.Value("envelope") == null ? r : null; // a base spin's "no envelope"
            Assert.True(GameLoad.SpinUntil(app, game, () => none != null, 40, PickFreePlay(game)));
            // After that spin the model must have dropped the earlier envelope.
            Assert.False(envelope.HasEnvelope);
        }

        [Fact]
        public void Wof3d_wild_envelope_reveals_its_reels_wild_and_pays_the_lines_with_them_without_credits()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof3d");
            var envelope = game.Resolve<IEnvelopeModel>();
            var tiles = game.Resolve<Raltero.Slots.Reels.Models.IVisibleStoppedTilesModel>();
            var shown = new List<long>();
            game.Resolve<IWinBoxPM>().OnShowWinAmount += shown.Add;
            var revealed = new List<string>();
            // On each entry to ENVELOPE the lists are emptied, so only the last envelope's reveal
            // and win box amounts are checked, and animators on reels 0 to 4 are watched from then
            // on.
            game.Resolve<Raltero.Slots.GameStates.GameFlowFSMWithoutEnum>().OnTransitioned(t =>
            {
                if (t.Destination.Name != "ENVELOPE") return;
                shown.Clear();
                revealed.Clear();
                for (var reel = 0; reel < 5; reel++)
                    foreach (var tile in tiles.GetTilesOnReel(reel)) { var r = reel; tile.TileAnimator.Completed += (_, name) => revealed.Add(r + name); }
            });

            Raltero.Slots.Services.SpinService.Data.SpinResultVO result = null;
            // JObject.FromObject turns whatever object the envelope value holds into JSON tokens,
            // so result.wildBonus can be read whatever its type is. Only the first result with a
            // true wildBonus is kept.
            game.Resolve<Raltero.Slots.Services.SpinService.Signals.SpinResultReceivedSignal>().Event += r => result ??= r.Value("envelope") is object e && (bool)Newtonsoft.Json.Linq.JObject.FromObject(e)["result"]["wildBonus"] ? r : null;

            Assert.True(GameLoad.SpinUntil(app, game, () => result != null, 40, PickFreePlay(game)));

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "envelope state to idle", 5));
            // Three tiles each on reels 1 and 3, and no others, played TriggerShow, with reel 1's
            // three completions before reel 3's.
            Assert.Equal(new[] { "1TriggerShow", "1TriggerShow", "1TriggerShow", "3TriggerShow", "3TriggerShow", "3TriggerShow" }, revealed);
            // The result's grid already holds W on every row of the revealed reels.
            Assert.All(new[] { 1, 3 }, reel => Assert.All(result.ReelGridSymbols[reel], symbol => Assert.Equal("W", symbol)));
            Assert.Contains(result.WinData.GetAllWinCoords(), coord => coord.x == 1); // a line ran through the wilds
            // A wild envelope pays through the lines only: it has no credit payout and shows
            // nothing in the win box after ENVELOPE.
            Assert.Equal(0, envelope.Payout);
            Assert.Empty(shown);
        }

        [Fact]
        public void WofClassic_prize_wheel_spins_once_per_prize_drawn_until_none_remain()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof_classic");
            var wheel = Wheel(Object.FindObjectOfType<PrizeWheelView>(), "_prizeWheelTransform");
            var model = game.Resolve<IPrizeWheelModel>();

            GameLoad.SpinUntil(app, game, r => r.Value("prizes") != null);

            // PrizesRemaining counts down once per wheel spin, so 0 means every drawn prize has
            // been spun.
            Assert.True(app.App.RunUntil(() => model.PrizesRemaining == 0, "prize wheel spins", 5));
            Assert.True(model.TotalPrizes >= 1);
            // Rotation is about Z, one slice per prize id, checked against the last spin; for
            // example, 12 prizes and id 4 give 360 / 12 * 4 = 120 degrees.
            Assert.True(TurnedTo(wheel, Quaternion.Euler(0, 0, 360 / model.NumberOfWheelPrizes * model.CurrentPrizeWheelSpin.id)));
            // The prize is the multiplier times the coin value, not the total bet.
            Assert.Equal(model.CurrentMultiplier * game.Resolve<Raltero.Slots.Bets.IBetModel>().CurrentCoinValue, model.CurrentPrizeWheelSpin.prize);
        }

        [Fact]
        public void Wof10x_prize_wheel_turns_to_the_triggered_prize()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof10x");
            var wheel = Wheel(Object.FindObjectOfType<Wof2x4xPrizeWheelView>(), "_prizeWheelTransform");
            var model = game.Resolve<Wof2x4xIPrizeWheelModel>();

            GameLoad.SpinUntil(app, game, r => r.Value("wheelTrigger") != null);

            Assert.True(app.App.RunUntil(() => model.PrizesRemaining == 0, "prize wheel spin", 5));
            // The angle counts slices from id 1 over NumberOfWheelPrizes - 1 slices; for example,
            // 9 prizes and id 3 give 360 / 8 * 2 = 90 degrees, and id 1 gives 0.
            Assert.True(TurnedTo(wheel, Quaternion.Euler(0, 0, 360 / (model.NumberOfWheelPrizes - 1) * (model.CurrentPrizeWheelSpin.id - 1))));
            // Here the model's TotalWin is the multiplier times the coin value.
            Assert.Equal(model.CurrentMultiplier * game.Resolve<Raltero.Slots.Bets.IBetModel>().CurrentCoinValue, model.TotalWin);
        }

        [Fact]
        public void Wof10x_first_wheel_spin_condition_holds_while_the_triggered_spin_waits_and_not_once_it_is_dispatched()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof10x");
            var model = game.Resolve<Wof2x4xIPrizeWheelModel>();
            // Instantiate builds the condition with the game container's injection, so it reads
            // the same model.
            var first = game.Instantiate<Raltero.Slots.Wof10x.Features.PrizeWheel.Conditions.Wof2x4xIsFirstSpinWheelCondition>();
            bool? firstWhileWaiting = null;
            // Records isMet the first time spin data updates while exactly one prize remains,
            // which is the triggered spin waiting; before that, the expression yields null, so ??=
            // keeps checking.
            game.Resolve<Raltero.Slots.Services.Providers.ISpinDataProvider>().SpinDataUpdated += () => firstWhileWaiting ??= model.PrizesRemaining == 1 ? first.isMet() : null;

            GameLoad.SpinUntil(app, game, r => r.Value("wheelTrigger") != null);

            Assert.True(app.App.RunUntil(() => model.PrizesRemaining == 0, "prize wheel spin", 5));
            // Assert.True on a bool? fails if the value was never recorded as well as if it was
            // false.
            Assert.True(firstWhileWaiting);
            Assert.False(first.isMet());
        }

        [Fact]
        public void Wof3d_free_play_pick_waits_for_the_players_pick_then_the_free_spins_awarded_are_played_to_idle()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof3d");
            var freeSpins = game.Resolve<Raltero.Slots.Services.Providers.IFreeSpinsModel>();
            int played = 0;
            // Counts every entry into FREESPINS, one per free spin played.
            game.Resolve<Raltero.Slots.GameStates.GameFlowFSMWithoutEnum>().OnTransitioned(t => played += t.Destination.Name == "FREESPINS" ? 1 : 0);

            // No pick action is passed here, so the game stays in FREE_PLAY_PICK once it gets
            // there, for at most 60 spins.
            Assert.True(GameLoad.SpinUntil(app, game, () => GameLoad.State(game) == "FREE_PLAY_PICK", 60));
            // Thirty frames with no click must not move the game on.
            for (var frame = 0; frame < 30; frame++) EngineLoop.RunFrame();
            Assert.Equal("FREE_PLAY_PICK", GameLoad.State(game)); // nothing happens until the player picks
            // Picks the second view in FindObjectsOfType order, so the award shown does not depend
            // on the first selection.
            var pick = Object.FindObjectsOfType<FreePlaySelectionView>()[1];
            // Read before the click, since the click is what reveals this number on the view.
            var awarded = freeSpins.FreeSpinsAwarded;
            pick.SendMessage("OnMouseDown"); // the player's click
            // The clicked view's private TextMeshPro shows the awarded count.
            Assert.Equal(awarded.ToString(), ((TMPro.TextMeshPro)pick.GetType().GetField("_textMeshPro", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pick)).text);

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "free spins played", 20));
            // Every awarded free spin was entered exactly once before IDLE.
            Assert.Equal(awarded, played);
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id; // each session's win (the free spins' running total) reached the app's balance once
            // The app's balance model has to match the server's token balance for this user once
            // the free spins end.
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<Raltero.Services.NetworkServices.IBalanceModel>().Balance);
        }
    }
}
