/*
 * Runs work through Execute and raises a parameterless Completed event.
 */
using System;

namespace Frame.Orchestration
{
    public interface IExecutor
    {
        void Execute();
        event Action Completed;
    }
}
