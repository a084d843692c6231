/*
 * Registers the common video bingo game's pieces in the Zenject container through the installer
 * hooks that VBMonoInstaller overrides: shared models, two eagerly built services, signal objects,
 * signal-to-command mappings, and scene objects taken from serialized fields. Most bindings use
 * AsSingle, so every consumer in this container gets the same instance. Signals fired elsewhere
 * reach their commands through the BindSignalToCommand mappings, with the extra type arguments
 * giving the payload types. Which boost purchase service is bound depends on the injected
 * container manager, so that dependency must be resolvable before InstallMonobehaviours runs.
 */
using Zenject;
using UnityEngine;
using com.norvedor.videobingo.zenject;
using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{
    public class CommonGameInstaller : VBMonoInstaller<CommonGameInstaller>
    {
        /// <summary>
        /// Field-injected from the container that injects this installer; InstallMonobehaviours
        /// reads it to choose a purchase service, so it must already be set at that point.
        /// </summary>
        [Inject]
        IContainerManager containerManager;

        [Space()]
        [SerializeField]
        private VBStartup vbStartup;
        [SerializeField]
        private CommonGameObjectRefs gameObjectRefs;
        [SerializeField]
        private VBAudioController vbAudioController;
        [SerializeField]
        private Camera vbMainCamera;
        [SerializeField]
        private MobileBingoBoostPurchaseService mobileBingoBoostPurchaseService;
        [SerializeField]
        private VBCreditBoostPurchaseService creditBoostPurchaseService;

        protected override void InstallModels()
        {
            // Each model is one shared instance for this container, so state written by one
            // command is seen by every mediator and command that resolves it.
            Container.Bind<ConfigModel>().AsSingle();
            Container.Bind<UIConfigModel>().AsSingle();

            Container.Bind<GameModel>().AsSingle();
            Container.Bind<PlayerModel>().AsSingle();
            Container.Bind<CollectionsModel>().AsSingle();
            Container.Bind<ProgressionModel>().AsSingle();
            Container.Bind<PatternsModel>().AsSingle();
            Container.Bind<VBJackpotConfigModel>().AsSingle();
            Container.Bind<ProductPurchaseConfigModel>().AsSingle();
            Container.Bind<FTUEDataModel>().AsSingle();
            Container.Bind<CardsModel>().AsSingle();
            Container.Bind<CallerModel>().AsSingle();
            Container.Bind<BingoResultsModel>().AsSingle();
            Container.Bind<BoostsModel>().AsSingle();
            Container.Bind<CallerBoardModel>().AsSingle();
            Container.Bind<AssetManager>().AsSingle();
            // Consumers must ask for the IMetaGameModel interface; resolving MetagameModel
            // directly does not match this binding.
            Container.Bind<IMetaGameModel>().To<MetagameModel>().AsSingle();
            // FromNew makes the container construct NodeProgressionModel itself, and only the
            // INodeProgressionModel interface is registered.
            Container.Bind<INodeProgressionModel>().To<NodeProgressionModel>().FromNew().AsSingle();

        }

        protected override void InstallServices()
        {
            // BindInterfacesAndSelfTo registers the service under its concrete type and every
            // interface it implements. NonLazy makes the container build it when the container is
            // built, not on first request.
            Container.BindInterfacesAndSelfTo<VBSeamService>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<VBSeamProgressiveJackpotService>().AsSingle().NonLazy();
            // Unlike the two services above, TimeManager is created only when something first
            // resolves it or one of its interfaces.
            Container.BindInterfacesAndSelfTo<TimeManager>().AsSingle();
        }

        protected override void InstallSignals()
        {
            // Signals are bound as singletons so the code that fires a signal and the code that
            // listens to it share the same object.
            Container.Bind<LoadScreenSignal>().AsSingle();
            Container.Bind<UnloadActiveScreenSignal>().AsSingle();
            Container.Bind<ToggleLoadingScreenSignal>().AsSingle();
            Container.Bind<OnLoadingScreenActive>().AsSingle();
            Container.Bind<OnLoadingScreenInactive>().AsSingle();
            Container.Bind<InitLoadedScreen>().AsSingle();
            Container.Bind<MainGamePrefabLoadedSignal>().AsSingle();
            Container.Bind<MetaGamePrefabLoadedSignal>().AsSingle();
            Container.Bind<OnMainGameActiveSignal>().AsSingle();

            Container.Bind<MetaFTUEShowInfoSignal>().AsSingle();
            Container.Bind<MetaFTUEShowIntroSignal>().AsSingle();
            Container.Bind<MetaFTUEShowHowToPlaySignal>().AsSingle();
            Container.Bind<OnMetaFTUEPopupClosed>().AsSingle();
            Container.Bind<ShowFreeRoundFTUE>().AsSingle();

            Container.Bind<HideLoadingScreenSignal>().AsSingle();
            Container.Bind<ToggleInteraction>().AsSingle();
            Container.Bind<OutOfBallsSignal>().AsSingle();


            Container.Bind<OnTokenBalanceChanged>().AsSingle();
            Container.Bind<RalteroTokenBalanceChangedSignal>().AsSingle();

            // dialogs
            Container.Bind<HideDialogSignal>().AsSingle();
            Container.Bind<ShowGameOverDialog>().AsSingle();
            Container.Bind<LeaveMetagame>().AsSingle();
            Container.Bind<OnShowWagerScreen>().AsSingle();
            Container.Bind<OnShowMainGame>().AsSingle();
            Container.Bind<OnShowMetaGame>().AsSingle();
            Container.Bind<OnMetaGameProgressUpdate>().AsSingle();
            Container.Bind<OnBackToBingo>().AsSingle();

            // Bingo to Metagame interactions
            Container.Bind<PlayGameCardSetupSignal>().AsSingle();
            Container.Bind<ResumeViewSignal>().AsSingle();
            Container.Bind<PauseViewSignal>().AsSingle();
            Container.Bind<ResetViewSignal>().AsSingle();            
            Container.Bind<ResetViewPositionSignal>().AsSingle();
           
            Container.Bind<UpdateCollectibleCount>().AsSingle(); 
            Container.Bind<OnUpdateProgressionData>().AsSingle();
            Container.Bind<OnTLCCompleteSignal>().AsSingle();
            Container.Bind<OpenProgressionMiniGame>().AsSingle();
            Container.Bind<UpdateMetagameButtonOption>().AsSingle();
        }

        protected override void InstallCommands()
        {
            // -----Common game commands -----
            Container.BindSignalToCommand<InitDeviceLayoutSignal, InitDeviceLayoutCommand>();

            // The third type argument is the payload type passed from the signal to the command.
            // Pause and resume both carry an ENUM_PAUSE_TYPE.
            Container.BindSignalToCommand<ResumeGameSignal, ResumeGameCommand, ENUM_PAUSE_TYPE>();
            Container.BindSignalToCommand<PauseGameSignal, PauseGameCommand, ENUM_PAUSE_TYPE>();
            Container.BindSignalToCommand<RalteroAppStateModalSignal, RalteroAppStateModalCommand>();
            Container.BindSignalToCommand<RalteroAppStateActiveSignal, RalteroAppStateActiveCommand>();
            // Two payload values are passed to JackpotWonCommand, in the order long then string.
            Container.BindSignalToCommand<JackpotWonSignal, JackpotWonCommand, long, string>();


            // Load Screen commands
            Container.BindSignalToCommand<LoadGameConfigSignal, LoadGameConfigCommand>();
            // The screen type payload tells InitGameScreenCommand which screen finished loading.
            Container.BindSignalToCommand<ScreenLoadedSignal, InitGameScreenCommand, ENUM_SCREEN_TYPE>();

            // Wager Screen commands
            Container.BindSignalToCommand<ShowWagerScreen, ShowWagerScreenCommand>();

            // Main Game commands
            Container.BindSignalToCommand<ShowMainGame, ShowMainGameCommand>();
            Container.BindSignalToCommand<OnClickPlayBingo, OnClickPlayBingoCommand>();
            Container.BindSignalToCommand<PlayGameStartAnimSignal, PlayGameStartAnimCommand, GameStartDataVO>();
            Container.BindSignalToCommand<ReloadLastGameStatesSignal, ReloadLastGameStatesCommand, GameStartDataVO>();



            // ----------------- Analytics commands -----------------
            Container.BindSignalToCommand<VbSendAnalytics, SendAnalyticsCommand, VbAnalyticsVO>();
            Container.BindSignalToCommand<VBAnalyticsSignal, VBAnalyticsCommand, VbAnalyticDataVO>();


            // Meta Game commands
            Container.BindSignalToCommand<ShowPuzzleProgression, ShowPuzzleProgressionCommand>();
            Container.BindSignalToCommand<ShowWagerScreenFTUE, ShowWagerScreenFTUECommand, FTUEDialogVO>();

            //Bingo Start Commands
            Container.BindSignalToCommand<StartGameSignal, StartGameCommand>();
            // The collectible dictionary is passed to the command as it is fired.
            Container.BindSignalToCommand<UpdateCollectible, UpdateCollectibleCommand, System.Collections.Generic.Dictionary<int, int>>();

            // Dialog commands
            Container.BindSignalToCommand<ShowDialogSignal, ShowDialogCommand, IDialogVO, IDialog>();
            Container.BindSignalToCommand<SignalCreateDialogHelpScreen, CommandCreateHelpScreen, IDialogVO, IDialog>();

            // Token balance commands
            Container.BindSignalToCommand<SetTokenBalanceSignal, UpdateTokenBalanceCommand, long, bool>();
            Container.BindSignalToCommand<UpdateTokenBalanceSignal, UpdateTokenBalanceCommand, long, bool>();

            // Progression commands
            Container.BindSignalToCommand<NodeStatus, UpdateProgressionDataCommand, System.Collections.Generic.SortedDictionary<int, string>, bool>();
        }

        protected override void InstallMonobehaviours()
        {
            // Scene objects come from the serialized inspector references rather than being
            // created by the container. VBStartup is also exposed under every interface it
            // implements.
            Container.BindInterfacesAndSelfTo<VBStartup>().FromInstance(vbStartup).AsSingle();
            Container.Bind<CommonGameObjectRefs>().FromInstance(gameObjectRefs).AsSingle();
            Container.Bind<VBAudioController>().FromInstance(vbAudioController).AsSingle();
            // Bound with an id, so only injections that ask for "VBMainCamera" receive this
            // camera; a plain Camera request does not match this binding.
            Container.Bind<Camera>().WithId("VBMainCamera").FromInstance(vbMainCamera).AsSingle();

            // Exactly one purchase service is bound per run, and the serialized reference to the
            // other one is left unused. Credits enabled selects the credit service; otherwise the
            // mobile bingo service is used.
            if (containerManager.IsCreditsEnabled())
            {
                Container.BindInterfacesAndSelfTo<VBCreditBoostPurchaseService>().FromInstance(creditBoostPurchaseService).AsSingle();
            }
            else
            {
                Container.BindInterfacesAndSelfTo<MobileBingoBoostPurchaseService>().FromInstance(mobileBingoBoostPurchaseService).AsSingle();
            }
        }

        protected override void BindExecutionOrder()
        {
            // Execution order is set for both service types even though only one is bound, so
            // whichever is present runs at its fixed priority relative to other ordered types.
            Container.BindExecutionOrder<MobileBingoBoostPurchaseService>(5);
            Container.BindExecutionOrder<VBCreditBoostPurchaseService>(6);
        }

        protected override void UninstallBindings()
        {
            // Static coroutine cleanup runs before the base class removes its bindings.
            CoroutineManager.Cleanup();
            base.UninstallBindings();
        }
    }
}
