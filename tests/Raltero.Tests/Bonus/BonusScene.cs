using System;
using System.Reflection;
using Frame.Authentication;
using Frame.Balance;
using Frame.Networking;
using Frame.Orchestration;
using Frame.ScreenManagement;
using SeamServerStub;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Bonus
{
    /// <summary>
    /// A started server stand-in and a scene container built with the real Frame installers plus the
    /// module installers a test adds, pointed at that server; a guest is logged in through the app's
    /// own authentication service.
    /// </summary>
    public sealed class BonusScene : IDisposable
    {
        public readonly SeamServerSettings Settings = SeamServerSettings.LoadDefault();
        public readonly SeamServer Server;
        public readonly GameObject Root;
        public readonly SceneContext Context;
        public DiContainer Container => Context.Container;

        public BonusScene()
        {
            EngineLoop.Reset();
            Server = new SeamServer(Settings);
            var endPoint = Server.Start().ToString().TrimEnd('/');
            Root = new GameObject("SceneContext");
            Context = Root.AddComponent<SceneContext>();
            Context.Installers.Add(Root.AddComponent<OrchestratorMonoInstaller>());
            var seam = Root.AddComponent<SeamMonoInstaller>();
            seam.SelectedEnviroment = SeamMonoInstaller.Enviroment.Integration;
            seam.Integration = new SeamMonoInstaller.SerializedEnvironment
            {
                endPoint = endPoint, appId = Settings.AppId, appSecret = Settings.AppSecret, userSecret = Settings.UserSecret,
                masterSecret = Settings.MasterSecret, region = Settings.Region, stage = Settings.Stage
            };
            seam.BalanceConfiguration = new BalanceConfig { DefaultId = "token", SupportedIds = new[] { "token", "medallion" } };
            SerializedDefaults(seam);
            Context.Installers.Add(seam);
            Context.Installers.Add(Root.AddComponent<SceneObjects>());
        }

        /// <summary>
        /// What Unity's serialization gives fields the scene leaves unset: "" for strings and a new
        /// instance for [Serializable] classes.
        /// </summary>
        static void SerializedDefaults(object target)
        {
            for (var type = target.GetType(); type != null && type.Namespace != "Zenject" && type.Namespace != "UnityEngine"; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsInitOnly || field.GetValue(target) != null) continue;
                    if (field.FieldType == typeof(string)) field.SetValue(target, "");
                    else if (field.FieldType.IsClass && field.FieldType.IsDefined(typeof(SerializableAttribute), false)
                        && !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var value = Activator.CreateInstance(field.FieldType);
                        SerializedDefaults(value);
                        field.SetValue(target, value);
                    }
                }
        }

        /// <summary>Adds a module's MonoInstaller (fields set by the caller, as the scene would).</summary>
        public T Add<T>(Action<T> setup = null) where T : MonoInstaller
        {
            var installer = Root.AddComponent<T>();
            SerializedDefaults(installer);
            setup?.Invoke(installer);
            Context.Installers.Add(installer);
            return installer;
        }

        /// <summary>Runs the container, then logs a guest in; returns the new user's id.</summary>
        public string RunAndLogIn()
        {
            Context.Run();
            var auth = Container.Resolve<IAuthenticationService>();
            var done = false;
            auth.LoginAsGuestAsync(Container.Resolve<IUserModel>(), _ => done = true, (code, message) => throw new Exception($"login failed {code}: {message}"));
            RunUntil(() => done);
            return Container.Resolve<IUserModel>().User.Id;
        }

        /// <summary>Runs frames (the server answers in real time) until the condition holds.</summary>
        public static void RunUntil(Func<bool> condition)
        {
            for (var frame = 0; !condition() && frame < 3000; frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(condition(), "timed out waiting for the callback");
        }

        public void Dispose()
        {
            Server.Dispose();
            EngineLoop.Reset();
        }

        /// <summary>The scene's component bindings, as the app scene gives them: the UnityHandlersProxy object and the CoroutineProxy running on it.</summary>
        private sealed class SceneObjects : MonoInstaller
        {
            public override void InstallBindings()
            {
                var handlers = new GameObject("UnityHandlersProxy").AddComponent<Frame.Utils.UnityHandlersProxy>();
                Container.BindInterfacesAndSelfTo<Frame.Utils.UnityHandlersProxy>().FromInstance(handlers);
                Container.Bind<Frame.Utils.CoroutineProxy>().FromInstance(new Frame.Utils.CoroutineProxy(handlers));
                // The app state machine's first state, as the app's bootstrap installer gives it (its initializer, which runs the whole app, is left out).
                Container.BindInstance(Raltero.WelveTro.GrandState.INIT).WhenInjectedInto<AppOrchestrator>();
            }
        }
    }
}
