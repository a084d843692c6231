/*
 * Runs stars_and_sevens inside the booted app and checks its keypad-driven flows through the
 * game's own container: spin requests, stop, autoplay, win tiers, skip, win line highlights and
 * the paytable. LoadGame activates the game and waits until its flow state machine is IDLE, and
 * State reads that machine's current state name. SpinUntilWin spins until a result is at least a
 * given multiple of the bet, and the win tests then wait for the presentation to return to IDLE.
 * The last test instead builds a FeatureGame with an injected keypad mode.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Raltero.Modules.Analytics;
using Raltero.Slots.GameStates;
using Raltero.Slots.Bets;
using Raltero.Slots.Keypad;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Keypad.BaseGame.AutoPlay;
using Raltero.Slots.Keypad.BaseGame.Paytable;
using Raltero.Slots.Keypad.BaseGame.SkipWinPresentation;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Keypad.BaseGame.StopButton;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinTiersSystem;
using TMPro;
using Raltero.Tests.App;
using Raltero.Tests.SlotFeatures;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Slots
{
    /// <summary>The game's own keypad paths from the app at DASHBOARD: not enough coins, stop, autoplay, win tiers, skip, paytable.</summary>
    public class KeypadTests
    {
        const string GameId = "stars_and_sevens";

        /// <summary>
        /// Waits first for the app to reach GAME and then for the game's own flow to reach IDLE;
        /// the container comes from the scene's GameObjectContext.
        /// </summary>
        static DiContainer LoadGame(AppHarness app)
        {
            app.Resolve<Raltero.Modules.Games.IGameActivationService>().LoadGame(GameId);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            var game = Object.FindObjectOfType<GameObjectContext>().Container;
            Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
            return game;
        }

        static string State(DiContainer game) => game.Resolve<GameFlowFSMWithoutEnum>().State.Name;

        /// <summary>Spins until a spin has a line win of at least <paramref name="bets"/> times the bet (any by default); returns it as soon as the result is in (the reels still spinning).</summary>
        static long SpinUntilWin(AppHarness app, DiContainer game, long bets = 0)
        {
            // Counts only results received after this subscription, so the spin-th result belongs
            // to the current spin.
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;
            for (var spin = 1; spin <= 20; spin++)
            {
                // Each spin waits for IDLE first, since the previous spin's presentation may still
                // be running.
                Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 30));
                game.Resolve<ISpinButtonExecutor>().RequestSpin();
                Assert.True(app.App.RunUntil(() => received == spin, "spin result", 10));
                var wins = game.Resolve<IWinDataProvider>();
                // With bets 0 any win qualifies; with bets 3 at a total bet of 100, TotalWin must
                // reach 300.
                if (wins.HasWin() && wins.TotalWin >= bets * game.Resolve<IBetModel>().CurrentTotalBet) return wins.TotalWin;
            }
            throw new Xunit.Sdk.XunitException("no win in 20 spins");
        }

        [Fact]
        public void A_spin_above_the_balance_goes_through_not_enough_coins_to_the_out_of_tokens_shop()
        {
            // timeLimit is 0 here, and the rest of the setup is made through the app's server
            // settings before the dashboard loads.
            using var app = AppHarness.Boot(timeLimit: 0);
            app.App.Server.Settings.StartingBalances["token"] = 1; // the guest is made with a balance below any bet
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "DASHBOARD", 60));
            var game = LoadGame(app);
            var shops = new List<ShopTriggeredSignal>();
            // The shop signal is raised on the app's SignalBus, not the game container.
            app.Resolve<SignalBus>().Subscribe<ShopTriggeredSignal>(shops.Add);
            var states = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => states.Add(t.Destination.Name));
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;

            game.Resolve<ISpinButtonExecutor>().RequestSpin();
            Assert.True(app.App.RunUntil(() => shops.Count > 0, "out of tokens shop", 10));

            Assert.Equal("out_of_tokens", shops[0].Trigger);
            // The flow went only to NOT_ENOUGH_COINS and back to IDLE, with no spin states
            // between.
            Assert.Equal(new[] { "NOT_ENOUGH_COINS", "IDLE" }, states);
            // No spin result arrived, so the request never produced a spin.
            Assert.Equal(0, received);
        }

        [Fact]
        public void The_stop_button_stops_the_reels_early()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var reels = game.Resolve<ISpinScheduler>();
            var received = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += received.Add;

            // Counts frames from the moment a result is in with the reels spinning until they
            // stop, with or without a quick stop.
            int FramesToStop(bool quickStop)
            {
                Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
                received.Clear();
                game.Resolve<ISpinButtonExecutor>().RequestSpin();
                Assert.True(app.App.RunUntil(() => received.Count > 0 && reels.IsSpinning(), "spin result", 10));
                if (quickStop) game.Resolve<IStopSpinButtonPM>().RequestStopSpin();
                var frames = 0;
                // The predicate runs once per frame, so frames counts the frames until the reels
                // stop.
                Assert.True(app.App.RunUntil(() => { frames++; return !reels.IsSpinning(); }, "reels stopped", 10));
                return frames;
            }

            // The normal stop is measured first, so the quick stop request cannot carry over into
            // it.
            var normal = FramesToStop(false);
            var quick = FramesToStop(true);
            Assert.True(reels.WasQuickStopRequested());
            Assert.True(quick < normal, $"quick stop took {quick} frames, a normal stop {normal}");
        }

        [Fact]
        public void Autoplay_spins_on_its_own_until_cancelled()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var received = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => received++;
            var autoplay = game.Resolve<IAutoSpinButtonPM>();

            // Fifty auto spins are requested, and the test cancels after the first three results.
            autoplay.RequestStartAutoSpins(50);
            Assert.True(app.App.RunUntil(() => received >= 3, "three auto spins", 30));
            autoplay.RequestCancelAutoPlay();
            Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));
            var afterCancel = received;
            // The predicate is never true, so this runs the engine for the whole limit and its
            // result is ignored.
            app.App.RunUntil(() => false, "nothing more", 3);

            Assert.Equal(afterCancel, received);
            Assert.Equal("IDLE", State(game));
        }
    
        [Fact]
        public void A_win_and_a_big_win_play_their_tiers_flow_steps_on_the_animator_count_up_to_the_win_and_return_to_idle()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var view = Object.FindObjectOfType<WinTiersView>();
            var steps = 0;
            // Each entry into an idle state behaviour on the win tiers animator counts as one flow
            // step.
            foreach (var idle in view.WinTiersAnimator.GetBehaviours<WinTiersIdleMechanimEvent>()) idle.OnStateEntered += (a, s, l) => steps++;

            // Runs two rounds: the first win of any size, then a win of at least three times the
            // bet.
            foreach (long bets in new long[] { 0, 3 }) // the first win, then a big win
            {
                var win = SpinUntilWin(app, game, bets);
                steps = 0; // the spins before it presented their own wins
                // Floating point division keeps fractions; for example, a win of 250 at a total
                // bet of 100 gives 2.5, which means two steps.
                double multiple = (double)win / game.Resolve<IBetModel>().CurrentTotalBet;
                Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));

                Assert.Equal(multiple < 1 ? 1 : multiple < 3 ? 2 : 3, steps); // the prefab's tiers: below 1x one step, below 3x two, else three (the big win)
                // The amount text ends on the full win in the PlainOver10K format, so the count-up
                // reached the total.
                Assert.Equal(FormattingTools.FormatCoins(win, CoinFormat.PlainOver10K), view._amountText.text);
            }
        }

        [Fact]
        public void A_win_tier_without_flow_steps_goes_straight_to_its_outro_and_returns_to_idle()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            // Reads the model's private tier map and clears every tier's steps in place, so the
            // game's own configs change for the rest of this test.
            var tiers = (Dictionary<WinTiers, WinTierConfig>)typeof(WinTiersModel).GetField("winTierToConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game.Resolve<WinTiersModel>());
            foreach (var tier in tiers.Values) tier.Steps.Clear();

            var win = SpinUntilWin(app, game);
            Assert.True(app.App.RunUntil(() => State(game) == "IDLE", "IDLE", 10));

            Assert.Equal(FormattingTools.FormatCoins(win, CoinFormat.PlainOver10K), Object.FindObjectOfType<WinTiersView>()._amountText.text);
        }

        [Fact]
        public void A_win_highlights_the_symbols_on_its_win_lines_until_their_highlight_ends()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var view = Object.FindObjectOfType<TileHighlightView>().transform;
            // Collects the local positions of the highlight view's children that carry an
            // Animator.
            List<Vector3> Highlights() => Enumerable.Range(0, view.childCount).Select(view.GetChild).Where(c => c.GetComponent<Animator>()).Select(c => c.localPosition).ToList();

            SpinUntilWin(app, game);
            Assert.True(app.App.RunUntil(() => Highlights().Count > 0, "highlights", 10));

            var winning = game.Resolve<ITilesGridInfoModel>().ConvertWinCoordsToWorldPositions(game.Resolve<IWinDataProvider>().GetWinningCoordinates());
            // Both lists are sorted by x and then y, so the order in which highlights appear does
            // not matter.
            Assert.Equal(winning.Select(p => (Vector3)p).OrderBy(p => p.x).ThenBy(p => p.y), Highlights().OrderBy(p => p.x).ThenBy(p => p.y));
            Assert.True(app.App.RunUntil(() => Highlights().Count == 0 && State(game) == "IDLE", "highlights ended", 10));
        }

        [Fact]
        public void The_skip_button_ends_the_win_presentation_at_once_showing_the_whole_win()
        {
            using var app = AppHarness.Boot();
            var game = LoadGame(app);
            var win = SpinUntilWin(app, game);
            // The skip is sent only once the win tiers presentation is running.
            Assert.True(app.App.RunUntil(() => game.Resolve<WinTiersPresentation>().IsShowingWin, "win presentation", 10));

            Object.FindObjectOfType<SkipWinPresentationButton>().SkipWinPresentation();
            var frames = 0;
            Assert.True(app.App.RunUntil(() => { frames++; return State(game) == "IDLE"; }, "IDLE", 10));

            // The skip has to bring the flow to IDLE within two frames.
            Assert.True(frames <= 2, $"idle {frames} frames after the skip");
            Assert.Equal(FormattingTools.FormatCoins(win, CoinFormat.PlainOver10K), Object.FindObjectOfType<WinTiersView>()._amountText.text);
        }

        [Fact]
        public void The_paytable_shows_the_servers_pays_page_by_page_and_closes()
        {
            using var app = AppHarness.Boot();
            LoadGame(app);
            // Passing true also finds the view while it is inactive, before the paytable opens.
            var view = Object.FindObjectOfType<PaytableView>(true);
            // Reads the TMP text at a child path under the paytable view.
            string Text(string path) => view.transform.Find(path).GetComponent<TMP_Text>().text;

            Object.FindObjectOfType<PaytableButton>().OpenPaytable();
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal(("1000", "300", "1 / 2"), (Text("Page1/SEVEN3"), Text("Page1/BAR3"), Text("Progress"))); // slots-data.json's pays
            view.GetComponentInChildren<PaytablePageForwardButtonView>().OnViewTouch();
            // Paging forward hides page 1, shows page 2 and updates the progress text.
            Assert.Equal((false, true, "150", "2 / 2"), (view.transform.Find("Page1").gameObject.activeSelf, view.transform.Find("Page2").gameObject.activeSelf, Text("Page2/CHERRY3"), Text("Progress")));
            view.GetComponentInChildren<PaytableCloseButtonView>().OnButtonClicked();

            Assert.False(view.gameObject.activeSelf);
        }

        [Fact]
        public void A_keypad_mode_without_an_entry_for_the_first_element_still_sets_the_next_one()
        {
            // The mode lists only PAYTABLE_BUTTON, while the keypad's elements put the skip button
            // first, so the mode has no entry for the first element.
            using var g = new FeatureGame(c => FeatureGame.Set(c, "Raltero.Slots.Installers.UIModuleInstaller", "keypadConfigurationVo", JObject.Parse(
                "{ 'KeypadModesScriptableObject': { 'modes': [ { 'ID': 'paytable_hidden', 'elements': [ { 'ElementId': 'PAYTABLE_BUTTON', 'State': 'HIDDEN' } ] } ] } }")),
                null, (typeof(GlobalKeypadView), JObject.Parse("{ 'KeypadElements': ['Keypad/SkipButton', 'Keypad/PaytableButton'] }")));

            g.Container.Resolve<IGlobalKeypadExecutor>().SetMode("paytable_hidden");

            // FindObjectOfType(true) also finds the button while it is inactive, which is the
            // state the mode should leave it in.
            Assert.False(Object.FindObjectOfType<PaytableButton>(true).gameObject.activeSelf);
        }
    }
}
