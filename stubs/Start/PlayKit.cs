// Stand-in for the slots production kit's scene: the game prefab under a SceneContext whose ContainerMockMonoInstaller stands in for the app, against the Seam server stand-in; the player spins twice, pressing what a feature waits for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Newtonsoft.Json.Linq;
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.Installers;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Rendering.Installers;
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
            var kit = sceneObject.AddComponent<ContainerMockMonoInstaller>();
            // Set to the game's provider, as in a kit scene of that game: a Pelvonia game's init and spins go through the High5 mocks.
            var communications = (CommunicationsModuleInstaller)gameObject.GetComponent<MasterInstaller>().GetConfig(typeof(CommunicationsModuleInstaller));
            kit.GameProvider = communications.SpkGameProvider == SPKGameProvider.PELVONIA ? GameProvider.Pelvonia : GameProvider.Dravelia;
            scene.Installers.Add(kit);
            scene.Run();
            gameObject.SetActive(true);

            var frames = new AppStart(); // its frame loop only: no app is booted
            var game = gameObject.GetComponent<GameObjectContext>().Container;
            var balance = game.Resolve<IBalanceModel>();
            var outro = false;
            var State = PlaySlot.Flow(game, state => outro |= state == "WIN_OUTRO");
            SpinResultVO result = null;
            game.Resolve<SpinResultReceivedSignal>().Event += r => result = r;
            bool Idle() => State() == "IDLE";
            HashSet<Component> outside = null;
            var ok = true;
            for (var spin = 1; spin <= 2; spin++)
            {
                if (!frames.RunUntil(Idle, "IDLE", 60)) return false;
                outside ??= PlaySlot.Clickables().ToHashSet(); // what the kit's scene offers outside the game: not the game's to press
                var before = balance.Balance;
                var bet = game.Resolve<IBetModel>().CurrentTotalBet;
                result = null;
                outro = false;
                game.Resolve<ISpinButtonExecutor>().RequestSpin(); // what the spin button does
                if (!frames.RunUntil(PlaySlot.Pressing(State, gameObject.transform, outside, () => result != null && Idle()), "spin " + spin, 60)) return false; // the player presses what a feature waits for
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
