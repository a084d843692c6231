/*
 * Builds the game's flow state machine from a serialized configuration and registers it, with a
 * debug panel and two win conditions, in the Zenject container. The machine is bound lazily: the
 * first resolve runs InstantiateFSM. That method walks the configured states, recursing into inner
 * machines. When the token-fairy feature is on, it edits the config in place to splice in an extra
 * state and tasks. It then creates one state object per entry and wires the transitions and their
 * guard conditions. The first state created becomes the initial state, and nested states become
 * substates of their parent.
 */
namespace Raltero.Slots.GameStates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
    using Common.Logger;
    using Raltero.Modules.Games;
    using Installers;
    using Modules.Games;
    using Slots.Debug;
    using Slots.Features.TokenFairy;
    using Slots.Features.TokenFairy.Models;
    using Slots.GameStates.SerializableConfig;
    using Slots.GameStates.States;
    using Slots.Installers;
    using Slots.Logging;
    using Slots.Sequences;
    using Slots.Sequences.Conditions;
    using Slots.WinPresentation.Features.BigWin;
    using Slots.WinPresentation.WinLines;
    using Stateless;
    using UnityEngine;
    using Zenject;

    [SPKConfigurationInstallerName("State Machine")]
    public class GenericGameStateModuleInstaller : SPKConfigurationInstaller
    {
        [SerializeField] public SerializableStateMachine SerializableStateMachine;

        public override void InstallBindings()
        {
            // The serialized config is handed over as the extra constructor argument of
            // GenericGameStateInstaller, which stores it as StateMachineConfig.
            Container.Install<GenericGameStateInstaller>(new object[] { SerializableStateMachine });
        }
    }

    public class GenericGameStateMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // No extra arguments are passed here, so the SerializableStateMachine constructor
            // argument must come from the container's own bindings.
            Container.Install<GenericGameStateInstaller>();
        }
    }

    public class GenericGameStateInstaller : Installer, IGameStateMachine
    {
        public SerializableStateMachine StateMachineConfig { get; private set; }

        /// <summary>
        /// Maps each built state to the config entry it came from; it only lives while
        /// InstantiateFSM runs, so InstantiateTransitions can read each state's transitions.
        /// </summary>
        private Dictionary<IGameStateWithoutEnum, SerializableGameState> states;

        // PRIVATE
        private IInstantiator instantiator;

        private StateFactory stateFactory;
        private GameFlowFSMWithoutEnum fsm;
        /// <summary>
        /// The first state created while this is true is passed to the machine's constructor as its
        /// initial state; InstantiateFSM sets it back to true before each build.
        /// </summary>
        private bool isFirstState = true;
        /// <summary>
        /// Flat list of every state in build order, parents before their inner states: for states
        /// A, then B with inner C, it holds A, B, C.
        /// </summary>
        private List<IGameStateWithoutEnum> gameStates;
        /// <summary>
        /// Zenject fills this field before InstallBindings runs, and the metadata lookup below
        /// depends on it.
        /// </summary>
        [Inject] private IGameActivationModel gameActivationModel;

        public GenericGameStateInstaller(SerializableStateMachine serializableStateMachine)
        {
            StateMachineConfig = serializableStateMachine;
        }

        public override void InstallBindings()
        {
            Application.targetFrameRate = 60;

            Dictionary<string, object> gameMetadata;
            object platformMetaData = null;
            // The platform value is read only when metadata exists for the current game id;
            // otherwise it stays null.
            if (gameActivationModel.TryGetGameMetadata(gameActivationModel.GameId, out gameMetadata))
            {
                gameMetadata.TryGetValue("GamePlatform", out platformMetaData);
            }

            // Token fairy is installed when the platform is missing or is anything other than
            // exactly "HTML" (ordinal, case-sensitive), so "html" still installs it.
            if (platformMetaData == null || !platformMetaData.ToString().Equals("HTML"))
            {
                SetUpTokenFairy();
            }

            // AsSingle with FromMethod means InstantiateFSM runs once, on first resolve, and every
            // consumer shares that machine.
            Container.BindInterfacesAndSelfTo<GameFlowFSMWithoutEnum>().FromMethod(InstantiateFSM).AsSingle();
            Container.BindInterfacesAndSelfTo<DebugStateMachinePanelPM>().AsSingle();
            // No scope is given, so each resolve builds a new wrapper around the single panel
            // model's ClearTasks.
            Container.Bind<ClearDebugStateMachinePanel>().FromResolveGetter<DebugStateMachinePanelPM>
                (
                    (pm) => new ClearDebugStateMachinePanel(pm.ClearTasks)
                );
            Container.Bind<WinLessThanOrEqualToOneCondition>().ToSelf().AsSingle();
            Container.Bind<WinOverBetIsGreaterThanOne>().ToSelf().AsSingle();
        }

        private void SetUpTokenFairy()
        {
            Container.Install<TokenFairyInstaller>();
        }

        private GameFlowFSMWithoutEnum InstantiateFSM(InjectContext context)
        {
            // The working collections are rebuilt first, so a build never sees states from an
            // earlier run.
            isFirstState = true;
            states = new Dictionary<IGameStateWithoutEnum, SerializableGameState>();
            gameStates = new List<IGameStateWithoutEnum>();
            // Using the resolving context's container means states and conditions get their
            // dependencies injected from where the machine was requested.
            instantiator = context.Container;
            stateFactory = instantiator.Instantiate<StateFactory>();
            // States must all exist before transitions are wired, because a transition finds its
            // target by name among the built states.
            InstantiateStates(StateMachineConfig);
            InstantiateTransitions();
            // The config is attached to the machine after it is fully wired.
            fsm.SerializableStateMachine = StateMachineConfig;

            // The working fields are cleared after the build; the machine and the built states are
            // kept so GetCurrentState, GetSequenceStates and the task getters on this installer keep
            // working once this returns.
            GameFlowFSMWithoutEnum tmpFSM = fsm;

            states.Clear();
            states = null;
            instantiator = null;
            stateFactory = null;
            return tmpFSM;
        }


        private void InstantiateTransitions()
        {
            // Each transition's trigger is the source state object itself (both generic arguments
            // are the state type), so when a state has several transitions the guards decide which
            // one fires.
            foreach (IGameStateWithoutEnum state in states.Keys)
            {
                SerializableGameState serializableState = states[state];
                StateMachine<IGameStateWithoutEnum, IGameStateWithoutEnum>.StateConfiguration
                    stateConfiguration = fsm.Configure(state);
                foreach (SerializableStateTransition transition in serializableState.Transitions)
                {
                    // The target is the first built state whose Name equals the transition's
                    // TargetStateName, matched exactly, including states from inner machines.
                    IGameStateWithoutEnum targetState = states.Keys.ToList()
                        .Find(x => x.Name == transition.TargetStateName);
                    if (transition.Condition.HasCondition())
                    {
                        var condition = InstantiateCondition(transition.Condition);
                        // Stateless calls isMet as the guard each time the trigger fires, not once
                        // at build time.
                        stateConfiguration.PermitIf(state, targetState, condition.isMet);
                    }
                    else
                    {
                        stateConfiguration.Permit(state, targetState);
                    }
                }
            }
        }


        private ICondition InstantiateCondition(SerializableCondition transitionCondition)
        {
            // The concrete type is looked up by the condition's Id; composed conditions use
            // GetRealType instead, in InstantiateComposedCondition.
            Type conditionType = SerializableConditionsCache.GetConditionType(transitionCondition.Id);
            ICondition condition;
            // Parameters are checked first, so a condition that has both parameters and
            // sub-conditions is built from its parameters alone.
            if (transitionCondition.HasParameters())
            {
                // Zenject injects the constructor's other dependencies and fills the rest from
                // these serialized parameters.
                condition = (ICondition) instantiator.Instantiate(conditionType,
                    transitionCondition.Parameters.ToArray());
            }
            else if (transitionCondition.IsComposed())
            {
                condition = InstantiateComposedCondition(transitionCondition);
            }
            else
            {
                condition = (ICondition) instantiator.Instantiate(conditionType);
            }

            return condition;
        }


        /// <summary>
        /// Sub-conditions are built depth-first: And(A, Or(B, C)) builds A, then B and C, then
        /// Or([B, C]), and finally And([A, Or]).
        /// </summary>
        private ICondition InstantiateComposedCondition(SerializableCondition serialisedCondition)
        {
            List<ICondition> composedPerameters = new List<ICondition>(serialisedCondition.SubConditions.Count);

            foreach (SerializableCondition subcondition in serialisedCondition.SubConditions)
            {
                composedPerameters.Add(InstantiateCondition(subcondition));
            }

            var parameters = new object[1];
            // And/Or conditions receive the whole array; any other composed kind receives only the
            // first sub-condition, and with no sub-conditions the [0] index throws.
            if (serialisedCondition.IsComposedAndOr())
            {
                parameters[0] = composedPerameters.ToArray();
            }
            else
            {
                parameters[0] = composedPerameters[0];
            }

            return (ICondition) instantiator.Instantiate(serialisedCondition.GetRealType(), parameters);
        }


        private void InstantiateStates(SerializableStateMachine configVo, IGameStateWithoutEnum parentState = null)
        {
            // The config list is edited in place below, so a leftover MTF_STATE entry is removed
            // first and a fresh one can be inserted without a duplicate; only the first match is
            // removed.
            if (configVo.States.Any(e => e.Name == "MTF_STATE"))
            {
                configVo.States.Remove(configVo.States.First(e => e.Name == "MTF_STATE"));
            }

            // TryResolve yields null when nothing binds the model, and then every token-fairy edit
            // below is skipped for this machine and its inner machines.
            ITokenFairyConfigModel tokenFairyConfigModel = Container.TryResolve<ITokenFairyConfigModel>();
            for (int i = 0; i < configVo.States.Count; i++)
            {
                SerializableGameState serializableGameState = configVo.States[i];

                //ADD ADDITIONAL LOGIC TO PROPERLY CONFIG SPK GAMESTATES
                if (tokenFairyConfigModel != null && tokenFairyConfigModel.IsTokenFairyEnabled())
                {
                    // Any existing SPINNING-to-MTF_STATE transition is dropped first, so exactly
                    // one remains after the transition below is added.
                    if (serializableGameState.Name.Equals("SPINNING", StringComparison.OrdinalIgnoreCase) &&
                        serializableGameState.Transitions.Any(e => e.TargetStateName == "MTF_STATE"))
                    {
                        serializableGameState.Transitions.Remove(
                            serializableGameState.Transitions.First(e => e.TargetStateName == "MTF_STATE"));
                    }

                    if (serializableGameState.Name.Equals("SPINNING", StringComparison.OrdinalIgnoreCase))
                    {
                        SerializableGameState state = CreateMTFState();
                        // Inserting at i + 1 makes the loop visit the new MTF_STATE on its next
                        // pass, so it is built like any configured state.
                        configVo.States.Insert(i + 1, state);
                        SerializableStateTransition transition =
                            new SerializableStateTransition(string.Empty, "MTF_STATE", "SpinResultHasMTF");
                        serializableGameState.Transitions.Add(transition);
                    }


                    if (serializableGameState.Name.Equals("LOADING", StringComparison.OrdinalIgnoreCase))
                    {
                        AddNewSPKTask(serializableGameState.onEntrySequence, "SetupTokenFairyTask",
                            "MathModelInitRequest",
                            "IsTokenFairyNeedToBeTrigger");
                    }

                    if (serializableGameState.Name.Equals("WIN_OUTRO", StringComparison.OrdinalIgnoreCase))
                    {
                        AddNewSPKTask(serializableGameState.onEntrySequence, "UpdateMultiplierWinAmountTask",
                            "ShowTotalWinAmount", null);
                        // This must follow the AddNewSPKTask call above; otherwise
                        // UpdateMultiplierWinAmountTask would be missing and FindIndex would give
                        // -1.
                        UpdateAfterTaskId(serializableGameState.onEntrySequence, "DispatchGameSessionCompleted",
                            "UpdateMultiplierWinAmountTask");
                    }
                }

                IGameStateWithoutEnum sequenceState = stateFactory.Create(serializableGameState);
                states.Add(sequenceState, serializableGameState);
                gameStates.Add(sequenceState);


                if (isFirstState)
                {
                    // The first state reached here is always a top-level one, because inner
                    // machines are only walked after their parent has been processed.
                    fsm = instantiator.Instantiate<GameFlowFSMWithoutEnum>(new object[] { sequenceState });

                    isFirstState = false;
                }

                if (parentState != null)
                {
                    // The machine already exists at this point, because a parent is always created
                    // before its inner states.
                    fsm.Configure(sequenceState).SubstateOf(parentState);
                }

                if (serializableGameState.innerStateMachine != null)
                {
                    InstantiateStates(serializableGameState.innerStateMachine,
                        sequenceState);
                }
            }
        }

        /// <summary>
        /// Nothing changes if a task with newTaskId is already in the sequence, so repeated builds
        /// don't add it twice.
        /// </summary>
        private static void AddNewSPKTask(SerializableSequence taskSequenceToAddTo, string newTaskId, string afterTaskId,
            string conditionId)
        {
            RalteroLog.LeaveBreadcrumbTrail(string.Empty);
            if (taskSequenceToAddTo == null)
            {
                RalteroLog.LogError($"Failed to find state {taskSequenceToAddTo?.id} in state machine");
                return;
            }

            SerializableTask task = taskSequenceToAddTo.tasks.Find(x => x.Id == newTaskId);
            if (task == null)
            {
                task = new SerializableTask
                {
                    Id = newTaskId,
                };

                if (conditionId != null)
                {
                    SerializableCondition condition = new SerializableCondition()
                    {
                        Id = conditionId,
                    };
                    task.Condition = condition;
                }

                taskSequenceToAddTo.tasks.Add(task);
                if (afterTaskId != null)
                {
                    // The index is taken after the append, so existing indexes stay the same. For
                    // example, with [X, MathModelInitRequest, Y], SetupTokenFairyTask lands at 3
                    // and gets AfterTaskIndex 1; an absent afterTaskId gives -1.
                    task.AfterTaskIndex = taskSequenceToAddTo.tasks.FindIndex(x => x.Id == afterTaskId);
                }
            }
        }

        /// <summary>
        /// Points an existing task's AfterTaskIndex at another task's position in the same list,
        /// logging an error and doing nothing if the task isn't found.
        /// </summary>
        private static void UpdateAfterTaskId(SerializableSequence taskSequenceToAddTo, string taskId,
            string afterTaskId)
        {
            RalteroLog.LeaveBreadcrumbTrail(string.Empty);
            if (taskSequenceToAddTo == null)
            {
                RalteroLog.LogError($"Failed to find state {taskSequenceToAddTo?.id} in state machine");
                return;
            }

            SerializableTask task = taskSequenceToAddTo.tasks.Find(x => x.Id == taskId);
            if (task == null)
            {
                RalteroLog.LogError($"Failed to find state {taskId} in state machine");
                return;
            }

            if (afterTaskId != null)
            {
                task.AfterTaskIndex = taskSequenceToAddTo.tasks.FindIndex(x => x.Id == afterTaskId);
            }
        }

        /// <summary>
        /// Builds the MTF_STATE config: a single conditional award task on entry and one transition
        /// to WIN_INTRO with an empty condition string.
        /// </summary>
        private SerializableGameState CreateMTFState()

        {
            SerializableSequence entrySeq = new SerializableSequence();
            entrySeq.id = "MTF_SEQUENCE";
            AddNewSPKTask(entrySeq, "TokenFairyAwardTokenTask", "StopReelsSpin", "IsSpinResultTokenFairyAwardTokenCondition");
            List<SerializableStateTransition> transitions = new List<SerializableStateTransition>()
            {
                new SerializableStateTransition(string.Empty, "WIN_INTRO", string.Empty)
            };
            return CreateStateAtRuntime("MTF_STATE", entrySeq,transitions);
        }

        private SerializableGameState CreateStateAtRuntime(string stateName,
            SerializableSequence entrySequence,
            List<SerializableStateTransition> stateTransitions, SerializableSequence exitSequence = null)
        {
            SerializableGameState tokenFairyState = new SerializableGameState()
            {
                Name = stateName,
                onEntrySequence = entrySequence,
                Transitions = stateTransitions,
                onExitSequence = exitSequence
            };
            return tokenFairyState;
        }

        /// <summary>
        /// These getters read the built machine, so they are only valid after InstantiateFSM has
        /// run; before that, fsm is null.
        /// </summary>
        public string GetCurrentState()
        {
            return fsm.State.Name;
        }

        public List<IGameStateWithoutEnum> GetSequenceStates()
        {
            return gameStates;
        }

        public HashSet<ITask> GetCurrentRunningTasks()
        {
            return fsm.State.GetRunningTasks();
        }

        public List<ITask> GetExecutedTasks()
        {
            return fsm.State.GetExecutedTasks();
        }
    }
}
