/*
 * Task with no work: Execute raises Completed with itself, synchronously and at once.
 */
using System;
using Frame.Eventing.Impl;
using Frame.Logger;
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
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
