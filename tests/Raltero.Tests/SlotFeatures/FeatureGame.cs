using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json.Linq;
using Raltero.Slots.Installers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.SlotFeatures
{
    /// <summary>
    /// The app booted to DASHBOARD (AppHarness) and the game loaded from there through the app's activation service,
    /// from a copy of the bundles where a test may switch a feature's flag on in the game prefab's configuration
    /// installers, or add a feature's installer component with its serialized fields (as a game's prefab does).
    /// </summary>
    public sealed class FeatureGame : IDisposable
    {
        public const string GameId = "stars_and_sevens";
        public readonly AppHarness App;
        public readonly DiContainer Container;
        public readonly List<SpinResultVO> Received = new List<SpinResultVO>();
        public SeamServerStub.SeamServer Server => App.App.Server;
        public string UserId => App.Resolve<Frame.Authentication.IUserModel>().User.Id;
        readonly string _bundles = Path.Combine(Path.GetTempPath(), "feature-bundles-" + Guid.NewGuid().ToString("N"));

        public FeatureGame(Action<JObject> editConfigs = null, Action<JObject> editSettings = null, params (Type installer, JObject fields)[] prefabInstallers)
        {
            var source = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Bundles"));
            foreach (var file in source.GetFiles("*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(_bundles, Path.GetRelativePath(source.FullName, file.FullName));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                file.CopyTo(copy);
            }
            var prefabFile = Path.Combine(_bundles, GameId + "_game", GameId + "_game.prefab");
            var prefab = JObject.Parse(File.ReadAllText(prefabFile));
            editConfigs?.Invoke((JObject)prefab["fields"]["Raltero.Slots.Installers.MasterInstaller"]);
            foreach (var (type, fields) in prefabInstallers)
            {
                ((JArray)prefab["components"]).Add(type.FullName);
                prefab["fields"][type.FullName] = fields;
            }
            File.WriteAllText(prefabFile, prefab.ToString());

            App = AppHarness.Boot(editSettings: s => { s["assetBundleFolder"] = _bundles; editSettings?.Invoke(s); });
            Assert.True(App.App.Reached, "no DASHBOARD");
            App.Resolve<Raltero.Modules.Games.IGameActivationService>().LoadGame(GameId);
            RunUntil(() => App.App.State == "GAME", "GAME", 30);
            Container = UnityEngine.Object.FindObjectOfType<GameObjectContext>().Container;
            Container.Resolve<SpinResultReceivedSignal>().Event += Received.Add;
        }

        /// <summary>Runs the app's frames until the condition holds; fails after the time limit.</summary>
        public void RunUntil(Func<bool> done, string what = "condition", double seconds = 10)
            => Assert.True(App.App.RunUntil(done, what, seconds), "timed out waiting for " + what);

        /// <summary>Sets a field of the named configuration installer's data, as the game's prefab would hold it.</summary>
        public static void Set(JObject root, string installerType, string field, JToken value)
        {
            foreach (JObject config in root["configs"])
                if ((string)config["type"] == installerType)
                {
                    if (config["fields"] == null) config["fields"] = new JObject();
                    config["fields"][field] = value;
                    return;
                }
            throw new ArgumentException(installerType + " is not in the game's prefab");
        }

        /// <summary>One press of spin as the spin task makes it: the next queued result, else a new server request.</summary>
        public SpinResultVO Spin(int coinValue = 1)
        {
            int before = Received.Count;
            Container.Resolve<ISpinService>().RequestSpin(coinValue, 100);
            RunUntil(() => Received.Count > before, "spin result");
            return Received[Received.Count - 1];
        }

        /// <summary>
        /// A spin whose reply data is <paramref name="session"/> (the server's "data" shape), through the game's
        /// own forced local spin (RemoteConfigVO.ForceLocalSpin, the debug panel's path): the request still goes
        /// to the server, the forced data is parsed by the game's parser and its first result dispatched.
        /// </summary>
        public SpinResultVO SpinForced(JObject session)
        {
            var config = Container.Resolve<RemoteConfigVO>();
            config.ForceLocalSpin(session.ToString());
            try { return Spin(); }
            finally { config.StopForceReel(); }
        }

        /// <summary>
        /// The spin state's grid id from the result, then what each reel does when it stops on it: registers its visible tiles (a TileView per row, with
        /// the result's symbol and a symbol's animator) in the game's visible-stopped-tiles model.
        /// </summary>
        public void StopReelsOn(SpinResultVO result)
        {
            Container.Instantiate<Raltero.Slots.Reels.Tasks.LoadReelGridIdTask>().Execute(); // as the spin state does
            var tiles = Container.Resolve<Raltero.Slots.Reels.Models.IVisibleStoppedTilesModel>();
            var grid = Container.Resolve<Raltero.Slots.Reels.Models.ITilesGridInfoModel>();
            for (int reel = 0; reel < result.ReelGridSymbols.Count; reel++)
                tiles.RegisterReelInStopPosition(reel, result.ReelGridSymbols[reel].Select((symbol, row) =>
                {
                    var symbolObject = new GameObject(symbol);
                    symbolObject.AddComponent<Animator>(); // a symbol prefab's mechanim animator
                    var tile = symbolObject.AddComponent<Raltero.Slots.Tiles.TileView>();
                    tile.Init(row, new Raltero.Slots.Tiles.Data.ReelSymbolInfoVO(), symbol);
                    grid.RegisterTileWorldPosition(new Vector2(reel, row), new Vector2(reel, -row)); // as the reels container lays them out
                    return (Raltero.Slots.Tiles.ITileView)tile;
                }).ToArray());
        }

        /// <summary>A session in the spin reply's "data" shape.</summary>
        public static JObject Session(params JObject[] results) => new JObject
        {
            ["gameId"] = GameId, ["baseBet"] = 100, ["coinValue"] = 1,
            ["gameSessionWin"] = results.Sum(r => (long)r["winData"]["winAmount"]), ["results"] = new JArray(results)
        };

        /// <summary>One result in the spin reply's shape; each win pattern is (symbol, amount, jackpot) on the middle row from reel 0.</summary>
        public static JObject Result(string state, string next, JObject values = null, params (string symbol, int count, long amount, bool jackpot)[] wins)
            => Result(state, next, values, new[] { new[] { "BAR", "CHERRY", "BLANK" }, new[] { "BAR", "CHERRY", "BLANK" }, new[] { "BAR", "CHERRY", "BLANK" } }, wins);

        public static JObject Result(string state, string next, JObject values, string[][] grid, params (string symbol, int count, long amount, bool jackpot)[] wins) => new JObject
        {
            ["spinId"] = 0, ["stopPositions"] = new JArray(0, 0, 0), ["reelGridId"] = "basegame",
            ["gameState"] = state, ["nextGameState"] = next,
            ["reelGridState"] = new JArray(grid.Select(reel => new JArray(reel))),
            ["winData"] = new JObject
            {
                ["winAmount"] = wins.Sum(w => w.amount),
                ["winPatterns"] = new JArray(wins.Select((w, line) => new JObject
                {
                    ["symbol"] = w.symbol, ["paylineId"] = line.ToString(), ["winAmount"] = w.amount, ["jackpot"] = w.jackpot,
                    ["winCoords"] = new JArray(Enumerable.Range(0, w.count).Select(x => new JObject { ["x"] = x, ["y"] = 1 }))
                }))
            },
            ["gameSpecificKeyValues"] = values ?? new JObject()
        };

        public void Dispose()
        {
            App.Dispose();
            Directory.Delete(_bundles, true);
        }
    }
}
