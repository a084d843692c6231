using System;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.mystery;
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
        private readonly AppHarness _app = AppHarness.Boot(editSettings: s =>
            ((JArray)s["installers"]["Frame.Networking.SeamMonoInstaller"]["userFeatureConfigs"]).Add("videobingo"));

        public void Dispose()
        {
            _app.Dispose();
        }

        private long Tokens => _app.App.Server.GetBalance(_app.Resolve<IUserModel>().User.Id, "token");

        private static DiContainer Context<TInstaller>()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<TInstaller>() != null)?.Container;

        /// <summary>Puts the player in the group, loads the video bingo, sends the collectables and opens the meta game.</summary>
        private DiContainer OpenMeta(string group, int collectables)
        {
            _app.App.Server.Settings.FeatureConfig["videobingo"] = "{\"tlc\":\"" + group + "\"}";
            bool fetched = false;
            _app.Resolve<IFeatureConfigFetchService>().FetchUserConfigValuesForCurrentUserAsync(
                _app.Resolve<IAuthenticationService>().CurrentSession.SessionToken, () => fetched = true, _ => { });
            Assert.True(_app.App.RunUntil(() => fetched, "the user's feature config", 10));
            _app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            Assert.True(_app.App.RunUntil(() => _app.App.State == "GAME" && Context<MainGameInstaller>() != null
                && !string.IsNullOrEmpty(Context<CommonGameInstaller>().Resolve<GameModel>().tlcName), "video bingo loaded", 30));
            var game = Context<CommonGameInstaller>();
            Assert.Equal(group, game.Resolve<GameModel>().tlcName);
            game.Resolve<IVBNetworkService>().CollectibleDaub(1, collectables, game.Resolve<GameModel>().gameVersion);
            Assert.True(_app.App.RunUntil(() => _app.App.Server.Log.Contains("PUT /videobingo/collectable -> 200"), "the collectables sent", 10));
            game.Resolve<CommonGameObjectRefs>().GetScreenTransition().ShowMetaGame();
            Assert.True(_app.App.RunUntil(() => Context<MetaGameInstaller>() != null && _app.App.Server.Log.Contains("GET /videobingo/minigame -> 200"), "the meta game opened", 20));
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
                model.AddItemFound(item);
                completion.Dispatch(false);
                Assert.True(_app.App.RunUntil(() => Posts() > posts, "the find saved", 10));
            }
            long before = Tokens;
            completion.Dispatch(true);
            meta.Resolve<MetaGameMysteryDialogCompleted>().Dispatch(MetaGameDialogVO.DialogType.Outro);
            Assert.True(_app.App.RunUntil(() => model.currentLevel == 2, "the next room", 10));
            Assert.Equal(before + 800, Tokens);
            Assert.All(model.currentItemsStatus.Values, s => Assert.Equal(ENUM_NODE_PROGRESSION_STATUS.LOCKED, s));
        }

        private int Posts() => _app.App.Server.Log.Count(l => l == "POST /videobingo/minigame -> 200");
    }
}
