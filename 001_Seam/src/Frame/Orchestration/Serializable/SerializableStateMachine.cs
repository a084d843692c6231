/*
 * An asset created from the editor menu that holds the serialized game states. Dispose disposes
 * each state, then clears the list and sets it to null, so any later use of States finds null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    [CreateAssetMenu(fileName = "NewStateMachine", menuName = "Frame/State machine", order = 1)]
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
