/*
 * An executable unit whose Completed event passes the task itself.
 */
using System;
using UnityEngine;

namespace Frame.Orchestration
{
    public interface ITask
    {
        event Action<ITask> Completed;
        void Execute();
    }
}
