/*
 * Zenject installer for the path-finder metagame. InstallBindings stores the container and runs
 * the base binder, then maps the shared metagame signals to the path-finder commands. It then
 * binds the model and the asset holder as singletons and binds the path-finder-only signals. View
 * and mediator pairs are registered separately in InstallViewMediatorBindings, and
 * UnbindInjections removes the path-finder-only signals before the base unbinding runs.
 */
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetagamePathFinder : MetaGameBinder
    {
        [Inject] CommonGameObjectRefs commonGameObjectRefs;
        [Inject] IVBNetworkService networkService;
        DiContainer container;

        public override void InstallBindings(DiContainer container)
        {
            // Stored first because the private Bind methods and UnbindInjections use this field,
            // not a parameter.
            this.container = container;
            base.InstallBindings(container);
            BindSharedSignals();
            BindModels();
            BindSignals();
        }

        void BindSharedSignals()
        {
            // Each shared signal now runs the path-finder command; OnMetaSpinResult hands it an
            // IMetaSpinResultVO and SaveMetaGameDataSignal a bool.
            container.BindSignalToCommand<ShowMetaGame, ShowMetaPathFinderCommand>();
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaPathFinderCommand>();
            container.BindSignalToCommand<OnMetaSpinResult, MetaPathFinderSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaPathFinderSessionStateCommand>();
            container.BindSignalToCommand<MetaNodeCompletionSignal, OnMetaPathFinderNodeCompletionCommand>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaPathFinderDataCommand, bool>();
        }

        void BindModels()
        {
            // Exposes the model under its own type and any interfaces it implements, as one
            // instance shared by every injection.
            container.BindInterfacesAndSelfTo<MetaPathFinderModel>().AsSingle();
            container.Bind<MetaPathFinderAssets>().AsSingle();
        }

        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<MetaPathFinderMapView, MetaPathFinderMapMediator>();
            viewMediatorBinder.BindViewMediator<MetaPathFinderNodeView, MetaPathFinderNodeMediator>();
            viewMediatorBinder.BindViewMediator<MetaPathFinderRewardView, MetaPathFinderRewardMediator>();
        }

        void BindSignals()
        {
            // Bound as singles so dispatchers and listeners share one instance of each signal;
            // UnbindInjections must list the same types.
            container.Bind<ProcessMetaPathFinderSpinResult>().AsSingle();
            container.Bind<MetaPathFinderLevelCompleteSignal>().AsSingle();
            container.Bind<ShowMetaPathFinderRewardPanel>().AsSingle();
            container.Bind<MetaPathFinderRewardPanelClosed>().AsSingle();
            container.Bind<PlayNPCAnimationSignal>().AsSingle();
        }

        public override void InitSpinService()
        {
            base.InitSpinService();
            var gameConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            // Only logs the path-finder engine config after the base setup has run.
            VBLog.LeaveBreadcrumb("[Minigame InitSpinService]: ConfigData :" + gameConfig.GetMiniGameEngine<MetaPathFinderGameEngine>());
        }

        public override NodeProgressionScreenInfo GetProgressionScreenInfo()
        {
            return new NodeProgressionScreenInfo(3, 4);
        }
        
        public override int GetFTUEInfoCount()
        {
            return 1;
        }

        public override void UnbindInjections()
        {
            // Removes exactly the signals bound in BindSignals before the base class unbinds the
            // rest.
            container.Unbind<ProcessMetaPathFinderSpinResult>();
            container.Unbind<MetaPathFinderLevelCompleteSignal>();
            container.Unbind<ShowMetaPathFinderRewardPanel>();
            container.Unbind<MetaPathFinderRewardPanelClosed>();
            container.Unbind<PlayNPCAnimationSignal>();
            base.UnbindInjections();
        }
    }
}
