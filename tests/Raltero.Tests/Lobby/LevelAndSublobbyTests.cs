/*
 * Tests the lobby's halls and player levels. Three tests boot the whole app with AppHarness and
 * step its frames with RunUntil until a state or value appears; the other two build the
 * progressions model or the machine list directly, with no app. The hall test loads the "slots"
 * hall and checks that the cards follow the model's machine order. It then checks that a locked
 * card leaves the app in SUBLOBBY while the first card reaches GAME. The progression tests count
 * the model's ProgressionLevelUp and MaxLevelReached events, or the token balance after a level-up
 * notification settles.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Progressions;
using Frame.Rewards;
using Raltero.Modules.Games;
using Raltero.Modules.Level;
using Raltero.Modules.Progressions;
using Raltero.Modules.Rewards;
using Raltero.Modules.Sublobby;
using Raltero.Tests.App;
using Start;
using TMPro;
using UnityEngine.UI;
using Xunit;

namespace Raltero.Tests.Lobby
{
    public class LevelAndSublobbyTests
    {
        [Fact]
        public void A_hall_opened_from_the_dashboard_lays_out_its_machines_cards_owned_first_and_a_pressed_card_loads_its_game()
        {
            using var app = AppHarness.Boot();

            app.Resolve<ISublobbyActivationService>().LoadSublobby("slots", "dashboard");

            var model = app.Resolve<ISublobbyActivationModel>();
            Assert.True(PlayHall.Shown(app.App, out _));
            Assert.Equal(SublobbyActivationState.Started, model.State);
            var cards = PlayHall.Cards();
            // The card count and the game ids checked below come from the bundled hall content the
            // harness boots with.
            Assert.Equal(23, cards.Count);
            // Comparing the two sequences in order shows that the hall lays out its cards in the
            // model's Machines order and does not re-sort them.
            Assert.Equal(model.Machines.Select(m => m.Product.GameId), cards.Select(PlayHall.GameId));
            Assert.Equal("stars_and_sevens", PlayHall.GameId(cards[0]));
            // Assert.Single with a predicate fails on zero or on several matches, so this hall has
            // exactly one locked card.
            var locked = Assert.Single(cards, PlayHall.Locked);
            Assert.Equal("pelvonia.empress_of_time", PlayHall.GameId(locked));
            // The locked card's text reads "2". The next test shows that level 2 is the level-up
            // that unlocks this same game.
            Assert.Equal("2", locked.GetComponentInChildren<TMP_Text>().text);

            locked.GetComponentInChildren<Button>().OnPointerClick(null);
            // The result of RunUntil is ignored on purpose: the wait is expected to time out after
            // 3 seconds. The next line then checks that the state never left SUBLOBBY.
            app.App.RunUntil(() => app.App.State != "SUBLOBBY", "the locked card's game", 3);
            Assert.Equal("SUBLOBBY", app.App.State);

            // The first card is the owned stars_and_sevens machine, so pressing it starts the
            // normal load path to GAME.
            cards[0].GetComponentInChildren<Button>().OnPointerClick(null);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            Assert.Equal("stars_and_sevens", app.Resolve<IGameActivationModel>().GameId);
        }

        [Fact]
        public void Xp_added_from_the_dashboard_crossing_a_level_size_levels_up_with_the_unlocked_game()
        {
            using var app = AppHarness.Boot();
            var model = app.Resolve<IProgressionsModel>();
            var levelUps = new List<(string id, List<RewardModel> rewards)>();
            model.ProgressionLevelUp += (id, rewards) => levelUps.Add((id, rewards));
            var progressions = app.Resolve<GrandProgressionsService>();

            // Each contribution is awaited until Total shows it, so the second one cannot race the
            // first. The totals are 400, then 400 + 800 = 1200.
            progressions.ContributeProgression("global-fdp", 400);
            Assert.True(app.App.RunUntil(() => model.GetProgression("global-fdp").Total == 400, "the first xp", 10));
            progressions.ContributeProgression("global-fdp", 800);
            Assert.True(app.App.RunUntil(() => model.GetProgression("global-fdp").Total == 1200, "the level-up xp", 10));

            Assert.Equal(2, model.GetProgression("global-fdp").Level);
            // Exactly one level-up event is allowed across both contributions, so 400 alone must
            // not cross a level.
            var (levelId, levelRewards) = Assert.Single(levelUps);
            Assert.Equal("global-fdp", levelId);
            var unlocked = Assert.IsType<GameMachineRewardProduct>(Assert.Single(levelRewards).Product);
            Assert.Equal("pelvonia.empress_of_time", unlocked.GameId);
        }

        [Fact]
        public void A_level_up_of_another_progression_before_the_notification_settles_keeps_the_pending_token_reward()
        {
            using var app = AppHarness.Boot();
            var view = new UnityEngine.GameObject("LevelUp").AddComponent<LevelUPNotificationView>();
            // Writes a private instance field by name. If a field were renamed, GetField would
            // return null and SetValue would throw.
            void Set(string field, object value) => typeof(LevelUPNotificationView).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(view, value);
            Set("tokenRewardText", new UnityEngine.GameObject().AddComponent<TextMeshProUGUI>());
            Set("tokenRewardContainer", new UnityEngine.GameObject());
            Set("medallionRewardContainer", new UnityEngine.GameObject());
            Set("tokensSpawnPosition", view.transform);
            Set("animator", view.gameObject.AddComponent<UnityEngine.Animator>());
            // Registering the view with its presenter routes the model's level-up notifications to
            // it.
            app.Resolve<Presenter<LevelUPNotificationView>>().RegisterView(view);
            var balance = app.Resolve<Frame.Balance.IBalanceModel>();
            var tokens = balance.GetBalance("token");
            var reward = new RewardModel("r", System.DateTime.MaxValue, new GrandBalanceRewardProduct("t", "t", null, null,
                new Dictionary<string, object> { ["balanceType"] = "token", ["balanceAmount"] = 500L }), "level", "new");
            var model = app.Resolve<IProgressionsModel>();

            // The first level-up carries the 500-token reward. A second progression's level-up,
            // with no rewards, arrives before the view reports idle.
            model.SetProgression("global-fdp", new Progression(2, 1200, "2", 2000, 200, "10", "up", false, false), true, new List<RewardModel> { reward });
            model.SetProgression("global-other", new Progression(2, 100, "2", 200, 0, "0", "up", false, false), true, new List<RewardModel>());
            view.NotifyIdleState();

            // The balance must rise by the full 500, so the later level-up did not replace the
            // pending reward.
            Assert.Equal(tokens + 500, balance.GetBalance("token"));
        }

        [Fact]
        public void A_progression_that_finishes_levels_up_once_and_reports_the_top_level()
        {
            var model = new ProgressionsModel();
            var ups = 0;
            var max = 0;
            model.ProgressionLevelUp += (id, rewards) => ups++;
            model.MaxLevelReached += id => max++;
            // Builds a new but identical finished progression on each call, so both updates below
            // carry the same values.
            Progression Finished() => new Progression(3, 8500, "3", 5000, 5000, "100", "done", false, true);

            model.SetProgression("global-fdp", Finished(), true, new List<RewardModel>());
            model.SetProgression("global-fdp", Finished(), true, new List<RewardModel>());
            // The third update differs from the finished one in the "up" status and in the boolean
            // argument. Even so, neither event fires again.
            model.SetProgression("global-fdp", new Progression(3, 8500, "3", 5000, 5000, "100", "up", false, true), false, new List<RewardModel>());

            Assert.Equal(1, ups);
            Assert.Equal(1, max);
        }

        [Fact]
        public void Machines_sort_owned_first_then_by_unlock_level_then_sort_order()
        {
            GameMachineRewardProduct Product(string id, float order) => new GameMachineRewardProduct(id, id, null, null,
                new Dictionary<string, object> { ["gameId"] = id, ["sortOrder"] = order, ["type"] = "slots" });
            var machines = new List<SublobbyMachineDataModel>
            {
                new SublobbyMachineDataModel(Product("c", 1), 3, false, false),
                new SublobbyMachineDataModel(Product("b", 2), 1, true, true),
                new SublobbyMachineDataModel(Product("d", 0), 3, false, false),
                new SublobbyMachineDataModel(Product("a", 1), 1, true, true),
            };

            // List.Sort with no comparer uses the machines' own comparison. Trace: a and b are
            // owned at level 1 with sort orders 1 and 2; d and c are at level 3 with orders 0 and
            // 1, giving a, b, d, c.
            machines.Sort();

            Assert.Equal(new[] { "a", "b", "d", "c" }, machines.Select(m => m.Product.GameId));
        }
    }
}
