/*
 * Zenject installer for the race metagame. InstallBindings stores the container and lets the base
 * class bind first. It then routes shared metagame signals to the race commands, binds
 * MetaRaceModel and the inspector-assigned references as singletons, and binds the race-only
 * signals. InstallViewMediatorBindings pairs each race view with its mediator, and
 * UnbindInjections removes the race-only signals before the base call.
 */
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta.game;
using com.norvedor.videobingo.meta.race;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
    public class MetagameRace : MetaGameBinder
    {
        /// <summary>
        /// Set by InstallBindings and reused by UnbindInjections, so unbinding requires
        /// InstallBindings to have run first.
        /// </summary>
        DiContainer container;
        [Inject] IVBNetworkService networkService;
        
        public MetaRaceAssetReferences metaRaceAssetReferences;
        public MetaRaceObjRefs metaRaceObjRefs;
        public MetaGameObjectRefs metaGameObjectRefs;
        
        public override void InstallBindings(DiContainer container)
        {
            // Stored before the helper methods run, because they read this field rather than take
            // a parameter.
            this.container = container;
            base.InstallBindings(container);
            BindSharedSignals();
            BindModels();
            BindSignals();
        }

        void BindModels()
        {
            // One MetaRaceModel per container, so every command and mediator injected from it
            // reads and writes the same race state.
            container.Bind<MetaRaceModel>().AsSingle();
            // The three reference objects are the ones assigned on this component, bound as
            // existing instances rather than created by the container.
            container.BindInstance<MetaRaceAssetReferences>(metaRaceAssetReferences).AsSingle();
            container.BindInstance<MetaRaceObjRefs>(metaRaceObjRefs).AsSingle();
            container.BindInstance<MetaGameObjectRefs>(metaGameObjectRefs).AsSingle();
        }
        
        void BindSharedSignals()
        {
            // Each shared signal is routed to a race command. The trailing type arguments give the
            // signal's payload types: bool and int for the two race signals, both of which reach
            // OnMetaRaceNodeCompletionCommand.
            container.BindSignalToCommand<InitMetaGameSignal, InitMetaRaceCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetaRaceCommand>();
            container.BindSignalToCommand<OnMetaSpinResult, MetaRaceSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaRaceSessionStateCommand>();
            container.BindSignalToCommand<RaceLevelCompletionSignal, OnMetaRaceNodeCompletionCommand, bool, int>();
            container.BindSignalToCommand<RaceCharSelectedSignal, OnMetaRaceNodeCompletionCommand, bool, int>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetaRaceDataCommand, bool>();
        }

        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<RaceNPCView, RaceNPCMediator>();
            viewMediatorBinder.BindViewMediator<RaceBetMeterView, RaceBetMeterMediator>();
            viewMediatorBinder.BindViewMediator<RaceCharacterSelectionView, RaceCharacterSelectionMediator>();
            viewMediatorBinder.BindViewMediator<RaceTrackView, RaceTrackMediator>();
            viewMediatorBinder.BindViewMediator<RaceMapView, RaceMapMediator>();
            viewMediatorBinder.BindViewMediator<RaceCollectiblesCountersView, RaceCollectiblesCountersMediator>();
            viewMediatorBinder.BindViewMediator<RaceGameView, RaceGameMediator>();
            viewMediatorBinder.BindViewMediator<RaceLevelInfoView, RaceLevelInfoMediator>();
            viewMediatorBinder.BindViewMediator<RaceLevelRewardView, RaceLevelRewardMediator>();
        }

        void BindSignals()
        {
            // This list must match UnbindInjections signal for signal; otherwise a race signal
            // stays bound after the race is torn down.
            container.Bind<ProcessResultSignal>().AsSingle();
            container.Bind<OnLoadNewLevelSignal>().AsSingle();
            container.Bind<ShowCoinAwardSignal>().AsSingle();
            container.Bind<StartNPCMovementSignal>().AsSingle();
            container.Bind<NPCMovementCompleteSignal>().AsSingle();
            container.Bind<ShowCharacterSelectionSignal>().AsSingle();
            container.Bind<ShowBetMeterSignal>().AsSingle();
            container.Bind<OnUpdateBetMeterSignal>().AsSingle();
            container.Bind<StartCharDrinkAnimSignal>().AsSingle();
            container.Bind<MapMovementSignal>().AsSingle();
            container.Bind<UpdateCollectiblesCountersSignal>().AsSingle();
            container.Bind<RaceRewardPanelClosedSignal>().AsSingle();
            container.Bind<RaceCoinSpawnSignal>().AsSingle();
        }

        /// <summary>
        /// The config is read here only to leave a breadcrumb of the race engine data.
        /// </summary>
        public override void InitSpinService()
        {
            base.InitSpinService();
            var config = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            var miniGameEngineData = config.GetMiniGameEngine<MetaRaceGameEngine>();
            VBLog.LeaveBreadcrumb($"[Minigame InitSpinService]: ConfigData :{miniGameEngineData}");
        }

        /// <summary>
        /// Returns fixed values for the progression screen.
        /// </summary>
        public override NodeProgressionScreenInfo GetProgressionScreenInfo()
        {
            return new NodeProgressionScreenInfo(14, 1);
        }

        public override int GetFTUEInfoCount()
        {
            return 1;
        }

        public override void UnbindInjections()
        {
            // Only the race-only signals from BindSignals are unbound here; the routes from
            // BindSharedSignals and the bindings from BindModels are not touched in this method.
            container.Unbind<ProcessResultSignal>();
            container.Unbind<OnLoadNewLevelSignal>();
            container.Unbind<ShowCoinAwardSignal>();
            container.Unbind<StartNPCMovementSignal>();
            container.Unbind<NPCMovementCompleteSignal>();
            container.Unbind<ShowCharacterSelectionSignal>();
            container.Unbind<ShowBetMeterSignal>();
            container.Unbind<OnUpdateBetMeterSignal>();
            container.Unbind<StartCharDrinkAnimSignal>();
            container.Unbind<MapMovementSignal>();
            container.Unbind<UpdateCollectiblesCountersSignal>();
            container.Unbind<RaceRewardPanelClosedSignal>();
            container.Unbind<RaceCoinSpawnSignal>();
            base.UnbindInjections();
        }
    }
}
