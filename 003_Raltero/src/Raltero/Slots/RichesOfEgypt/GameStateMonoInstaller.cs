/*
 * Builds the game-flow state machine for this slot and binds it in the Zenject container.
 * InstallBindings registers the FSM with a factory method. On first resolve, InstantiateFSM pulls
 * the free-spin, balance and bet models, asks each Create helper for a SequenceState whose entry
 * sequence is a graph of tasks, and wires the transitions between states. Each state raises one
 * FSM event when its entry sequence completes, and guarded transitions choose the next state:
 * loading to idle, idle to spinning, free spins or not-enough-coins, and the spin states through
 * win presentation back to idle or free spins. The finished FSM is cached so that later resolves
 * reuse it.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameIntegration.Dispatcher;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Anticipation.Conditions;
using Raltero.Slots.GameFeatures.Anticipation.Tasks;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.GameFeatures.ScatterAttention;
using Raltero.Slots.GameFeatures.SlidingWild;
using Raltero.Slots.GameIntegration.Dispatcher;
using Raltero.Slots.GameIntegration.Task;
using Raltero.Slots.GameIntegration.Tasks;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.States;
using Raltero.Slots.Keypad;
using Raltero.Slots.MathModel;
using Raltero.Slots.Reels.Tasks;
using Raltero.Slots.RichesOfEgypt.Transitions;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Tasks;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.System.Tasks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt
{
    public class GameStateMonoInstaller : MonoInstaller
    {
        private IInstantiator instantiator;
        private GameFlowFSM fsm;

        /// <summary>
        /// Runs when Zenject installs this context; the FSM itself is not built here but when it is
        /// first resolved.
        /// </summary>
        public override void InstallBindings()
        {
            // Caps the whole application at 60 frames per second as a side effect of installing.
            // It is a global setting, not scoped to this container.
            Application.targetFrameRate = 60;

            // Binding the interfaces as well lets consumers resolve the FSM through any interface
            // it implements, and FromMethod sends each resolve through InstantiateFSM.
            Container.BindInterfacesAndSelfTo<GameFlowFSM>()
                .FromMethod(InstantiateFSM);
        }

        /// <summary>
        /// Builds the states and the transition table once. Later calls return the cached fsm, so
        /// every resolve shares one machine and one set of state objects.
        /// </summary>
        private GameFlowFSM InstantiateFSM(InjectContext context)
        {
            if (fsm != null)
            {
                return fsm;
            }

            // The resolving container also serves as the IInstantiator passed to every Create
            // helper, so every task gets its dependencies from that container.
            var instantiater = context.Container;
            // These three models are read inside the guard lambdas when a transition fires, not
            // now, so the guards see the current balance and free-spin flags.
            var freespinsDataProvider = context.Container.Resolve<IFreeSpinsModel>();
            var balanceModel = context.Container.Resolve<IBalanceModel>();
            var betModel = context.Container.Resolve<IBetModel>();

            var loadingState = CreateLoadingState(instantiater);
            var idleState = CreateIdleState(instantiater);
            var spinningState = CreateSpinningState(instantiater);
            var freespinsState = CreateFreespinsSpinningState(instantiater);
            var notEnoughCoinsState = CreateNotEnoughCoinsState(instantiater);

            // Win presentation is a plain WinPresentationState, not a SequenceState, and only its
            // name is set here.
            var winPresentationState = instantiater.Instantiate<WinPresentationState>();
            winPresentationState.Name = GameStateName.WIN_PRESENTATION;

            // Only loadingState is handed to the constructor; every other state joins the machine
            // through the Configure calls below.
            fsm = instantiater.Instantiate<GameFlowFSM>(new object[] {loadingState});
            
            fsm.Configure(loadingState)
                .Permit(GameFlowFSM.EventType.LOADING_COMPLETED, idleState);

            // The three SPIN_STARTED guards cover all cases without overlap. If either free-spin
            // flag is set, the spin goes to free spins; otherwise CanWager on the current total
            // bet in tokens picks spinning or not-enough-coins. For example, with no free-spin
            // flag, a total bet of 100 and CanWager returning false, the spin goes to
            // notEnoughCoinsState.
            fsm.Configure(idleState)
                .PermitIf(GameFlowFSM.EventType.SPIN_STARTED, freespinsState,
                    () => freespinsDataProvider.IsInFreespins || freespinsDataProvider.IsEnteringFreespins)
                .PermitIf(GameFlowFSM.EventType.SPIN_STARTED, spinningState,
                    () => !freespinsDataProvider.IsEnteringFreespins && !freespinsDataProvider.IsInFreespins &&
                          balanceModel.CanWager(betModel.CurrentTotalBet, BalanceType.token))
                .PermitIf(GameFlowFSM.EventType.SPIN_STARTED, notEnoughCoinsState,
                    () => !freespinsDataProvider.IsInFreespins && !freespinsDataProvider.IsEnteringFreespins &&
                          !balanceModel.CanWager(betModel.CurrentTotalBet, BalanceType.token));

            fsm.Configure(notEnoughCoinsState)
                .Permit(GameFlowFSM.EventType.NOT_ENOUGH_COINS_COMPLETED, idleState);

            fsm.Configure(spinningState)
                .Permit(GameFlowFSM.EventType.SPIN_COMPLETED, winPresentationState);

            fsm.Configure(freespinsState)
                .Permit(GameFlowFSM.EventType.SPIN_COMPLETED, winPresentationState);

            // After wins are shown, the machine returns to idle only when neither free-spin flag
            // is set. When the game is entering or already in free spins, it goes straight to
            // another free spin and skips idle.
            fsm.Configure(winPresentationState)
                .PermitIf(
                    GameFlowFSM.EventType.WIN_PRESENTATION_COMPLETED, idleState,
                    () =>  !freespinsDataProvider.IsEnteringFreespins && 
                           !freespinsDataProvider.IsEnteringFreespins &&
                           !freespinsDataProvider.IsInFreespins
                )
                .PermitIf(
                    GameFlowFSM.EventType.WIN_PRESENTATION_COMPLETED, freespinsState,
                    () => freespinsDataProvider.IsEnteringFreespins)
                .PermitIf(
                    GameFlowFSM.EventType.WIN_PRESENTATION_COMPLETED, freespinsState,
                    () => freespinsDataProvider.IsInFreespins);

            return fsm;
        }

        /// <summary>
        /// In the loading graph, the math model request comes first and reel scheduling is ordered
        /// after it. The started status and the intro animation both wait on scheduling, and coin
        /// values wait on the started status. The starting status has no after link. Completion
        /// raises LOADING_COMPLETED.
        /// </summary>
        private SequenceState CreateLoadingState(IInstantiator instantiater)
        {
            var loading = new SequenceState {Name = GameStateName.LOADING};
            var mathModelRequest = instantiater.Instantiate<MathModelInitRequestTask>();
            var setAvailableCoinValues = instantiater.Instantiate<Raltero.Slots.Bets.LoadAvailableCoinValuesTask>();
            var initReelSchedule = instantiater.Instantiate<InitialiseSpinSchedulerTask>();
            var playIntroAnimation = instantiater.Instantiate<PlayIntroAnimationTask>();
            var updateGameActivationStatusStarting = instantiater.Instantiate<UpdateGameActivationStatusStartingTask>();
            var updateGameActivationStateStarted = instantiater.Instantiate<UpdateGameActivationStatusStartedTask>();

            loading.OnEntrySequence.AddTask(mathModelRequest);
            loading.OnEntrySequence.AddTask(initReelSchedule, after: mathModelRequest);
            loading.OnEntrySequence.AddTask(updateGameActivationStatusStarting);
            loading.OnEntrySequence.AddTask(updateGameActivationStateStarted, after: initReelSchedule);
            loading.OnEntrySequence.AddTask(setAvailableCoinValues, after: updateGameActivationStateStarted);
            loading.OnEntrySequence.AddTask(playIntroAnimation, after: initReelSchedule);
            
            loading.SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.LOADING_COMPLETED);
            return loading;
        }

        /// <summary>
        /// Idle sets the keypad to idle mode and then waits for a spin request only when neither
        /// autospin nor free spins is active. In either of those modes the wait is skipped, so the
        /// next spin starts without player input. WaitForGameResume also hangs off the keypad task,
        /// and completion raises SPIN_STARTED.
        /// </summary>
        private SequenceState CreateIdleState(IInstantiator instantiator)
        {
            var idle = new SequenceState();

            idle.Name = GameStateName.IDLE;
            var keypadIdleState = instantiator.Instantiate<SetKeypadIdleModeTask>();
            var waitForSpinRequest = instantiator.Instantiate<WaitForSpinRequestedTask>();
            var isAutospinCondition = instantiator.Instantiate<IsAutoSpinCondition>();
            var isFreespinsCondition = instantiator.Instantiate<IsFreespinsCondition>();
            // Not over Or is true only when both the autospin and free-spin conditions are false.
            var notCondition = new Not(new Or(new ICondition[] {isAutospinCondition, isFreespinsCondition} ));
            var waitForGameResume = instantiator.Instantiate<WaitForGameResumeTask>();

            idle.OnEntrySequence.AddTask(keypadIdleState);
            idle.OnEntrySequence.AddTask(waitForSpinRequest, after: keypadIdleState, condition: notCondition);
            idle.OnEntrySequence.AddTask(waitForGameResume, after: keypadIdleState);
            
            idle.SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.SPIN_STARTED);
            return idle;
        }

        private SequenceState CreateSpinningState(IInstantiator instantiator)
        {
            // TaskFactory is resolved from this installer's Container rather than from the
            // instantiator argument, and it builds the synchronous stop-button task.
            var taskFactory = Container.Resolve<TaskFactory>();
            var spinning = new SequenceState();
            spinning.Name = GameStateName.SPINNING;

            var clearTotalWinTask = instantiator.Instantiate<ClearTotalWinTask>();
            var startReels = instantiator.Instantiate<StartReelsSpinTask>();
            var setKeypadSpinMode = instantiator.Instantiate<SetKeypadSpinModeTask>();
            var waitForSpinResponse = instantiator.Instantiate<WaitForSpinResponseTask>();
            var waitLoadSpinResultGrid = instantiator.Instantiate<LoadReelGridIdTask>();
            var disableStopButton = taskFactory.CreateExecuteSyncTask<DisableStopButton>();
            var setAnticipationSpinConfig = instantiator.Instantiate<SetAnticipationSpinConfigTask>();
            var scheduleShowAnticipation = instantiator.Instantiate<ScheduleShowAnticipationTask>(new[] {(object) 3});
            var spinServiceRequest = instantiator.Instantiate<MakeSpinServiceRequestTask>();
            var stopReels = instantiator.Instantiate<StopReelsSpinTask>();
            var hideAnticipation = instantiator.Instantiate<HideAnticipationTask>();
            var setStandardAnimationConfig = instantiator.Instantiate<SetStandardAnimationConfigTask>();
            var shouldPlayAnticipationCondition = instantiator.Instantiate<ShouldPlayAnticipationCondition>();
            var canHideAnticipationCondition = instantiator.Instantiate<CanHideAnticipation>();
            var animateScattersTask = instantiator.Instantiate<AnimateScattersTask>();
            var updateAutoSpinModelTask = instantiator.Instantiate<UpdateAutoSpinModelTask>();
            var waitForGameResume = instantiator.Instantiate<WaitForGameResumeTask>();

            // The auto-spin model update and the win clear start the graph. After the clear, the
            // standard animation config is set, and then the reels start. Once the reels start,
            // keypad spin mode, the service request and the response wait all follow. The result
            // grid loads after the response arrives.
            spinning.OnEntrySequence.AddTask(updateAutoSpinModelTask);
            spinning.OnEntrySequence.AddTask(clearTotalWinTask);
            spinning.OnEntrySequence.AddTask(setStandardAnimationConfig, after: clearTotalWinTask);
            spinning.OnEntrySequence.AddTask(startReels, after: setStandardAnimationConfig);
            spinning.OnEntrySequence.AddTask(setKeypadSpinMode, after: startReels);
            spinning.OnEntrySequence.AddTask(waitForSpinResponse, after: startReels);
            spinning.OnEntrySequence.AddTask(spinServiceRequest, after: startReels);
            spinning.OnEntrySequence.AddTask(waitLoadSpinResultGrid, after: waitForSpinResponse);
            // These three anticipation steps, added with positional after and condition arguments,
            // run after the grid loads and only when ShouldPlayAnticipation holds. The scheduling
            // step also waits for the anticipation spin config.
            spinning.OnEntrySequence.AddTask(disableStopButton, waitLoadSpinResultGrid, shouldPlayAnticipationCondition);
            spinning.OnEntrySequence.AddTask(setAnticipationSpinConfig, waitLoadSpinResultGrid,
                shouldPlayAnticipationCondition);
            spinning.OnEntrySequence.AddTask(scheduleShowAnticipation,
                setAnticipationSpinConfig,
                shouldPlayAnticipationCondition);
            // Reel stop, scatter animation and the resume wait all hang off the loaded grid, so
            // stopping is ordered after the spin result is in place.
            spinning.OnEntrySequence.AddTask(stopReels, after: waitLoadSpinResultGrid);
            spinning.OnEntrySequence.AddTask(animateScattersTask, after: waitLoadSpinResultGrid);
            spinning.OnEntrySequence.AddTask(waitForGameResume, waitLoadSpinResultGrid);

            // Anticipation is hidden on exit from the state, and only when CanHideAnticipation
            // holds.
            spinning.OnExitSequence.AddTask(hideAnticipation, condition: canHideAnticipationCondition);

            spinning.SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.SPIN_COMPLETED);
            return spinning;
        }

        /// <summary>
        /// Free-spin spins leave out the win clear, the auto-spin update and all anticipation tasks
        /// used by the base spin. Wilds slide before the spin request, and the resume wait follows
        /// the reel stop.
        /// </summary>
        private SequenceState CreateFreespinsSpinningState(IInstantiator instantiator)
        {
            var spinning = new SequenceState
            {
                Name = GameStateName.FREESPINS
            };

            var startReels = instantiator.Instantiate<StartReelsSpinTask>();
            var slideAllWildsTask = instantiator.Instantiate<SlideAllWildsTask>();
            var waitForSpinResponse = instantiator.Instantiate<WaitForSpinResponseTask>();
            var setStandardAnimationConfig = instantiator.Instantiate<SetStandardAnimationConfigTask>();
            var spinServiceRequest = instantiator.Instantiate<MakeSpinServiceRequestTask>();
            var waitLoadSpinResultGrid = instantiator.Instantiate<LoadReelGridIdTask>();
            var stopReels = instantiator.Instantiate<StopReelsSpinTask>();
            var waitForGameResume = instantiator.Instantiate<WaitForGameResumeTask>();

            
            // The response wait, animation config, reel start and wild slide have no after link.
            // The request waits on the wild slide, and the grid load waits on the response.
            spinning.OnEntrySequence.AddTask(waitForSpinResponse);
            spinning.OnEntrySequence.AddTask(setStandardAnimationConfig);
            spinning.OnEntrySequence.AddTask(startReels);
            spinning.OnEntrySequence.AddTask(slideAllWildsTask);
            spinning.OnEntrySequence.AddTask(spinServiceRequest, after: slideAllWildsTask);
            spinning.OnEntrySequence.AddTask(waitLoadSpinResultGrid, after: waitForSpinResponse);
            spinning.OnEntrySequence.AddTask(stopReels, after: waitLoadSpinResultGrid);
            spinning.OnEntrySequence.AddTask(waitForGameResume, after: stopReels);
            

            spinning.SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.SPIN_COMPLETED);
            return spinning;
        }
        
        /// <summary>
        /// Disables autospin and sends both notifications, then raises NOT_ENOUGH_COINS_COMPLETED,
        /// which returns the machine to idle.
        /// </summary>
        public SequenceState CreateNotEnoughCoinsState(IInstantiator instantiator)
        {
            var notEnoughCoinsState = new SequenceState
            {
                Name = GameStateName.NOT_ENOUGH_COINS
            };

            var disableAutoSpin = instantiator.Instantiate<DisableAutoSpinTask>();
            var notifyPlaceWagerAttemptTask = instantiator.Instantiate<NotifyPlaceWagerAtemptTask>();
            var notifyNotEnoughCoinsTask = instantiator.Instantiate<NotifyNotEnoughCoinsTask>();

            
            notEnoughCoinsState.OnEntrySequence.AddTask(disableAutoSpin);
            notEnoughCoinsState.OnEntrySequence.AddTask(notifyPlaceWagerAttemptTask);
            notEnoughCoinsState.OnEntrySequence.AddTask(notifyNotEnoughCoinsTask);
            
            notEnoughCoinsState.SetEventForOnEntryCompleteSequence(GameFlowFSM.EventType.NOT_ENOUGH_COINS_COMPLETED);
            return notEnoughCoinsState;
        }

    }
}
