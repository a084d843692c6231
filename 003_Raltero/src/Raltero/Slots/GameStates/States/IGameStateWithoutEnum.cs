/*
 * Same shape as IGameState, except that TriggerFired passes the state itself instead of an event
 * type. It also adds Abort, and Dispose through IDisposable.
 */
namespace Raltero.Slots.GameStates.States {
    using System;
    using System.Collections.Generic;
    using Raltero.Slots.Sequences;

    public interface IGameStateWithoutEnum : IDisposable {
        string Name { get; set; }

        HashSet<ITask> GetRunningTasks();

        List<ITask> GetExecutedTasks();

        void OnEntry();

        void OnExit();

        /// <summary>
        /// Handlers receive the firing state object, so one handler can serve many states and still
        /// tell them apart.
        /// </summary>
        event Action<IGameStateWithoutEnum> TriggerFired;

        List<object> GetAllTaskSequences();

        void Abort();
    }
}
