// Stand-in for the slots production kit's scene: the game prefab under a SceneContext whose ContainerMockMonoInstaller stands in for the app, against the Seam server stand-in; the player spins twice.
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using SeamServerStub;
using SlotsProductionKit.Platform.Packages;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    public static class PlayKit
    {
        /// <summary>
        /// Runs the game GAME_ID (its bundle GAME_ID_game) in the kit's scene, with no app: spins twice and prints each
        /// spin's bet, win and the kit user's balance. True when both spins ran and each balance is the one before, less
        /// the bet, plus the win.
        /// </summary>
        public static bool Run(string gameId)
        {
            using var server = new SeamServer(SeamServerSettings.LoadDefault());
            var endPoint = server.Start().ToString().TrimEnd('/');
            Console.WriteLine($"[start] Seam server stand-in on {endPoint}");
            // The kit reads its backend from the SDK's environment table: pointed at the stand-in, as the app scene's SeamMonoInstaller is.
            var settings = server.Settings;
            var environment = new JObject { ["region"] = settings.Region, ["stage"] = settings.Stage, ["endPoint"] = endPoint, ["appId"] = settings.AppId,
                ["appSecret"] = settings.AppSecret, ["userSecret"] = settings.UserSecret, ["masterSecret"] = settings.MasterSecret };
            typeof(Seam.SDK.SeamFeatureEnvironments).GetField("envs", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new JObject { ["environments"] = new JObject { [Seam.SDK.SeamFeatureEnvironments.Environment] = environment } }.ToString());

            // The scene: the game prefab (injected before it wakes, as a scene's objects are) and the SceneContext with the kit's installer.
            AssetBundle.LocalFolder = Path.Combine(AppContext.BaseDirectory, "Bundles");
            var prefab = AssetBundle.LoadFromFile(Path.Combine(AssetBundle.LocalFolder, gameId + "_game")).LoadAsset<GameObject>(gameId + "_game");
            prefab.SetActive(false);
            var gameObject = Object.Instantiate(prefab);
            prefab.SetActive(true);
            Seam.SDK.SeamMonobehavior.InitSeam(); // the SDK's request runner, which the app's SeamMonoInstaller starts
            SignalBusInstaller.Install(ProjectContext.Instance.Container); // the signals the kit declares go on the project's SignalBus
            var sceneObject = new GameObject("SceneContext");
            var scene = sceneObject.AddComponent<SceneContext>();
            scene.Installers.Add(sceneObject.AddComponent<ContainerMockMonoInstaller>());
            scene.Run();
            gameObject.SetActive(true);

            var frames = new AppStart(); // its frame loop only: no app is booted
            var game = gameObject.GetComponent<GameObjectContext>().Container;
            var balance = game.Resolve<IBalanceModel>();
            var fsm = game.Resolve<GameFlowFSMWithoutEnum>();
            var outro = false;
            fsm.OnTransitioned(t => outro |= t.Destination.Name == "WIN_OUTRO");
            SpinResultVO result = null;
            game.Resolve<SpinResultReceivedSignal>().Event += r => result = r;
            bool Idle() => fsm.State.Name == "IDLE";
            var ok = true;
            for (var spin = 1; spin <= 2; spin++)
            {
                if (!frames.RunUntil(Idle, "IDLE", 60)) return false;
                var before = balance.Balance;
                var bet = game.Resolve<IBetModel>().CurrentTotalBet;
                result = null;
                outro = false;
                game.Resolve<ISpinButtonExecutor>().RequestSpin(); // what the spin button does
                if (!frames.RunUntil(() => result != null && Idle(), "spin " + spin, 60)) return false;
                var sessionWin = game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin;
                var win = outro ? sessionWin : 0; // the game pays a session's win in its WIN_OUTRO
                ok &= balance.Balance == before - bet + win;
                var award = result.GameSpecificValues != null && result.GameSpecificValues.ContainsKey("mtf")
                    ? $" (the server's token fairy award {sessionWin} is not paid: the kit's NetworkFeatureConfigMock leaves the fairy off)" : "";
                Console.WriteLine($"[play] kit spin {spin}: bet {bet}, win {win}, balance {before} -> {balance.Balance}{award}");
            }
            return ok;
        }
    }
}
