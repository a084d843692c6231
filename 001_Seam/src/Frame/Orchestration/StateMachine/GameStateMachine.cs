/*
 * Drives game states with the Stateless library, where each state is also the trigger that leaves
 * it, so firing a state takes the transition configured for it. A state raises TriggerFired when
 * its work is done. The machine then either exits it at once or parks it in the shared trigger
 * model until a trigger is requested. Once the state's exit finishes, the machine fires the state,
 * and the configured exit action records breadcrumbs for the transition.
 */
using Stateless;
using Zenject;
using System;
using System.Collections.Generic;
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration.StateMachine
{
    public class GameStateMachine : StateMachine<IGameState,IGameState>, IInitializable, IDisposable
    {
        /// <summary>
        /// Holds every configured state so that Dispose can unhook and dispose each one.
        /// </summary>
        private List<IGameState> _states = new List<IGameState>();

        public SerializableStateMachine SerializableStateMachine { get; private set; }
        
        private readonly StateMachineTriggerModel _triggerModel;
        private readonly IStateMachineBreadcrumbExecutor _breadcrumbExecutor;

        public GameStateMachine(
            IGameState initialState, 
            SerializableStateMachine serializableStateMachine, 
            StateMachineTriggerModel triggerModel,
            IStateMachineBreadcrumbExecutor breadcrumbExecutor) : base(initialState)
        {
            _triggerModel = triggerModel;
            _breadcrumbExecutor = breadcrumbExecutor;
            SerializableStateMachine = serializableStateMachine;
        }

        public void Initialize()
        {
            /* OnEntry should only call here for an state, any other state should be called when the
             * state machine fires a trigger, it is recommened to call it from within the state's injectable
             * methods
             */
            State.OnEntry();
        }

        public StateConfiguration Configure(IGameState state)
        {
            // Configure runs more than once per state (substates, then transitions), so the handler,
            // list entry and entry/exit actions are added only on the first call.
            bool firstConfigure = !_states.Contains(state);
            if (firstConfigure)
            {
                state.TriggerFired += OnTriggerFired;
                _states.Add(state);
            }

            var configuration = base.Configure(state);
            return firstConfigure ? configuration.OnEntry(state.OnEntry).OnExit(OnRecordStateExited) : configuration;
        }

        private void OnRecordStateExited(Transition transition)
        {
            // Runs as the Stateless exit action, so Source is the state being left and Destination
            // is the one being entered.
            _breadcrumbExecutor.RecordLastState(transition.Source);
            _breadcrumbExecutor.RecordStateExited(transition.Source, transition.Destination);
        }   

        public void OnTriggerFired(IGameState state)
        {
            // A state exits immediately if it transitions on sequence completion or if a trigger
            // was already requested; otherwise it waits for the next TriggerRequested.
            if (state.TransitionOnSequenceCompleted || _triggerModel.IsTriggerRequested)
            {
                StartStateExit(state);
                return;
            }
            
            _triggerModel.CacheStatePendingTransition(state);
            _triggerModel.TriggerRequested += OnTriggerRequested;
        }    
        
        private void StartStateExit(IGameState state)
        {
            // Subscribed before OnExit so that an exit which finishes synchronously is still seen.
            state.StateExited += OnStateExited;
            state.OnExit();
        }
        
        private void OnStateExited(IGameState state)
        {
            state.StateExited -= OnStateExited;
            // The state doubles as the trigger, matching the Permit(state, target) transitions
            // that GameStateMachineInstaller builds.
            Fire(state);   
        }

        private void OnTriggerRequested(string trigger)
        {
            // One-shot handler: it removes itself, then exits whichever state the trigger model
            // cached.
            _triggerModel.TriggerRequested -= OnTriggerRequested;
            StartStateExit(_triggerModel.StateWaitingForTrigger);
        }

        public void Dispose()
        {
            foreach (var state in _states)
            {
                state.TriggerFired -= OnTriggerFired;
                state.Dispose();
            }
            _states.Clear();            
            _states = null;
            SerializableStateMachine.Dispose();
            SerializableStateMachine = null;

        }
    }
}
