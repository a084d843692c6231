/*
 * Zenject installer that binds the spin, win, free-spins, bet and metrics services for a slot
 * game, picking provider-specific bindings from its serialized fields. InstallBindings first
 * applies the provider and spin-service choices, then the optional post-processor, random math
 * model and embedded math model bindings. The shared spin service and game integration installers
 * are added on every install. It finishes with BindSpin and then BindMetrics. The same file
 * defines the serializable auto-spin config the installer binds.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using System.Collections.Generic;
using Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Bets;
using Raltero.Slots.GameIntegration;
using Raltero.Slots.Pelvonia.Installers;
using Raltero.Slots.Pelvonia.MathModel;
using Raltero.Slots.Pelvonia.Symbols;
using Raltero.Slots.AssetLoader;
using Raltero.Slots.Installers;
using Raltero.Slots.MathModel;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.Providers.Decorator;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Installers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using Raltero.Slots.WinPresentation.System;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;

namespace Rendering.Installers
{
    [global::Raltero.Slots.Installers.RequiredInstaller, SPKConfigurationInstallerName("Communications")]
    public class CommunicationsModuleInstaller : Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.SPKConfigurationInstaller
    {
        /// <summary>
        /// Selects the provider branch in InstallBindings. DRAVELIA binds its provider and init
        /// parser. PELVONIA binds its provider plus the High5 spin and math installers.
        /// </summary>
        public Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.SPKGameProvider SpkGameProvider;

        /// <summary>
        /// When true, a math model installer is added with the text of mathModelXml, or an empty
        /// string if no asset is assigned.
        /// </summary>
        public bool hasEmbebedMathModel;

        public string gameRelativeFolder;

        public bool toolbarHasBalanceWidget;

        /// <summary>
        /// config, debugSpins and debugLocalSpins go to CommonSpinServiceInstaller on every
        /// install.
        /// </summary>
        public RemoteConfigVO config;

        public DebugSpinRequestVO[] debugSpins;

        public DebugLocalSpinVO[] debugLocalSpins;

        public TextAsset mathModelXml;

        /// <summary>
        /// Passed to the High5 math model installer only on the PELVONIA path.
        /// </summary>
        public List<High5ReplacementSymbol> replacementList;
        public AvailableCoinValuesConfigVO availableCoinValuesConfigVO;
        
        /// <summary>
        /// When true, InstallBindings skips the provider switch entirely, so neither PELVONIA's
        /// provider binding nor either spin service installer is added here.
        /// </summary>
        public bool HasCustomGameSpecificValues = false;
        public bool HasStepperRemoveWildsWinDataPostProcessor = false;
        public StepperWildsConfiguration stepperWildsConfiguration;
        
        public bool HasRandomMathModel = false;
        public RandomMathModelConfigVO RandomMathModelConfigVo;

        public bool shouldUpdateFreeSpinsFromTask = false;
		
        public AutoSpinConfigVO autoSpinConfigVO;

        public override void InstallBindings()
        {
            // This check runs regardless of HasCustomGameSpecificValues. A DRAVELIA game with
            // default values therefore gets these bindings and then DefaultSpinServiceInstaller
            // from the switch below.
            if (SpkGameProvider == Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.SPKGameProvider.DRAVELIA)
            {
                Container.Bind<GameProvider>().FromInstance(GameProvider.Dravelia).AsSingle();
                Container.Bind<IInitParser>().To<SlotsInitParser>().AsSingle();
            }
            
            if (!HasCustomGameSpecificValues)
            {
                switch (SpkGameProvider)
                {
                    case Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers.SPKGameProvider.PELVONIA:
                        // PELVONIA binds its GameProvider here; NORMAL was bound above, and any other
                        // provider binds no GameProvider in this installer.
                        Container.Bind<GameProvider>().FromInstance(GameProvider.Pelvonia).AsSingle();

                        Container.Install<High5RemoteSpinServiceInstaller>();
                        Container.Install<High5MathModelNormalInstaller>(replacementList);
                        break;
                    default:
                        Container.Install<DefaultSpinServiceInstaller>();
                        break;
                }
            }

            if (HasStepperRemoveWildsWinDataPostProcessor)
            {
                // The post-processor is a singleton, and the WinDataPostprocess delegate is built
                // from its RemoveWildsPostProcess method, so every consumer of the delegate calls
                // into that one instance.
                Container.Bind<StepperWinDataRemoveWildsPostprocessor>().AsSingle();
                Container.Bind<StepperWildsConfiguration>().FromInstance(stepperWildsConfiguration);
                Container.Bind<WinDataPostprocess>().FromResolveGetter<StepperWinDataRemoveWildsPostprocessor>(
                    x => new WinDataPostprocess(x.RemoveWildsPostProcess));
            }
            


            if (HasRandomMathModel)
            {
                Container.Bind<RandomMathModelConfigVO>().FromInstance(RandomMathModelConfigVo);
            }
			
            Container.Bind<AutoSpinConfigVO>().FromInstance(autoSpinConfigVO);

            // These two installers and the session win provider are added on every install, after
            // the optional bindings above.
            Container.Install<CommonSpinServiceInstaller>(config, debugSpins, debugLocalSpins);
            Container.Install<GameIntegrationNormalInstaller>();
            
            if (hasEmbebedMathModel)
            {
                Container.Install<MathModelInstaller>(mathModelXml == null ? string.Empty : mathModelXml.text);
            }
            
            Container.Bind<ISessionWinDataProvider>().To<SessionWinDataProvider>().AsSingle();
            
            BindSpin();
            BindMetrics();
        }

        private void BindSpin()
        {
            Container.Bind<SpinRequestedSignal>().ToSelf().AsSingle();
            Container.Bind<SpinResultReceivedSignal>().ToSelf().AsSingle();
            Container.Bind<AbortWinPresentationRequestedSignal>().ToSelf().AsSingle();

            Container.BindInterfacesAndSelfTo<SpinDataProvider>().AsSingle();
            // These delegate bindings resolve the singleton SpinDataProvider and hand out its
            // methods, so consumers can save results without depending on the provider type.
            Container.Bind<SpinDataProviderDelegates.SaveCurrentResult>().FromResolveGetter<SpinDataProvider>(pm => pm.SaveCurrentResult);

            Container.BindInterfacesAndSelfTo<WinDataProvider>().AsSingle();
            Container.Bind<WinDataProviderDelegates.SaveCurrentWinLines>().FromResolveGetter<WinDataProvider>(pm => pm.SaveCurrentWinLines);
            Container.Bind<WinDataProviderDelegates.RestoreSavedWinLines>().FromResolveGetter<WinDataProvider>(pm => pm.RestoreSavedWinLines);
            Container.Bind<WinDataProviderDelegates.SaveTotalWin>().FromResolveGetter<WinDataProvider>(pm => pm.SaveTotalWin);

            // FreeSpinsModel is reachable only through its interfaces. The bool tagged
            // ShouldUpdateFSFromTask is supplied only to injections into IFreeSpinsModel types.
            Container.BindInterfacesTo<FreeSpinsModel>().AsSingle();
            Container.BindInstance(shouldUpdateFreeSpinsFromTask).WithId("ShouldUpdateFSFromTask").WhenInjectedInto<IFreeSpinsModel>();
            
            Container.Bind<IAvailableCoinValuesConfigVO>().FromInstance(availableCoinValuesConfigVO);
            Container.BindInterfacesTo<BetModel>().AsSingle();

        }

        private void BindMetrics()
        {
            Container.Bind<MetricsBigWinTypeCalculator>().AsSingle();
            Container.Bind<CalculateMetricsBigWinType>().FromResolveGetter<MetricsBigWinTypeCalculator>(pm => pm.CalculateBigWinType);
            // NonLazy makes the container create the analytics handler when it is built, rather
            // than on first resolve.
            Container.BindInterfacesAndSelfTo<SpinResultAnalyticsHandler>().AsSingle().NonLazy();
        }
    }

    /// <summary>
    /// Serializable so Unity can store it as the installer's autoSpinConfigVO field, which is then
    /// bound as a single instance.
    /// </summary>
    [System.Serializable]
    public class AutoSpinConfigVO
    {
        public int[] _autoSpinCounts;
    }
}
