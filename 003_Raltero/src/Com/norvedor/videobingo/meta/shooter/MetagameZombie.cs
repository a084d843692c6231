/*
 * Sets up dependency bindings for the zombie mini game: its model and assets as singletons, its
 * own signals, the shared meta-game signals mapped to zombie commands, and its view-mediator
 * pairs. It also starts the spin service with the zombie engine config types, answers fixed
 * settings for the click handler and tutorial count, and unbinds its signals again on teardown.
 */
using UnityEngine;
using Zenject;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
    public class MetagameZombie : MetaGameBinder
    {
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        private DiContainer container;

        [Inject]
        private IVBNetworkService networkService;

        public override void InstallBindings(DiContainer container)
        {
            // Stored first, because the helper methods below bind through this field rather than a
            // parameter.
            this.container = container;
            base.InstallBindings(container);
            InitSingletons();
            InitSignals();
            BindSharedSignals();
            InitCommands();
        }

        private void InitSingletons()
        {
            // Binds the model to its interfaces as well as its concrete type, as one shared
            // instance.
            container.BindInterfacesAndSelfTo<MetagameZombieModel>().AsSingle();
            container.Bind<MetagameAssets>().AsSingle();
        }

        private void InitSignals()
        {
            // Each signal is a single instance, so every subscriber and dispatcher shares the same
            // object.
            container.Bind<OnLevelReady>().AsSingle();
            container.Bind<OnLevelComplete>().AsSingle();
            container.Bind<PumpkinShot>().AsSingle();
            container.Bind<OnPumpkinShotComplete>().AsSingle();
            container.Bind<SpawnZombie>().AsSingle();
            container.Bind<KillZombie>().AsSingle();
            container.Bind<UpdateZombieHealth>().AsSingle();
            container.Bind<OnZombieClick>().AsSingle();
            container.Bind<PlayZombieHitAnimation>().AsSingle();
            container.Bind<PlayMissAnimation>().AsSingle();
            container.Bind<PlayOutofAmmoAnimation>().AsSingle();
            container.Bind<PlayKillStreakAnimation>().AsSingle();
        }

        private void InitCommands()
        {
            //map the Level Panel Show(by Signal) to Populate Level Panel (by actual Command)
            container.BindSignalToCommand<ShowZombieLevel, ShowZombieLevelCommand>();
            // Clicks on a zombie carry ClickData into the command.
            container.BindSignalToCommand<OnZombieClick, OnClickPlayAnimCommand, ClickData>();

        }

        /// <summary>
        /// Pairs each zombie view type with its mediator type.
        /// </summary>
        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<ZombieLevelView, ZombieLevelMediator>();
            viewMediatorBinder.BindViewMediator<ZombieGameView, ZombieGameMediator>();
            viewMediatorBinder.BindViewMediator<ZombieView, ZombieMediator>();
            viewMediatorBinder.BindViewMediator<ZombieBlinkView, ZombieBlinkMediator>();
            viewMediatorBinder.BindViewMediator<ZombieBruteView, ZombieBruteMediator>();
            viewMediatorBinder.BindViewMediator<ZombieFastView, ZombieFastMediator>();
            viewMediatorBinder.BindViewMediator<ZombieGrannyView, ZombieGrannyMediator>();
            viewMediatorBinder.BindViewMediator<ZombieNormalView, ZombieNormalMediator>();
            viewMediatorBinder.BindViewMediator<ZombieTrapView, ZombieTrapMediator>();
            viewMediatorBinder.BindViewMediator<LaneView, LaneMediator>();
        }

        private void BindSharedSignals()
        {
            // Routes the meta namespace's shared signals to zombie-specific commands. A type
            // listed after the command is the payload passed along, as with IMetaSpinResultVO and
            // bool.
            container.BindSignalToCommand<InitMetaGameSignal, InitMetagameZombieCommand>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetagameZombieCommand>();
            container.BindSignalToCommand<OnMetaSpinResult, MetagameZombieSpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetagameZombieDataCommand, bool>();
            container.BindSignalToCommand<MetaNodeCompletionSignal, OnMetagameZombieProgressNodeComplete>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaZombieSessionStateCommand>();
        }

        public override void InitSpinService()
        {
            base.InitSpinService();
            // Runs after base setup and names the zombie engine as the engine type, whereas the
            // config read in InitMetagameZombieCommand names VBMetaGameEngine there.
            networkService.InitSpinService<VbEngineConfig<VBZombieMiniGameEngine, VBClientConfig>,
                                            VBZombieMiniGameEngine, VBClientConfig>();
        }

        public override bool EnableClickHandler()
        {
            return true;
        }

        public override int GetFTUEInfoCount()
        {
            return 3;
        }

        public override void UnbindInjections()
        {
            // Removes ShowZombieLevel and each of the twelve signals bound in InitSignals, then
            // lets the base unbind its own.
            container.Unbind<ShowZombieLevel>();
            container.Unbind<OnLevelReady>();
            container.Unbind<OnLevelComplete>();
        
            container.Unbind<PumpkinShot>();
            container.Unbind<OnPumpkinShotComplete>();

            container.Unbind<SpawnZombie>();
            container.Unbind<KillZombie>();
            container.Unbind<UpdateZombieHealth>();
            container.Unbind<OnZombieClick>();
            container.Unbind<PlayZombieHitAnimation>();
            container.Unbind<PlayMissAnimation>();
            container.Unbind<PlayOutofAmmoAnimation>();
            container.Unbind<PlayKillStreakAnimation>();
            base.UnbindInjections();
        }
    }//Class
}
