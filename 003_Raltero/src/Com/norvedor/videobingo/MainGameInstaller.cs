/*
 * Wires the main game's dependency container: it binds signal types as single shared instances,
 * ties trigger signals to the commands they run, and binds scene objects supplied through
 * serialized fields. The empty model and service overrides add nothing, and PreBindings only runs
 * its base step. The DialogManager goes into the parent container rather than this one, which is
 * why UninstallBindings removes it again. Execution order puts MainGameInitialiser's Initialize
 * ahead of GameObjectRefs and DebugSettings.
 */
using UnityEngine;
using Zenject;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;


namespace com.norvedor.videobingo
{
    /// <summary>
    /// Holder container for all game object installers for Main game and shared game scene object installers
    /// ** the order of game object installers do not matter **
    /// this is a special container that starts and ends with the Main Game life cycle.
    /// </summary>
    public class MainGameInstaller : VBMonoInstaller<CommonGameInstaller>
    {
        /// <summary>
        /// Scene instances set in the Inspector; each is bound below with FromInstance, so no new
        /// objects are created for them.
        /// </summary>
        [Space, SerializeField] private MainGameInitialiser mainGameInitialiser;
        [SerializeField] private GameObjectRefs gameObjectRefs;
        [SerializeField] private DialogManager dialogManager;
        [SerializeField] private AnimationManager animationManager;
        [SerializeField] private DebugSettings debugSettings;

        protected override void PreBindings()
        {
            base.PreBindings();
            //Bind anything before the contained installers are bound
        }

        protected override void InstallModels()
        {
            //Put all singleton bindings for models here
        }

        protected override void InstallServices()
        {
            //put all singleton bindings for services here
        }

        protected override void InstallSignals()
        {
            // AsSingle gives one instance per type in this container, so every class injecting a
            // signal shares the same object. None of these types is passed to BindSignalToCommand
            // below; they carry results outward, as BetAmountUpdateCommand dispatches
            // OnBetAmountChanged and CallerSpeedUpdateCommand dispatches CallerSpeedChanged.
            Container.Bind<OnCardsReady>().AsSingle();
            Container.Bind<StartBallCallerSignal>().AsSingle();
            Container.Bind<OnBingoNumberCallSignal>().AsSingle();
            Container.Bind<OnInvalidDaub>().AsSingle();
            Container.Bind<HighlightBingoAnticipation>().AsSingle();
            Container.Bind<CallerSpeedChanged>().AsSingle(); 
            Container.Bind<OnRollOutAllBalls>().AsSingle();
            Container.Bind<WildBallConfirmedSignal>().AsSingle();
            Container.Bind<WildBallCompleteSignal>().AsSingle();
            Container.Bind<ExtraBallsPurchasedSignal>().AsSingle();
            Container.Bind<ExtraDaubsBoostPurchasedSignal>().AsSingle();
            Container.Bind<ExtraDaubsBoostCompleteSignal>().AsSingle();
            Container.Bind<SingleDaubBoostPurchasedSignal>().AsSingle();
            Container.Bind<SingleDaubBoostCompleteSignal>().AsSingle();
            Container.Bind<OnConfigReceivedSignal>().AsSingle();
            Container.Bind<OnGameRelationReceivedSignal>().AsSingle();
            Container.Bind<OnResumeBallCaller>().AsSingle();
            Container.Bind<OnPauseBallCaller>().AsSingle();
            Container.Bind<OnCallerBoardToggle>().AsSingle();
            Container.Bind<OnBetAmountChanged>().AsSingle();
            Container.Bind<ResetDefaultBetAmount>().AsSingle();
            Container.Bind<OnCardsSelectionChanged>().AsSingle();
            Container.Bind<OnBingo>().AsSingle();
            Container.Bind<RemoveBingoAnticipationHighlight>().AsSingle();
            Container.Bind<ResetBingoAnticipationHighlight>().AsSingle();
            Container.Bind<ToggleCallerBoard>().AsSingle();
            Container.Bind<HighlightNumberUnavailable>().AsSingle();
            Container.Bind<RemoveHighlightNumberUnavailable>().AsSingle();
            Container.Bind<HighlightWildBallSelection>().AsSingle();
            Container.Bind<RemoveHighlightWildBallSelection>().AsSingle();
            Container.Bind<OnPlayBingoAnimation>().AsSingle();
            Container.Bind<OnGuaranteedDaubBallsListUpdated>().AsSingle();
            Container.Bind<OnUpdateMissedDaubCount>().AsSingle();
            Container.Bind<ToggleGameEndTimer>().AsSingle();
            Container.Bind<ToggleGameEndPanel>().AsSingle();
            Container.Bind<OnShowSwipeFTUE>().AsSingle();
            Container.Bind<FTUESwapCardsCompleteSignal>().AsSingle();
            Container.Bind<FTUESwipeCardsCompleteSignal>().AsSingle();
            Container.Bind<FreeRoundOptionSelectedSignal>().AsSingle();
            Container.Bind<BallsListUpdated>().AsSingle();
            Container.Bind<OnExtraBallsUpdatedSignal>().AsSingle();
            Container.Bind<ToggleSwipe>().AsSingle();

        }

        protected override void InstallCommands()
        {
            // Each line ties a signal to a command type; extra type arguments are the payload,
            // which the command receives through an injected property, as the int reaches
            // BetAmountUpdateCommand.betIndex and the string reaches
            // BigWinShareCommand.bigWinText.
            Container.BindSignalToCommand<InitSkinSignal, SkinCommand>();
            Container.BindSignalToCommand<InitTransformUpdateSignal, TransformUpdateCommand>();
            Container.BindSignalToCommand<InitGameSignal, InitGameCommand>();
            Container.BindSignalToCommand<ResetGameStateSignal, ResetGameStateCommand>();
            Container.BindSignalToCommand<HideDialogSignal, HideDialogCommand>();
            Container.BindSignalToCommand<ShowFullScreenRaycastBlocker, ShowFullScreenRaycastBlockerCommand>();
            Container.BindSignalToCommand<HideFullScreenRaycastBlocker, HideFullScreenRaycastBlockerCommand>();
            // Daub chain: ApplyGuaranteedDaubCommand dispatches OnAutoDaub, which reaches
            // OnAutoDaubCommand with the daub type, and DebugDaubAllCommand dispatches OnDaub with
            // a DaubVO.
            Container.BindSignalToCommand<OnDaub, OnDaubCommand, DaubVO>();
            Container.BindSignalToCommand<OnValidDaub, OnValidDaubCommand, DaubVO>();
            Container.BindSignalToCommand<OnAutoDaub, OnAutoDaubCommand, ENUM_DAUB_TYPE>();
            Container.BindSignalToCommand<CallerSpeedUpdate, CallerSpeedUpdateCommand, int>();
            // Two payload values here: the pause flag and the pause type.
            Container.BindSignalToCommand<CallerPauseStateUpdate, OnPauseBallCallerCommand, bool, ENUM_CALLER_PAUSE_TYPE>();
            Container.BindSignalToCommand<OnBetAmountUpdate, BetAmountUpdateCommand, int>();
            Container.BindSignalToCommand<WildBallStartSignal, WildBallStartCommand>();
            Container.BindSignalToCommand<WildBallSelectionSignal, WildBallSelectionCommand, int>();
            Container.BindSignalToCommand<WildBallConfirmSignal, WildBallConfirmCommand>();
            Container.BindSignalToCommand<GameOverSignal, OnGameOverCommand>();
            Container.BindSignalToCommand<UpdateBallsList, UpdateBallsListCommand, VBSpinResult>();
            Container.BindSignalToCommand<UpdateGuaranteedDaub, UpdateGuaranteedDaubCommand, VBSpinResult>();
            Container.BindSignalToCommand<ApplyGuaranteedDaub, ApplyGuaranteedDaubCommand, ENUM_DAUB_TYPE>();
            Container.BindSignalToCommand<PlayBingoAnimation, PlayBingoAnimationCommand, int>();
            Container.BindSignalToCommand<UpdateMissedDaubCount, UpdateMissedDaubCommand>();
            Container.BindSignalToCommand<OnDaubCollectible, OnDaubCollectibleCommand, CollectibleDaubVO>();
            Container.BindSignalToCommand<ClearCollectible, ClearCollectibleCommand>();
            Container.BindSignalToCommand<PlayGameOverAnimSignal, PlayGameOverAnimCommand, GameOverDataVO>();
            Container.BindSignalToCommand<UpdateSessionState, UpdateSessionStateCommand>();
            // All four audio signals run the same AudioCommand with an AudioVO payload; that
            // command only runs its base step and releases.
            Container.BindSignalToCommand<PlayAudio, AudioCommand, AudioVO>();
            Container.BindSignalToCommand<StopAudio, AudioCommand, AudioVO>();
            Container.BindSignalToCommand<PauseAudio, AudioCommand, AudioVO>();
            Container.BindSignalToCommand<MuteAudio, AudioCommand, AudioVO>();
            Container.BindSignalToCommand<GameEndCallSignal, GameEndCallCommand, GameOverDataVO>();
            Container.BindSignalToCommand<DebugDaubAll, DebugDaubAllCommand>();
            Container.BindSignalToCommand<ShowGameOverDialog, ShowGameOverDialogCommand, GameOverDataVO>();
            // The string payload becomes the popup text; BigWinShareCommand ignores repeats until
            // the wager screen is shown again.
            Container.BindSignalToCommand<BigWinShareSignal, BigWinShareCommand, string>();
            // Each FTUE command receives an FTUEDialogVO and attaches its own view component, such
            // as MainGameDaubFTUEView for the daub command.
            Container.BindSignalToCommand<ShowMainGameDaubFTUE, ShowMainGameDaubFTUECommand, FTUEDialogVO>();
            Container.BindSignalToCommand<ShowMainGameSwipeFTUE, ShowMainGameSwipeFTUECommand, FTUEDialogVO>();
            Container.BindSignalToCommand<ShowMainGameEaglePowerupFTUE, ShowMainGameEaglePowerupFTUECommand, FTUEDialogVO>();
            Container.BindSignalToCommand<ShowMainGameRocketPowerupFTUE, ShowMainGameRocketPowerupFTUECommand, FTUEDialogVO>();
            // Carries the called ball as an int to OnBallCalledCommand.
            Container.BindSignalToCommand<OnCallBallSignal, OnBallCalledCommand, int>();

            // Meta game session updates use the same trigger-to-command pattern, with no payload.
            Container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaGameSessionStateCommand>();
        }

        protected override void InstallMonobehaviours()
        {
            // BindInterfacesAndSelfTo also binds IInitializable and IDisposable, which is how the
            // container calls MainGameInitialiser's Initialize and Dispose.
            Container.BindInterfacesAndSelfTo<MainGameInitialiser>().FromInstance(mainGameInitialiser).AsSingle();
            Container.BindInterfacesAndSelfTo<GameObjectRefs>().FromInstance(gameObjectRefs).AsSingle();
            Container.BindInterfacesAndSelfTo<AnimationManager>().FromInstance(animationManager).AsSingle();
            Container.BindInterfacesAndSelfTo<DebugSettings>().FromInstance(debugSettings).AsSingle();
            // Bound in the parent container rather than this one, so resolvers in the parent can
            // reach it too; UninstallBindings removes it.
            ParentContainer.BindInterfacesAndSelfTo<DialogManager>().FromInstance(dialogManager);
        }

        protected override void BindExecutionOrder()
        {
            // Lower numbers run first: MainGameInitialiser at 1, GameObjectRefs at 2,
            // DebugSettings at 4; the initialiser defers its signal work to an end-of-frame
            // coroutine.
            Container.BindExecutionOrder<MainGameInitialiser>(1);
            Container.BindExecutionOrder<GameObjectRefs>(2);
            Container.BindExecutionOrder<DebugSettings>(4);
        }

        protected override void UninstallBindings()
        {
            // Unbinding before the base teardown keeps the parent container from handing out this
            // scene's DialogManager after the main game ends.
            ParentContainer.Unbind<DialogManager>();
            base.UninstallBindings();
        }
    }

}
