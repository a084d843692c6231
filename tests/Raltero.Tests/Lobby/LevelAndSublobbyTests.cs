using System.Collections.Generic;
using System.Linq;
using Frame.Orchestration;
using Frame.Progressions;
using Frame.Rewards;
using Raltero.Modules.Games;
using Raltero.Modules.Progressions;
using Raltero.Modules.Purchases;
using Raltero.Modules.Rewards;
using Raltero.Modules.Sublobby;
using Xunit;
using Zenject;

namespace Raltero.Tests.Lobby
{
    public class LevelAndSublobbyTests
    {
        static LobbyScene Scene() => new LobbyScene(
            LobbyScene.With<GrandProgressionsInstaller>(new { _balanceRewardAttributeSet = "BalanceProductsAttributes", _machineRewardAttributeSet = "GameMachineAttributes" }),
            LobbyScene.With<GameModuleMonoInstaller>(new { _machineStoreCategory = "casino.machines", _loadGameTrigger = "LOAD_GAME" }),
            LobbyScene.With<SublobbyModuleMonoInstaller>(new { LoadSublobbyTrigger = "LOAD_SUBLOBBY", MachinesProgressionMap = "global-gc3" }));

        static void Load(LobbyScene scene)
        {
            scene.LoginAsGuest();
            var service = scene.Resolve<IProgressionsService>();
            bool loaded = false, maps = false;
            service.LoadProgressions(() => loaded = true);
            service.LoadProgressionMaps(() => maps = true);
            var configs = scene.Container.Instantiate<FetchGameConfigsTask>();
            bool fetched = false;
            configs.Completed += t => fetched = true;
            configs.Execute(); // the machine configs, as the boot's task fetches them
            scene.RunUntil(() => loaded && maps && fetched, "progressions, maps and machine configs");
            // The app's state machine lets these triggers through while the tasks it runs are out of this test.
            var orchestrator = scene.Resolve<AppOrchestrator>();
            orchestrator.Configure(orchestrator.State).Ignore("LOAD_SUBLOBBY").Ignore("LOAD_GAME");
        }

        [Fact]
        public void Spins_add_the_machines_xp_and_crossing_a_level_size_levels_up_with_the_unlocked_game()
        {
            using var scene = Scene();
            Load(scene);
            var model = scene.Resolve<IProgressionsModel>();
            var levelUps = new List<(string id, List<RewardModel> rewards)>();
            model.ProgressionLevelUp += (id, rewards) => levelUps.Add((id, rewards));
            var games = scene.Resolve<IGameActivationService>();
            games.LoadGame("stars_and_sevens");
            games.UpdateGameActivateState(GameActivationState.Started);
            var progressions = scene.Resolve<GrandProgressionsService>();

            progressions.ContributeGameBet();
            scene.RunUntil(() => model.GetProgression("global-fdp")?.Total == 400, "first spin's xp");
            progressions.ContributeGameBet();
            progressions.ContributeGameBet();
            scene.RunUntil(() => model.GetProgression("global-fdp").Total == 1200, "three spins' xp");

            Assert.Equal(2, model.GetProgression("global-fdp").Level);
            var (levelId, levelRewards) = Assert.Single(levelUps);
            Assert.Equal("global-fdp", levelId);
            var unlocked = Assert.IsType<GameMachineRewardProduct>(Assert.Single(levelRewards).Product);
            Assert.Equal("pelvonia.empress_of_time", unlocked.GameId);
        }

        [Fact(Skip = "Waits on issue 4: the sublobby's machine list comes back empty")]
        public void Opening_a_sublobby_lists_its_machines_owned_by_the_player_level_first()
        {
            using var scene = Scene();
            Load(scene);
            var sublobbies = scene.Resolve<ISublobbyActivationService>();
            sublobbies.LoadSublobby("slots", "dashboard");
            bool fetched = false, failed = false;
            sublobbies.FetchMachines(() => fetched = true, () => failed = true);
            scene.RunUntil(() => fetched || failed, "machine list");

            Assert.True(fetched);
            var machines = scene.Resolve<ISublobbyActivationModel>().Machines;
            Assert.Equal(new[] { "stars_and_sevens", "pelvonia.empress_of_time" }, machines.Select(m => m.Product.GameId));
            Assert.Equal(new[] { true, false }, machines.Select(m => m.Owned));
            Assert.Equal(new[] { 1, 2 }, machines.Select(m => m.UnlockLevel));
        }

        [Fact]
        public void A_progression_that_finishes_levels_up_once_and_reports_the_top_level()
        {
            var model = new ProgressionsModel();
            var ups = 0;
            var max = 0;
            model.ProgressionLevelUp += (id, rewards) => ups++;
            model.MaxLevelReached += id => max++;
            Progression Finished() => new Progression(3, 8500, "3", 5000, 5000, "100", "done", false, true);

            model.SetProgression("global-fdp", Finished(), true, new List<RewardModel>());
            model.SetProgression("global-fdp", Finished(), true, new List<RewardModel>());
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

            machines.Sort();

            Assert.Equal(new[] { "a", "b", "d", "c" }, machines.Select(m => m.Product.GameId));
        }
    }
}
