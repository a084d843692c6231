using System;
using System.Threading;
using Frame.AssetLoading;
using Frame.Authentication;
using Frame.Balance;
using Frame.Networking;
using Frame.Orchestration;
using Frame.Purchases;
using Frame.Utils;
using Raltero.Modules.Purchases;
using Raltero.Modules.Shop;
using Seam.SDK;
using SeamServerStub;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Store
{
    /// <summary>
    /// A started server stand-in and a scene container with the installers the shop rests on
    /// (orchestrator, Seam, asset loading, screens, purchases, the shop's UI module), pointed at the server,
    /// with a guest logged in through the authentication service.
    /// </summary>
    public sealed class StoreHarness : IDisposable
    {
        public readonly SeamServer Server;
        public readonly DiContainer Container;

        public StoreHarness(Action<SeamServerSettings> data = null)
        {
            EngineLoop.Reset();
            var settings = SeamServerSettings.LoadDefault();
            data?.Invoke(settings);
            Server = new SeamServer(settings);
            var endPoint = Server.Start().ToString().TrimEnd('/');
            SeamMonobehavior.InitSeam();

            var scene = new GameObject("SceneContext");
            var context = scene.AddComponent<SceneContext>();
            var handlers = new GameObject("UnityHandlersProxy").AddComponent<UnityHandlersProxy>();
            handlers.enabled = false;
            context.Installers.Add(scene.AddComponent<OrchestratorMonoInstaller>());
            var seam = scene.AddComponent<SeamMonoInstaller>();
            seam.SelectedEnviroment = SeamMonoInstaller.Enviroment.Integration;
            seam.Integration = new SeamMonoInstaller.SerializedEnvironment
            {
                endPoint = endPoint, appId = settings.AppId, appSecret = settings.AppSecret, userSecret = settings.UserSecret,
                masterSecret = settings.MasterSecret, region = settings.Region, stage = settings.Stage
            };
            seam.BalanceConfiguration = new BalanceConfig { DefaultId = "token" };
            seam.LogoutTexts = new UserService.LogoutPopupTexts();
            seam.AllowedAutologins = new UserService.AllowedAutologins();
            seam.userFeatureConfigs = new[] { "store.isEnabled", "store.categoryKey" };
            // The app's store installer binds the store service (GrandStoreInstaller); its medallion
            // assigner needs the Millionaire Machine, which these tests leave out.
            seam.BindDefaultStoreService = false;
            context.Installers.Add(seam);
            var assets = scene.AddComponent<AssetLoadingMonoInstaller>();
            assets.LoadingMode = BundleLoadingMode.FromStreamingAssets;
            context.Installers.Add(assets);
            context.Installers.Add(scene.AddComponent<Frame.ScreenManagement.ScreenManagementMonoInstaller>());
            context.Installers.Add(scene.AddComponent<PurchasesMonoInstaller>());
            context.Installers.Add(scene.AddComponent<ShopUIModuleInstaller>());
            context.Installers.Add(scene.AddComponent<Raltero.Modules.Gift.GiftInstaller>());
            context.Installers.Add(scene.AddComponent<Raltero.Modules.Promotions.PromotionsInstaller>());
            var bindings = scene.AddComponent<SceneBindings>();
            bindings.Handlers = handlers;
            context.Installers.Add(bindings);
            context.Run();
            Container = context.Container;

            INetworkSession session = null;
            Container.Resolve<IAuthenticationService>().LoginAsGuestAsync(Container.Resolve<IUserModel>(), s => session = s,
                (code, message) => throw new InvalidOperationException($"guest login failed: {code} {message}"));
            RunUntil(() => session != null);
        }

        public string UserId => Container.Resolve<IAuthenticationService>().CurrentSession.CurrentUser.Id;

        public long ServerBalance(string type) => Server.GetBalance(UserId, type);

        /// <summary>Runs frames (letting HTTP answers arrive) until the condition holds; fails after 10 s.</summary>
        public static void RunUntil(Func<bool> done)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < until, "timed out waiting for the app's callbacks");
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
        }

        public void Dispose()
        {
            UnityEngine.Purchasing.StandardPurchasingModule.PaidAnswer = false;
            Server.Dispose();
            EngineLoop.Reset();
        }

        /// <summary>What the scene holds besides the installers: the app's handler proxy, and the store service GrandStoreInstaller binds.</summary>
        private sealed class SceneBindings : MonoInstaller
        {
            public UnityHandlersProxy Handlers;

            public override void InstallBindings()
            {
                Container.BindInterfacesAndSelfTo<UnityHandlersProxy>().FromInstance(Handlers);
                Container.Bind<CoroutineProxy>().FromInstance(new CoroutineProxy(Handlers));
                Container.Bind<IStoreService>().To<GrandStoreService>().AsSingle();
            }
        }
    }
}
