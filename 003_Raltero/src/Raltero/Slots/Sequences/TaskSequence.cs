/*
 * Runs tasks as a graph of successors. AddTask registers a task to start when another finishes, or
 * when a shared start sentinel fires. Execute starts the sentinel's successors, and each
 * completion starts that task's successors. The sequence completes once a finished task has no
 * successors and nothing else is running. Abort runs an optional abort task and aborts running
 * abortable tasks. Abortable tasks reached later are marked complete without running, while
 * non-abortable ones still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Logging;
using UnityEngine;

namespace Raltero.Slots.Sequences
{
    public class TaskSequence : ITask, ISequence, IAbortable, IDisposable
    {
        public event Action<ITask> Completed;
        public int LastExecutionMiliseconds { get; private set; }
        /// <summary>
        /// Static and never executed; used only as a dictionary key, so one shared instance serves
        /// every sequence.
        /// </summary>
        protected static ITask STARTING_TASK = new EmptyTask();

        private float executionStartTimestamp;

        /// <summary>
        /// Predecessor to the tasks it starts. A task listed under two predecessors runs once for
        /// each of them, because there is no join.
        /// </summary>
        private Dictionary<ITask, List<ITask>> nextTaskMap = new Dictionary<ITask, List<ITask>>();
        private HashSet<ITask> runningTask = new HashSet<ITask>();
        protected List<ITask> executedTasks = new List<ITask>();
        private ITask executeOnAbort;

        /// <summary>
        /// Flattens nested sequences recursively into one set.
        /// </summary>
        public HashSet<ITask> GetRunningTasks()
        {
            HashSet<ITask> result = new HashSet<ITask>();
            result.UnionWith(this.runningTask);

            foreach (var task in this.runningTask)
            {
                if (task is TaskSequence)
                {
                    result.UnionWith(((TaskSequence)task).GetRunningTasks());
                }
            }

            return result;
        }
        
        /// <summary>
        /// Returns the live map, not a copy.
        /// </summary>
        public Dictionary<ITask, List<ITask>> GetAllTasks()
        {
            return this.nextTaskMap;
        }

        public List<ITask> GetExecutedTasks()
        {
            return this.executedTasks;
        }

        public void Execute()
        {
            executionStartTimestamp = Time.realtimeSinceStartup;
            executedTasks.Clear();
            // With no tasks added, this completes synchronously right here.
            executeTaskAfter(STARTING_TASK);
        }

        public string Id { get; set; }

        public void AddTask(ITask task)
        {
            this.AddTask(task, STARTING_TASK);
        }

        /// <summary>
        /// The predecessor need not be added itself; tasks under one predecessor start in the order
        /// added.
        /// </summary>
        public void AddTask(ITask task, ITask after)
        {
            if (!this.nextTaskMap.ContainsKey(after))
            {
                this.nextTaskMap[after] = new List<ITask>();
            }

            this.nextTaskMap[after].Add(task);
        }

        public void ExecuteOnAbort(ITask task)
        {
            this.executeOnAbort = task;
        }

        /// <summary>
        /// Completion is checked only when a finished task has no successors. Example: A→B and C.
        /// Execute starts A and C; A finishing starts B; C finishing finds B still running and
        /// waits; B finishing empties the set and raises Completed.
        /// </summary>
        private void executeTaskAfter(ITask afterTask)
        {
            if (!this.nextTaskMap.ContainsKey(afterTask))
            {
                CompleteIfNoRunningTask();
                return;
            }

            // All siblings are added before any starts, so one that completes synchronously cannot
            // empty the set early and complete the sequence.
            this.runningTask.UnionWith(this.nextTaskMap[afterTask]);

            foreach (var task in this.nextTaskMap[afterTask])
            {
                this.ExecuteTask(task);
            }
        }

        protected virtual void ExecuteTask(ITask task)
        {
            Log.DEBUG("<color=magenta>[EXECUTE]</color> [S: {1}] T: <color=green>{0}</color> sequence aborted: {2}",
                task.GetType().Name, this.Id, this.aborted);

            // Skipped tasks are treated as completed, so their successors still run and the
            // sequence can still finish.
            if (this.aborted && task is IAbortable)
            {
                Log.DEBUG("<color=red>[EXECUTE_ABORTED]</color> [S: {1}] T: <color=green>{0}</color>",
                    task.GetType().Name, this.Id);
                this.onTaskCompleted(task);
                return;
            }

            // Subscribed before Execute, so a synchronous completion is caught.
            task.Completed += this.onTaskCompleted;
            task.Execute();
        }

        private void CompleteIfNoRunningTask()
        {
            if (runningTask.Count == 0)
            {
                // Reset so the sequence can run normally again after an abort.
                aborted = false;
                // Elapsed real time floored to milliseconds; for example, 1.2345 s gives 1234.
                LastExecutionMiliseconds = Mathf.FloorToInt((Time.realtimeSinceStartup - executionStartTimestamp) * 1000f);
                Completed ?.Invoke(this);
            }
        }

        /// <summary>
        /// Record, unsubscribe and remove the task, then start its successors, so the running set
        /// is correct when completion is checked.
        /// </summary>
        protected void onTaskCompleted(ITask task)
        {
            Log.DEBUG("<color=cyan>[COMPLETED]</color> [S: {1}] T: <color=green>{0}</color>",
                task.GetType().Name, this.GetType().Name);

            this.executedTasks.Add(task);
            task.Completed -= this.onTaskCompleted;
            this.runningTask.Remove(task);
            this.executeTaskAfter(task);
        }

        protected bool aborted = false;

        public void Abort()
        {
            this.aborted = true;

            if (executeOnAbort != null)
            {
                // Run without subscribing, so its completion does not affect this sequence.
                executeOnAbort.Execute();
            }

            // ToList copies the set first, because an abort that completes synchronously removes
            // tasks from runningTask, and changing a HashSet while enumerating it throws.
            foreach (var task in this.runningTask.Where(task => task is IAbortable).ToList())
            {
                ((IAbortable)task).Abort();
            }
        }

        public virtual void Dispose()
        {
            executeOnAbort = null;
            Completed = null;
            foreach (var task in this.runningTask)
            {
                // Unsubscribed before Abort, so completions raised by aborting do not change
                // runningTask during this loop.
                task.Completed -= this.onTaskCompleted;
                if (task is IAbortable)
                {
                    ((IAbortable)task).Abort();
                }
            }

            this.runningTask.Clear();
            // Collections are nulled, so any later call on this sequence throws
            // NullReferenceException.
            this.runningTask = null;

            this.nextTaskMap.Clear();
            this.nextTaskMap = null;

            this.executedTasks.Clear();
            this.executedTasks = null;
        }
    }
}
