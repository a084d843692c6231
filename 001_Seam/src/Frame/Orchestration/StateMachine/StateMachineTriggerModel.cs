/*
 * Holds the single pending transition trigger and the state waiting for it; GameStateSequence
 * clears both on entry.
 */
using System;

namespace Frame.Orchestration.StateMachine
{
    public class StateMachineTriggerModel : IStateMachineTriggerModel, IStateMachineTriggerExecutor
    {
        public event Action<string> TriggerRequested;
        public string RequestedTrigger { get; private set; }
        /// <summary>
        /// Only null means no request, so an empty string still counts as requested.
        /// </summary>
        public bool IsTriggerRequested { get { return RequestedTrigger != null; } }

        public IGameState StateWaitingForTrigger { get; private set; }

        public void RequestTransition(string trigger)
        {
            // The trigger is stored before the event fires, so handlers can read it back through
            // RequestedTrigger.
            RequestedTrigger = trigger;
            TriggerRequested?.Invoke(trigger);
        }

        public void CacheStatePendingTransition(IGameState state)
        {
            StateWaitingForTrigger = state;
        }

        public void Clear()
        {
            RequestedTrigger = null;
            StateWaitingForTrigger = null;
        }
    }
}
