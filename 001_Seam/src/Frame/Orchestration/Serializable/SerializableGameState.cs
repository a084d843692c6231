/*
 * Serializable description of one state in a state machine: its name, entry and exit sequences,
 * outgoing transitions and an optional nested state machine. Validity is checked on the
 * transitions alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    [Serializable]
    public class SerializableGameState : IDisposable
    {
        [SerializeField] public string Name;

        /// <summary>
        /// Defaults to true for new states.
        /// </summary>
        [SerializeField] public bool TransitionOnSequenceCompleted = true;

        [SerializeField] public SerializableSequence onEntrySequence;
        [SerializeField] public SerializableSequence onExitSequence;

        [SerializeField] public List<SerializableStateTransition> Transitions = new List<SerializableStateTransition>();

        [SerializeField] public SerializableStateMachine innerStateMachine;

        public bool IsValid()
        {
            return HasTransitions() && AllTransitionsHaveConditions();
        }
    
        public bool HasTransitions()
        {
            return Transitions.Count > 0;
        }

        public bool AllTransitionsHaveConditions()
        {
            // A single transition may have no condition; once there are two or more, every one
            // needs a condition. With zero transitions this still returns true, but IsValid fails
            // on HasTransitions.
            if (Transitions.Count > 1)
            {
                return Transitions.All(x => x.Condition.HasCondition());
            }

            return true;
        }

        /// <summary>
        /// Transitions becomes null afterwards, so the validity checks cannot run on a disposed
        /// state.
        /// </summary>
        public void Dispose()
        {
            Transitions.Clear();
            Transitions = null;
            innerStateMachine = null;
        }
    }
}
