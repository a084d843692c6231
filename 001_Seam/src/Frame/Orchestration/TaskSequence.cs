/*
 * Runs tasks as a dependency graph: nextTaskMap lists, for each task, the tasks that start once it
 * completes, with the shared STARTING_TASK sentinel as the root. Execute starts the root's
 * successors, each completion starts that task's successors, and the sequence raises Completed
 * when no task is left running. Abort marks the run, aborts running abortable tasks and skips
 * abortable tasks that have not started, while non-abortable ones still run. An optional task runs
 * at the end of an aborted run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Frame.Utils;
using UnityEngine;

namespace Frame.Orchestration
{
    public class TaskSequence : ITask, ISequence, IAbortable
    {
        public event Action<ITask> Completed = a => { };
        /// <summary>
        /// Keys are predecessor tasks; a task added under two predecessors is started again after
        /// each of them completes.
        /// </summary>
        private Dictionary<ITask, List<ITask>> nextTaskMap = new Dictionary<ITask, List<ITask>>();
        private HashSet<ITask> runningTasks = new HashSet<ITask>();
        protected List<ITask> executedTasks = new List<ITask>();
        public int LastExecutionMiliseconds { get; private set; }
        private float executionStartTimestamp;
        private ITask executeOnAbort;

        protected bool aborted;

        /// <summary>
        /// Static, so every sequence uses the same sentinel object as its root key; it is only used
        /// as a key and is never executed.
        /// </summary>
        protected static ITask STARTING_TASK = new EmptyTask();

        public HashSet<ITask> GetRunningTasks()
        {
            HashSet<ITask> tasks = new HashSet<ITask>();            
            tasks.UnionWith(runningTasks);

            // Nested sequences contribute their own running tasks recursively, so the result
            // covers the whole tree.
            foreach (var runningTask in runningTasks)
            {
                if (runningTask is TaskSequence)
                {
                    tasks.UnionWith(((TaskSequence) runningTask).GetRunningTasks());
                }
            }

            return tasks;
        }

        public Dictionary<ITask, List<ITask>> GetAllTasks()
        {
            return nextTaskMap;
        }

        public List<ITask> GetExecutedTasks()
        {
            return executedTasks;
        }

        public void Execute()
        {
            executionStartTimestamp = Time.realtimeSinceStartup;
            aborted = false;
            // Clearing the per-run state lets the same sequence run again; a sequence with no
            // tasks completes inside this call.
            executedTasks.Clear();
            runningTasks.Clear();            
            executeTaskAfter(STARTING_TASK);
        }

        public string Id { get; set; }

        public void AddTask(ITask task)
        {
            AddTask(task, STARTING_TASK);
        }

        public void AddTask(ITask task, ITask after)
        {
            if (!nextTaskMap.ContainsKey(after))
            {
                nextTaskMap[after] = new List<ITask>();
            }

            nextTaskMap[after].Add(task);
        }

        public void ExecuteOnAbort(ITask task)
        {
            executeOnAbort = task;
        }

        private void executeTaskAfter(ITask afterTask)
        {
            if (!nextTaskMap.ContainsKey(afterTask))
            {
                CompleteIfNoRunningTask();
                return;
            }
            
            // All successors are marked running before any of them starts, so a sibling that
            // completes synchronously cannot find the set empty and complete the sequence early.
            runningTasks.UnionWith(nextTaskMap[afterTask]);
            foreach (var taskToExecute in nextTaskMap[afterTask])
            {
                ExecuteTask(taskToExecute);
            }
        }

        protected virtual void ExecuteTask(ITask task)
        {
            // After Abort, abortable tasks are treated as completed without running, so their
            // successors still get scheduled.
            if (aborted && task is IAbortable)
            {
                onTaskCompleted(task);
                return;
            }
            
            task.Completed += onTaskCompleted;
            task.Execute();      
        }

        private void CompleteIfNoRunningTask()
        {
            if (runningTasks.Count == 0)
            {
                // Example: a run that started at 12.0 s and finished at 12.2507 s gives
                // floor(250.7) = 250 ms.
                LastExecutionMiliseconds = Mathf.FloorToInt((Time.realtimeSinceStartup - executionStartTimestamp) * 1000);
                
                if (aborted && executeOnAbort != null)
                {
                    // The abort task is started, but Completed is raised without waiting for it to
                    // complete.
                    executeOnAbort.Execute();
                }
                
                aborted = false;                
                Completed?.Invoke(this);
            }
        }

        protected void onTaskCompleted(ITask task)
        {
            // The task leaves the running set before its successors are scheduled, so the last
            // leaf to complete empties the set and finishes the sequence.
            executedTasks.Add(task);
            task.Completed -= onTaskCompleted;
            runningTasks.Remove(task);
            executeTaskAfter(task);
        }

        public void Abort()
        {
            aborted = true;

            // ToList snapshots the set, because an abort that completes synchronously removes
            // entries from runningTasks during the loop.
            foreach (var task in runningTasks.Where(task => task is IAbortable).ToList())
            {
                ((IAbortable)task).Abort();
            }
        }
        
        public string GetSequenceTree(int tabLevel = 0)
        {
            var tree = new StringBuilder();
            
            string indent = "";
            for (int i = 0; i < tabLevel; i++)
            {
                indent += "\t";
            }

            tree.Append(indent);
            tree.Append("SEQUENCE ");
            tree.Append(Id);
            tree.Append(" {\n");
            tree.Append(GetTaskTree(STARTING_TASK, tabLevel + 1));
            tree.Append(indent);
            tree.Append("}\n");
           
            return tree.ToString();
        }

        private string GetTaskTree(ITask task, int tabLevel)
        {
            StringBuilder tree = new StringBuilder();

            string indent = "";
            for (int i = 0; i < tabLevel; i++)
            {
                indent += "\t";
            }

            if (task is TaskSequence)
            {
                tree.Append(((TaskSequence)task).GetSequenceTree(tabLevel));
            }
            else if (task != STARTING_TASK)
            {
                tree.Append(indent);
                tree.Append(task.GetType().Name);
                tree.Append("\n");
            }
            else
            {
                // The sentinel prints nothing, and its level is lowered so that its successors
                // print at the level passed in.
                tabLevel--;
            }
            
            
            if (nextTaskMap.ContainsKey(task))
            {
                tabLevel = tabLevel + 1;
                foreach (var afterTask in nextTaskMap[task])
                {
                    tree.Append(GetTaskTree(afterTask, tabLevel));
                }
            }
            
            
            return tree.ToString();
        }
    }
}
