/*
 * A disposable named state with entry and exit hooks and events for a fired trigger and for exit.
 * It returns running tasks as a set and executed tasks as a list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Orchestration.StateMachine
{
    public interface IGameState : IDisposable
    {
        event Action<IGameState> TriggerFired;
        event Action<IGameState> StateExited;

        string Name { get; }
        bool TransitionOnSequenceCompleted { get; }

        void OnEntry();
        void OnExit();

        HashSet<ITask> GetRunningTasks();
        List<ITask> GetExecutedTasks();
    }
}
