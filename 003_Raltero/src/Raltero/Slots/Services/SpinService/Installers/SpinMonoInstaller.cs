/*
 * Sets up the spin flow's shared objects. The MonoInstaller passes an inspector-assigned
 * coin-value config to SpinInstaller, which binds the request and result signals, the spin and win
 * data providers, the free-spin and bet models and the metrics helpers. Several provider methods
 * are also bound as delegate types, so consumers can call them without depending on the providers.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.Bets;

namespace Raltero.Slots.Services.SpinService.Installers
{
    public class SpinMonoInstaller : MonoInstaller
    {
        [SerializeField] private AvailableCoinValuesConfigVO availableCoinValuesConfigVO = null;

        public override void InstallBindings()
        {
            // Passed as an extra argument, which Zenject matches to SpinInstaller's constructor
            // parameter.
            Container.Install<SpinInstaller>(new object[] { availableCoinValuesConfigVO}); 
        }
    }
    
    public class SpinInstaller : Installer
    {
        private IAvailableCoinValuesConfigVO availableCoinValuesConfig;

        protected SpinInstaller(IAvailableCoinValuesConfigVO availableCoinsValuesConfig)
        {
            this.availableCoinValuesConfig = availableCoinsValuesConfig;
        }
        
        public override void InstallBindings()
        {
            // These signals are plain bound singletons, so every injector shares one instance and
            // its event.
            Container.Bind<Signals.SpinRequestedSignal>().ToSelf().AsSingle();
            Container.Bind<Signals.SpinResultReceivedSignal>().ToSelf().AsSingle();
            Container.Bind<WinPresentation.System.AbortWinPresentationRequestedSignal>().ToSelf().AsSingle();

            Container.BindInterfacesAndSelfTo<Providers.SpinDataProvider>().AsSingle();
            
            // Injecting this delegate gives the SaveCurrentResult method of the single
            // SpinDataProvider instance.
            Container.Bind<Providers.SpinDataProviderDelegates.SaveCurrentResult>()
                .FromResolveGetter<Providers.SpinDataProvider>(pm => pm.SaveCurrentResult);
            
            Container.BindInterfacesAndSelfTo<Providers.WinDataProvider>().AsSingle();

            Container.Bind<Providers.WinDataProviderDelegates.SaveCurrentWinLines>()
                .FromResolveGetter<Providers.WinDataProvider>(pm => pm.SaveCurrentWinLines);
            
            Container.Bind<Providers.WinDataProviderDelegates.RestoreSavedWinLines>()
                .FromResolveGetter<Providers.WinDataProvider>(pm => pm.RestoreSavedWinLines);

            Container.Bind<Providers.WinDataProviderDelegates.SaveTotalWin>()
                .FromResolveGetter<Providers.WinDataProvider>(pm => pm.SaveTotalWin);

            // Bound to interfaces only, so it cannot be injected by its concrete type.
            Container.BindInterfacesTo<Providers.FreeSpinsModel>().AsSingle();
            
            // Bound without AsSingle, but FromInstance returns this same object to every consumer.
            Container.Bind<IAvailableCoinValuesConfigVO>().FromInstance(availableCoinValuesConfig);
            Container.BindInterfacesTo<BetModel>().AsSingle();
            
            BindMetrics();
        }

        private void BindMetrics()
        {
            Container.Bind<WinPresentation.Features.BigWin.MetricsCalculateObsoleteBigWinType>().AsSingle();
            // NonLazy creates the handler when the container is built, even if nothing injects it.
            Container.Bind<SpinResultAnalyticsHandler>().ToSelf().AsSingle().NonLazy();
            Container.Bind<CalculateMetricsBigWinType>()
                .FromResolveGetter<WinPresentation.Features.BigWin.MetricsCalculateObsoleteBigWinType>(pm =>
                    pm.CalculateBigWinType);
        }
    }
}
