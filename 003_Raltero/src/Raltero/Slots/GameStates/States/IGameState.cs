/*
 * Describes a game state with a settable Name, entry and exit hooks, its running and executed
 * tasks, and its task sequences as plain objects. TriggerFired carries a GameFlowFSM.EventType.
 */
namespace Raltero.Slots.GameStates.States {
    using System;
    using System.Collections.Generic;
    using Raltero.Slots.Sequences;

    public interface IGameState {
        string Name { get; set; }

        HashSet<ITask> GetRunningTasks();

        List<ITask> GetExecutedTasks();

        void OnEntry();

        void OnExit();

        event Action<GameFlowFSM.EventType> TriggerFired;

        List<object> GetAllTaskSequences();
    }
}
