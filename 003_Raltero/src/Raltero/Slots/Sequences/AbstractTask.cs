/*
 * Base for tasks: subclasses implement Execute and call Complete, which raises Completed with the
 * task if anyone subscribed.
 */
using System;

namespace Raltero.Slots.Sequences
{
    public abstract class AbstractTask : ITask
    {
        public string Name { get; set; }
        public event Action<ITask> Completed;

        public abstract void Execute();

        protected virtual void Complete()
        {
            if (Completed != null)
                Completed(this);
        }
    }
}
