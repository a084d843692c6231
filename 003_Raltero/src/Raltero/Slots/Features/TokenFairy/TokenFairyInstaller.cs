/*
 * Zenject installer for the token fairy feature. It binds as singles the config and award models
 * with their interfaces, the award and multiplier presenters, the award controller and the
 * analytics service, and it declares the feature's signals. TokenFairyMonoInstaller lets a scene
 * or prefab context run the same bindings.
 */
using Raltero.Slots.Features.TokenFairy.Analytics;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Services.Assets;
using Zenject;
using Raltero.Modules.Games.Features;
using Raltero.Services.Analytics;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Bets;

namespace Raltero.Slots.Features.TokenFairy{
    public class TokenFairyInstaller : Installer
    {     
        IAssetLoadingService _assetsLoadingService;
        [Inject]
        public void Init(IAssetLoadingService assetsLoadingService)
        {
            _assetsLoadingService = assetsLoadingService;
        }

        public override void InstallBindings(){
            Container.BindInterfacesAndSelfTo<TokenFairyConfigModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<TokenFairyAwardModel>().AsSingle();
            Container.Bind<ITokenFairyTokenAwardPresenter>().To<TokenFairyTokenAwardPresenter>().AsSingle();
            // NonLazy creates the controller at install time. Its constructor subscribes to
            // TokenFairyAwardTokenSignal, so the subscription exists before any task fires that
            // signal.
            Container.Bind<TokenFairyTokenAwardController>().AsSingle().NonLazy();
            Container.Bind<ITokenFairyTokenMultiplierPresenter>().To<TokenFairyTokenMultiplierPresenter>().AsSingle();
            Container.DeclareSignal<TokenFairyAwardTokenSignal>();
            Container.DeclareSignal<TokenFairyAwardMultipierSignal>();
            Container.DeclareSignal<TokenFairyAnalyticSignal, AnalyticSignal>();
            Container.Bind<ITokenFairyAnalyticsService>().To<TokenFairyAnalyticsService>().AsSingle();
        }
    }
    
    public class TokenFairyMonoInstaller: MonoInstaller
    {
        public override void InstallBindings() {
            Container.Install<TokenFairyInstaller>();
        }
    }
}
