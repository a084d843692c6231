/*
 * Drives the game's flow through a Stateless state machine whose states are IGameState objects and
 * whose triggers are the nested EventType values. Configure hooks each state's TriggerFired event
 * to OnTriggerFired, so a state raising an event makes the machine Fire it. It also wires the
 * state's OnEntry and OnExit as the machine's entry and exit actions. Initialize enters the
 * starting state by calling its OnEntry directly, and entering the IDLE state also invokes the
 * injected idle delegate.
 */
using System;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.States;
using Raltero.Slots.Logging;
using Stateless;
using Zenject;

namespace Raltero.Slots.GameStates
{
    public class GameFlowFSM : StateMachine<IGameState, GameFlowFSM.EventType>, IInitializable
    {
        public enum EventType
        {
            LOADING_COMPLETED,
            SPIN_STARTED,
            SPIN_COMPLETED,
            NOT_ENOUGH_COINS_COMPLETED,
            WIN_PRESENTATION_COMPLETED,
            WON,
            DIDNT_WIN,
            WON_WITH_FREESPINS,
            FREESPINS_STARTED,
            NO_MORE_FREESPINS,
            FREESPINS_REMAINING,
            FREESPINS_EXITED,
            WIN_INIT_COMPLETED,
        }

        private readonly GameIdleEvent _gameIdleDelegate;

        public GameFlowFSM(IGameState initialState, GameIdleEvent gameIdleDelegate) : base(initialState)
        {
            _gameIdleDelegate = gameIdleDelegate;
        }

        public void Initialize()
        {
            State.OnEntry();
        }

        public StateConfiguration Configure(IGameState state)
        {
            // Each call adds another subscription and another pair of entry and exit actions, so
            // configure each state only once.
            state.TriggerFired += OnTriggerFired;
            var config = base
                .Configure(state)
                .OnEntry(state.OnEntry)
                .OnExit(state.OnExit)
                ;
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

        public void OnTriggerFired(EventType eventType)
        {
            Log.DEBUG("<color=red>[FSM]</color> trigger fired: <color=green>{0}</color>", eventType);
            Fire(eventType);
        }
    }
}
