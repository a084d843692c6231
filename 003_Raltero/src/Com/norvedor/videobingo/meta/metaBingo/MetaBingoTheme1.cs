/*
 * Zenject installer for the first meta bingo theme. InstallBindings saves the container and then
 * binds, in order, the base bindings, the shared meta-game signals routed to bingo commands, the
 * model and assets, the bingo-only signals and the signal-to-command routes. Views get their
 * mediators through a separate binder. InitSpinService registers the bingo engine config with the
 * network service, collections are switched off, and UnbindInjections removes the theme-only
 * signals before the base teardown runs.
 */
using System;
using com.norvedor.videobingo.zenject;
using IxnoLio.ScriptedBonus;
using Scripts.Common.Base;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace com.norvedor.videobingo.meta.metaBingo
{
    public class MetaBingoTheme1 : MetaGameBinder
    {
        [Inject] private CommonGameObjectRefs commonGameObjectRefs;
        [Inject] private IVBNetworkService networkService;
        private DiContainer container;

        public override void InstallBindings(DiContainer container)
        {
            // The Bind helpers and UnbindInjections all read this field, so it must be set before
            // any of them run.
            this.container = container;
            base.InstallBindings(container);
            BindSharedSignals();
            BindModels();
            BindSignals();
            BindCommands();
            BindViews();
        }

        private void BindSharedSignals()
        {
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaBingoCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetaBingoCommand>();
            container.BindSignalToCommand<OnMetaSpinResult, MetaBingoSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaBingoSessionStateCommand>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaBingoDataCommand, bool>();
        }
	
        private void BindModels()
        {
            // BindInterfacesAndSelfTo with AsSingle gives one model instance, which resolves both
            // by its concrete type and by each interface it implements.
            container.BindInterfacesAndSelfTo<MetaBingoTheme1Model>().AsSingle();
            container.Bind<MetaBingoAssets>().AsSingle();
        }
	
        private void BindSignals()
        {
            // AsSingle makes every publisher and listener of a signal receive the same instance.
            container.Bind<PlayMetaBingoAutoDaub>().AsSingle();
            container.Bind<PlayMetaBingoAnimation>().AsSingle();
            container.Bind<UpdateMetaDaubCount>().AsSingle();
            container.Bind<UpdateMetaBingoCount>().AsSingle();
            container.Bind<ShowAnticipationHighlightSignal>().AsSingle();
        }
	
        private void BindCommands()
        {
            container.BindSignalToCommand<OnUpdateDaubbedData, OnUpdateDaubbedDataCommand>();
            // The daub-data update and a finished auto-daub cell both run the same command.
            container.BindSignalToCommand<OnPlayAutoDaubCellComplete, OnUpdateDaubbedDataCommand>();
            container.BindSignalToCommand<MetaBingoResetCard,MetaBingoResetCardCommand>();
        }

        private void BindViews()
        {
        }

        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<MetaBingoView, MetaBingoMediator>();
            viewMediatorBinder.BindViewMediator<MetaBingoCardView, MetaBingoCardMediator>();
            viewMediatorBinder.BindViewMediator<MetaBingoCellView, MetaBingoCellMediator>();
            viewMediatorBinder.BindViewMediator<MetaBingoProgressbarView, MetaBingoProgressbarMediator>();
        }

        public override void InitSpinService()
        {
            base.InitSpinService();
            // Registers the spin service with the meta bingo engine and client config types, after
            // the base registration.
            networkService.InitSpinService<VbEngineConfig<VBMetaBingoEngine, VBClientConfig>, VBMetaBingoEngine, VBClientConfig>();
        }

        public override bool EnableCollections()
        {
            return false;
        }

        public override void UnbindInjections()
        {
            // Unbinds exactly the eight signals from BindSignals and BindCommands. The model, the
            // assets and the five shared signals are not named here.
            container.Unbind<OnUpdateDaubbedData>();
            container.Unbind<PlayMetaBingoAutoDaub>();
            container.Unbind<OnPlayAutoDaubCellComplete>();
            container.Unbind<PlayMetaBingoAnimation>();
            container.Unbind<MetaBingoResetCard>();
            container.Unbind<UpdateMetaDaubCount>();
            container.Unbind<UpdateMetaBingoCount>();
            container.Unbind<ShowAnticipationHighlightSignal>();
		
            base.UnbindInjections();
        }
    }
}
