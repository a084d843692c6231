/*
 * Runs the same kind of game flow as the enum version, but each state object is also its own
 * trigger. A state raises TriggerFired with itself when it is done, and Fire looks up the
 * transition permitted for that completed state. Configure remembers every state it sets up, so
 * repeated calls are skipped. Dispose can then unsubscribe and dispose each of those states before
 * disposing the assigned SerializableStateMachine.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates.States;
using Raltero.Slots.Logging;
using Stateless;
using System;
using System.Collections.Generic;
using Zenject;

namespace Raltero.Slots.GameStates
{
    public class GameFlowFSMWithoutEnum : StateMachine<IGameStateWithoutEnum, IGameStateWithoutEnum>, IInitializable, IDisposable
    {
        private readonly GameIdleEvent _gameIdleDelegate;

        public SerializableStateMachine SerializableStateMachine { get; set; }

        private List<string> triggersFired = new List<string>();
        /// <summary>
        /// Holds states in the order they were first configured; membership is decided by the
        /// states' own equality.
        /// </summary>
        private List<IGameStateWithoutEnum> _states = new List<IGameStateWithoutEnum>();

        public GameFlowFSMWithoutEnum(IGameStateWithoutEnum initialState, GameIdleEvent gameIdleDelegate) : base(initialState)
        {
            _gameIdleDelegate = gameIdleDelegate;
        }

        public void Initialize()
        {
            State.OnEntry();
        }

        public StateConfiguration Configure(IGameStateWithoutEnum state)
        {
            // A substate is configured again when its transitions are wired, so only the first
            // call keeps, subscribes and gives the state its entry and exit actions.
            var config = base.Configure(state);
            if (_states.Contains(state))
            {
                return config;
            }
            _states.Add(state);
            state.TriggerFired += OnTriggerFired;
            config
                .OnEntry(state.OnEntry)
                .OnExit(state.OnExit)
                ;
            // The name match ignores case, so a state named "idle" also gets the extra entry
            // action, which runs the idle delegate after the state's own OnEntry.
            if (string.Equals(state.Name, GameStateName.IDLE, StringComparison.CurrentCultureIgnoreCase))
            {
                config.OnEntry(OnIdleStateEntered);
            }

            return config;
        }

        private void OnIdleStateEntered()
        {
            _gameIdleDelegate?.Invoke();
        }

        public void OnTriggerFired(IGameStateWithoutEnum stateComplete)
        {
            Log.DEBUG("<color=red>[FSM]</color> trigger fired: <color=green>{0}</color>", stateComplete.Name);
            Fire(stateComplete);
        }

        public void Dispose()
        {
            foreach (var state in _states)
            {
                state.TriggerFired -= OnTriggerFired;
                state.Dispose();
            }
            _states.Clear();
            // After this the list is gone, so Dispose is meant to run only once.
            _states = null;
            this.SerializableStateMachine.Dispose();
            this.SerializableStateMachine = null;
        }
    }
}
