using System;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.mystery;
using com.norvedor.videobingo.meta.race;
using com.norvedor.videobingo.meta.shooter;
using com.norvedor.videobingo.zenject;
using Frame.Authentication;
using Frame.FeatureConfig;
using Newtonsoft.Json.Linq;
using Raltero.Modules.Games;
using Raltero.Tests.App;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>
    /// The meta game themes: the player's group comes from the "videobingo" feature config (fetched with the user's
    /// keys, as at login), the video bingo loads that group's bundle and its meta prefab, collectables are sent as a
    /// daub on a collectable sends them, the metagame button opens the theme, then the theme's own step.
    /// </summary>
    public sealed class MetaGameTests : IDisposable
    {
        private readonly AppHarness _app = Boot();

        public void Dispose()
        {
            _app.Dispose();
        }

        private DiContainer OpenMeta(string group, int collectables) => OpenMeta(_app, group, collectables);

        /// <summary>The app at DASHBOARD with the "videobingo" feature config fetched with the user's keys (it names the player's group).</summary>
        internal static AppHarness Boot() => AppHarness.Boot(editSettings: s =>
            ((JArray)s["installers"]["Frame.Networking.SeamMonoInstaller"]["userFeatureConfigs"]).Add("videobingo"));

        /// <summary>The player's token balance as the server holds it.</summary>
        internal static long Tokens(AppHarness app) => app.App.Server.GetBalance(app.Resolve<IUserModel>().User.Id, "token");

        /// <summary>The container of the video bingo context carrying the installer (MainGameInstaller, CommonGameInstaller, MetaGameInstaller...).</summary>
        internal static DiContainer Context<TInstaller>()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<TInstaller>() != null)?.Container;

        /// <summary>Puts the player in the group, loads the video bingo, plays the first-time round, sends the collectables and opens the meta game: its container.</summary>
        internal static DiContainer OpenMeta(AppHarness app, string group, int collectables)
        {
            app.App.Server.Settings.FeatureConfig["videobingo"] = "{\"tlc\":\"" + group + "\"}";
            bool fetched = false;
            app.Resolve<IFeatureConfigFetchService>().FetchUserConfigValuesForCurrentUserAsync(
                app.Resolve<IAuthenticationService>().CurrentSession.SessionToken, () => fetched = true, _ => { });
            Assert.True(app.App.RunUntil(() => fetched, "the user's feature config", 10));
            app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME" && Context<MainGameInstaller>() != null
                && !string.IsNullOrEmpty(Context<CommonGameInstaller>().Resolve<GameModel>().tlcName), "video bingo loaded", 30));
            var game = Context<CommonGameInstaller>();
            Assert.Equal(group, game.Resolve<GameModel>().tlcName);
            // The free first-time round played first: the wager screen's metagame button is hidden from first-time players.
            VBSpinResult round = null;
            game.Resolve<IVBNetworkService>().PlayBingo(10, 1, game.Resolve<GameModel>().gameVersion, false, false, false, true, new VBFreeRoundParams(false, false), r => round = r);
            Assert.True(app.App.RunUntil(() => round != null, "the first-time round", 10));
            game.Resolve<IVBNetworkService>().CollectibleDaub(1, collectables, game.Resolve<GameModel>().gameVersion);
            Assert.True(app.App.RunUntil(() => app.App.Server.Log.Contains("PUT /videobingo/collectable -> 200"), "the collectables sent", 10));
            game.Resolve<CommonGameObjectRefs>().GetScreenTransition().ShowMetaGame();
            Assert.True(app.App.RunUntil(() => Context<MetaGameInstaller>() != null && app.App.Server.Log.Contains("GET /videobingo/minigame -> 200"), "the meta game opened", 20));
            return Context<MetaGameInstaller>();
        }

        [Fact]
        public void MysteryRoomItemsUnlockedByCollectablesAreFoundAndTheRoomPaysItsAward()
        {
            var meta = OpenMeta("mystery_tlc", 3);
            var model = meta.Resolve<MetaMysteryModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the room's state", 10));
            Assert.Equal(1, model.currentLevel);
            // Three collectables unlock the room's three items (each costs one).
            Assert.All(model.currentItemsStatus.Values, s => Assert.Equal(ENUM_NODE_PROGRESSION_STATUS.UNLOCKED, s));
            Assert.Equal(0, model.resultVO.GetCollectibles()[1]);

            // Each found as a room object's click finds it (saved as a sub level), then the room completed after its outro.
            var completion = meta.Resolve<MysteryLevelCompletionSignal>();
            foreach (int item in model.currentItemsStatus.Keys.ToList())
            {
                int posts = Posts();
                var shown = model.resultVO;
                model.AddItemFound(item);
                completion.Dispatch(false);
                // Its answer is awaited too: answers that arrive in the same frame are taken as one.
                Assert.True(_app.App.RunUntil(() => Posts() > posts && model.resultVO != shown, "the find saved", 10));
            }
            long before = Tokens(_app);
            completion.Dispatch(true);
            meta.Resolve<MetaGameMysteryDialogCompleted>().Dispatch(MetaGameDialogVO.DialogType.Outro);
            Assert.True(_app.App.RunUntil(() => model.currentLevel == 2, "the next room", 10));
            Assert.Equal(before + 800, Tokens(_app));
            Assert.All(model.currentItemsStatus.Values, s => Assert.Equal(ENUM_NODE_PROGRESSION_STATUS.LOCKED, s));
        }

        [Fact]
        public void ShooterWaveKillsAndAKillStreakArePaidAndTheNextWaveOpens()
        {
            var meta = OpenMeta("shooter_tlc", 6);
            var model = meta.Resolve<MetagameZombieModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the wave's state", 10));
            Assert.Equal(1, model.currentWave.id);
            Assert.Equal(4, model.zombiesInQueue.Count);

            // The wave shot as the level's mediator shoots it (the stand-in prefab has no lanes): each enemy spawned and hit
            // until dead (one collectable a shot), after the third kill a miss, which pays the streak of 3.
            var collections = meta.Resolve<CollectionsModel>();
            for (int lane = 0; model.zombiesInQueue.Count > 0; lane++)
            {
                var zombie = model.AddZombieToStageList(model.GetNextInQueue(), new SpawnId(lane, 0));
                collections.RemoveCollectible(1, zombie.health);
                model.currentStreakCount++;
                model.RemoveZombieOnStage(zombie.spawnId);
                if (lane != 2) continue;
                collections.RemoveCollectible(1, 1);
                model.UpdateKillStreakAward(model.GetKillStreakAward());
                model.currentStreakCount = 0;
            }
            long before = Tokens(_app);
            meta.Resolve<MetaNodeCompletionSignal>().Dispatch();
            Assert.True(_app.App.RunUntil(() => model.currentWave.id == 2, "the next wave", 10));
            Assert.Equal(before + 3 * 50 + 150 + 200, Tokens(_app));
            Assert.Equal(4, model.zombiesRemaining[ZombieType.NORMAL]);
            Assert.Equal(4, model.resultVO.metaGameWins.totalProgress.completed);
        }

        [Fact]
        public void RaceRunnerPickedIsRunByTheCollectablesToAPlaceAndTheLevelPaysItsAwards()
        {
            var meta = OpenMeta("race_tlc", 6);
            var model = meta.Resolve<MetaRaceModel>();
            Assert.True(_app.App.RunUntil(() => model.resultVO != null, "the race's state", 10));
            Assert.Equal("LOCKED", model.GetLevelStatusById(1));

            // Runner 2 picked: the six collectables run it over the four tiles, past the coin on its track, to a place.
            long before = Tokens(_app);
            meta.Resolve<RaceCharSelectedSignal>().Dispatch(false, 2);
            Assert.True(_app.App.RunUntil(() => model.selectedCharId == 2, "the runner picked", 10));
            int place = model.GetWinPositionForCharId(2);
            Assert.Equal(4, model.GetTrackDataForCharId(2).toPositionIndex);
            Assert.Equal(model.GetWinAmountForPosition(place), model.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.POSITION));
            Assert.Equal(2 * 50, model.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.EXTRA_ITEM));
            Assert.Equal(before + 100 + model.GetWinAmountForPosition(place) + 2 * 50 + 1000, Tokens(_app));

            meta.Resolve<RaceLevelCompletionSignal>().Dispatch(true, 2);
            Assert.True(_app.App.RunUntil(() => model.CurrentLevel == 2, "the next level", 10));
            Assert.Equal("COMPLETED", model.GetLevelStatusById(1));
        }

        private int Posts() => _app.App.Server.Log.Count(l => l == "POST /videobingo/minigame -> 200");
    }
}
