/*
 * Editor asset listing the game states of a state machine. Dispose disposes each state, then
 * clears the list and sets it to null, so afterwards the asset holds no list at all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [CreateAssetMenu(fileName = "NewStateMachine", menuName = "Slot Production Kit/State machine", order = 1)]
    public class SerializableStateMachine : ScriptableObject, IDisposable
    {
        public List<SerializableGameState> States = new List<SerializableGameState>();

        public void Dispose()
        {
            foreach (var state in States)
            {
                state.Dispose();
            }
            States.Clear();
            States = null;
        }
    }
}
