using System;
using System.Reflection;
using Frame.Authentication;
using Frame.Balance;
using Frame.Networking;
using Frame.Orchestration;
using Raltero.Slots.Bets;
using Raltero.Slots.Installers;
using Raltero.Slots.Services.SpinService;
using Rendering.Installers;
using SeamServerStub;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Slots
{
    /// <summary>
    /// The server stand-in, a scene container with the app installers a slot game leans on, a guest
    /// logged in through the app's authentication service, and a game container built as the game
    /// prefab's GameObjectContext builds it (MasterInstaller with its configuration installers).
    /// </summary>
    public sealed class SlotsHarness : IDisposable
    {
        public const string GameId = "stars_and_sevens";

        public readonly SeamServerSettings Settings = SeamServerSettings.LoadDefault();
        public readonly SeamServer Server;
        public SceneContext Scene;
        public GameObjectContext Game;
        public string UserId;

        public SlotsHarness()
        {
            EngineLoop.Reset();
            AssetBundle.LocalFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Bundles"); // as the start sets it
            Server = new SeamServer(Settings);
            var endpoint = Server.Start();

            var sceneObject = new GameObject("SceneContext");
            Scene = sceneObject.AddComponent<SceneContext>();
            Scene.Installers.Add(sceneObject.AddComponent<SceneBindings>());
            Scene.Installers.Add(sceneObject.AddComponent<OrchestratorMonoInstaller>());
            var seam = sceneObject.AddComponent<SeamMonoInstaller>();
            seam.SelectedEnviroment = SeamMonoInstaller.Enviroment.Integration;
            seam.Integration = new SeamMonoInstaller.SerializedEnvironment
            {
                endPoint = endpoint.ToString().TrimEnd('/'), appId = Settings.AppId, appSecret = Settings.AppSecret,
                userSecret = Settings.UserSecret, masterSecret = Settings.MasterSecret, region = Settings.Region, stage = Settings.Stage
            };
            seam.BalanceConfiguration = new BalanceConfig { DefaultId = "token", SupportedIds = new[] { "token" } };
            SerializedDefaults(seam);
            Scene.Installers.Add(seam);
            foreach (var name in new[]
                     {
                         "Frame.ScreenManagement.ScreenManagementMonoInstaller",
                         "Frame.AssetLoading.AssetLoadingMonoInstaller",
                         "Frame.Analytics.AnalyticsMonoInstaller",
                         "Raltero.Modules.Audio.AudioInstaller",
                         "Raltero.Modules.SPKIntegration.SPKIntegrationInstaller",
                         "Raltero.Services.ProgressiveJackpot.ProgressiveJackpotServiceInstaller",
                         "Raltero.Modules.Games.GameModuleMonoInstaller",
                         "Raltero.Modules.Sublobby.SublobbyModuleMonoInstaller"
                     })
            {
                var installer = (MonoInstaller)sceneObject.AddComponent(typeof(SeamMonoInstaller).Assembly.GetType(name, true));
                if (installer is Raltero.Modules.Games.GameModuleMonoInstaller) SetSerialized(installer, "_loadGameTrigger", "LOAD_GAME");
                SerializedDefaults(installer);
                Scene.Installers.Add(installer);
            }
            Scene.Run();
        }

        public DiContainer SceneContainer => Scene.Container;
        public DiContainer GameContainer => Game.Container;

        /// <summary>Logs a guest in through the app's user service (as the login screen's guest button does) and lets the game provider learn the supported games.</summary>
        public void LoginAsGuest()
        {
            var users = SceneContainer.Resolve<IUserService>();
            var finished = false;
            string error = null;
            users.LoginFinished += () => finished = true;
            users.LoginFailed += (code, message) => error = code + " " + message;
            users.LoginAsGuest((code, message) => error = code + " " + message);
            RunUntil(() => finished || error != null);
            Assert.Null(error);
            UserId = SceneContainer.Resolve<IUserModel>().User.Id;
            var updated = false;
            SceneContainer.Resolve<Raltero.Modules.Games.IGameServiceProvider>().UpdateSupportedGames(() => updated = true);
            RunUntil(() => updated);
        }

        /// <summary>What instantiating the game prefab does: a GameObjectContext under the scene, with the MasterInstaller's configuration installers.</summary>
        public void CreateGame()
        {
            // The player picks the game: the app's LOAD_GAME flow (bundle download, screen change) is out of this harness, so its orchestrator lets the trigger through.
            var orchestrator = SceneContainer.Resolve<AppOrchestrator>();
            orchestrator.Configure(orchestrator.State).Ignore("LOAD_GAME");
            SceneContainer.Resolve<Raltero.Modules.Games.IGameActivationService>().LoadGame(GameId);
            var gameObject = new GameObject(GameId + "_game");
            gameObject.SetActive(false);
            Game = gameObject.AddComponent<GameObjectContext>();
            var master = gameObject.AddComponent<MasterInstaller>();
            // The prefab's configuration installers (assets in the game's bundle), read as Unity deserializes them.
            var prefab = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(
                System.IO.Path.Combine(AssetBundle.LocalFolder, GameId + "_game", GameId + "_game.prefab")));
            foreach (var data in prefab["fields"]["Raltero.Slots.Installers.MasterInstaller"]["configs"])
            {
                var config = (Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.SPKConfigurationInstaller)
                    ScriptableObject.CreateInstance(typeof(MasterInstaller).Assembly.GetType((string)data["type"], true));
                if (data["fields"] != null) JsonUtility.FromJsonOverwrite(data["fields"].ToString(), config);
                SerializedDefaults(config);
                master.SetConfig(config);
            }
            Game.Installers.Add(master);
            gameObject.SetActive(true);
            SceneContainer.Inject(Game);
        }

        /// <summary>Runs frames (the server answers in real time) until the condition holds; fails after 10 s.</summary>
        public static void RunUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out waiting");
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>Sets a private [SerializeField] field, as Unity's deserialization of the prefab does.</summary>
        public static void SetSerialized(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>What the scene's ZenjectBinding components give: the UnityHandlersProxy object under its interfaces, and the CoroutineProxy on it; and the location helper.</summary>
        sealed class SceneBindings : MonoInstaller
        {
            public override void InstallBindings()
            {
                var handlers = new GameObject("UnityHandlersProxy").AddComponent<Frame.Utils.UnityHandlersProxy>();
                Container.BindInterfacesAndSelfTo<Frame.Utils.UnityHandlersProxy>().FromInstance(handlers);
                Container.Bind<Frame.Utils.CoroutineProxy>().FromInstance(new Frame.Utils.CoroutineProxy(handlers));
                // As BootstrapMonoInstaller binds them (that installer also starts the app's own flow, which these tests leave out).
                Container.BindInstance(Raltero.WelveTro.GrandState.INIT).WhenInjectedInto<AppOrchestrator>();
                Container.BindInterfacesAndSelfTo<Raltero.Modules.Analytics.LocationUtil>().AsSingle();
            }
        }

        /// <summary>
        /// Unity deserializes a serialized field left unset as "" (a string), an empty array, or a new instance
        /// (a serializable class, its own fields filled the same way), never null; an asset reference of the
        /// scene gets a blank asset, since art stays blank here.
        /// </summary>
        static void SerializedDefaults(object target, int depth = 0)
        {
            for (var type = target.GetType(); type != null && type.Assembly == typeof(MasterInstaller).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(target) != null || field.IsNotSerialized || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                    var fieldType = field.FieldType;
                    if (fieldType == typeof(string)) field.SetValue(target, "");
                    else if (fieldType.IsArray) field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                        field.SetValue(target, Activator.CreateInstance(fieldType));
                    else if (fieldType == typeof(GameObject)) field.SetValue(target, new GameObject(field.Name));
                    else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && depth == 0)
                        field.SetValue(target, new GameObject(field.Name).AddComponent(fieldType));
                    else if (typeof(ScriptableObject).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
                        field.SetValue(target, ScriptableObject.CreateInstance(fieldType));
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(fieldType) && !typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract
                             && fieldType != typeof(GameObject) && fieldType.GetConstructor(Type.EmptyTypes) != null)
                        field.SetValue(target, Activator.CreateInstance(fieldType)); // a blank asset: art stays blank
                    else if (depth < 7 && fieldType.IsClass && fieldType.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(fieldType))
                    {
                        var value = fieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(fieldType, true)
                            : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(fieldType);
                        SerializedDefaults(value, depth + 1);
                        field.SetValue(target, value);
                    }
                }
        }

        public void Dispose()
        {
            Server.Dispose();
            EngineLoop.Reset();
        }
    }
}
