/*
 * Zenject installer that registers this module's services and utilities when the context calls
 * InstallBindings. Each service is bound with BindInterfacesAndSelfTo and AsSingle, so it resolves
 * by its concrete type and by every interface it implements, and all of those lookups share one
 * instance. After the services, the utilities are bound: TimeScheduler only by its own type, and
 * Ticker only by its interfaces.
 */
using Frame.Domain;
using Frame.Networking;
using Raltero.Common.Orchestration;
using Raltero.Common.Utils;
using Raltero.Modules.UI.GenericLoading;
using Raltero.Services.Analytics;
using Raltero.Services.Assets;
using Raltero.Services.AudioManager;
using Raltero.Services.DeviceInfo;
using Raltero.Services.NetworkServices;
using Raltero.Services.NetworkServices.Authentication;
using Raltero.Services.Purchases;
using Raltero.Services.ScreenManagerService;
using Raltero.Services.UserService;
using Zenject;

namespace Raltero.Modules.SPKIntegration
{
    public class SPKIntegrationInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            InstallServices();
            InstallUtils();
        }

        private void InstallServices()
        {
            // HudController and VFXService below are bound by fully qualified names; all fifteen
            // bindings in this method follow the same single-instance pattern.
            Container.BindInterfacesAndSelfTo<LoadingProgressPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<AppOrchestrator>().AsSingle();
            Container.BindInterfacesAndSelfTo<AssetLoadingService>().AsSingle();
            Container.BindInterfacesAndSelfTo<AudioManagerService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BalanceService>().AsSingle();
            Container.BindInterfacesAndSelfTo<BalanceModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<DeviceInfoService>().AsSingle();
            Container.BindInterfacesAndSelfTo<NetworkFeatureConfig>().AsSingle();
            Container.BindInterfacesAndSelfTo<NetworkStoreService>().AsSingle();
            Container.BindInterfacesAndSelfTo<NetworkUserService>().AsSingle();
            Container.BindInterfacesAndSelfTo<InteractivePurchaseService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ScreenManagerModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<UserModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<Raltero.Modules.Hud.HudController>().AsSingle();
            Container.BindInterfacesAndSelfTo<Raltero.Modules.FX.VFXService>().AsSingle();
            
            // Declares AnalyticSignal on the container's SignalBus; OptionalSubscriber marks
            // firing it with no subscriber as acceptable.
            Container.DeclareSignal<AnalyticSignal>().OptionalSubscriber();
        }

        private void InstallUtils()
        {
            // Bound to its concrete type only, so consumers have to inject TimeScheduler itself
            // rather than an interface it implements.
            Container.Bind<TimeScheduler>().AsSingle();
            // Reachable only through the interfaces Ticker implements; asking the container for
            // Frame.Utils.Ticker by concrete type does not match this binding.
            Container.BindInterfacesTo<Frame.Utils.Ticker>().AsSingle();
        }
    }
}
