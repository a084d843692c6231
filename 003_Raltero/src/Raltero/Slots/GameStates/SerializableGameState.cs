/*
 * A serializable description of one game state: its name, outgoing transitions, entry and exit
 * task sequences, and an optional nested state machine, plus checks on the transitions. The
 * installer builds state objects from this data and wires its transitions.
 */
namespace Raltero.Slots.GameStates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Raltero.Slots.GameStates.SerializableConfig;
    using UnityEngine;

    [Serializable]
    public class SerializableGameState : IDisposable
    {
        [SerializeField] public string Name;
        [SerializeField] public List<SerializableStateTransition> Transitions = new List<SerializableStateTransition>();
        [SerializeField] public SerializableSequence onEntrySequence;
        [SerializeField] public SerializableSequence onExitSequence;
        [SerializeField] public SerializableStateMachine innerStateMachine;

        /// <summary>
        /// One unconditional transition is valid, zero transitions are invalid, and two transitions
        /// where one lacks a condition are invalid.
        /// </summary>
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
            // Allow export for Base State (done at SlotInstaller level)
            return Transitions.Count <= 1 || Transitions.All(x => x.Condition.HasCondition());
        }

        /// <summary>
        /// After this, Transitions is null, so HasTransitions, IsValid and
        /// AllTransitionsHaveConditions would throw.
        /// </summary>
        public void Dispose()
        {
            Transitions.Clear();
            Transitions = null;

            innerStateMachine = null;
        }
    }
}
