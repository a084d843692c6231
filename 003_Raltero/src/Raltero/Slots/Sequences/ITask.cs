/*
 * A unit of work that passes itself to Completed, so one handler can serve many tasks.
 */
using System;
namespace Raltero.Slots.Sequences {
    public interface ITask {
        event Action<ITask> Completed;
        void Execute();
    }
}
