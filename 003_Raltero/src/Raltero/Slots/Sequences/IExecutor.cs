/*
 * Starts work with Execute and raises Completed when it finishes.
 */
using System;
namespace Raltero.Slots.Sequences {
    public interface IExecutor {
        void Execute();
        event Action Completed;
    }
}
