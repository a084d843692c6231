/*
 * Task that does nothing and raises Completed as soon as it is executed.
 */
using System;

namespace Raltero.Slots.Sequences
{
    public class EmptyTask : ITask
    {
        public event Action<ITask> Completed;

        public void Execute()
        {
            Completed(this);
        }
    }
}
