/*
 * TaskSequence that can attach a list of conditions to a task and checks them when that task's
 * turn comes. A task runs only if all of its conditions hold. Otherwise it goes to onTaskCompleted
 * without running and is removed from executedTasks. Tasks with no conditions run as usual.
 */
using System.Collections.Generic;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.Orchestration
{
    public class ConditionalTaskSequence : TaskSequence, IConditionalSequence
    {
        public SerializableSequence SerializableSequence { get; set; }

        private Dictionary<ITask, List<ICondition>> taskConditions = new Dictionary<ITask, List<ICondition>>();

        public Dictionary<ITask, List<ICondition>> GetTaskConditions()
        {
            return taskConditions;
        }

        /// <summary>
        /// With no after task given, the task is placed after STARTING_TASK.
        /// </summary>
        public void AddTask(ITask task, ICondition condition)
        {
            AddTask(task, STARTING_TASK, condition);
        }

        public void AddTask(ITask task, List<ICondition> conditions)
        {
            AddTask(task, STARTING_TASK, conditions);
        }

        public void AddTask(ITask task, ITask after, ICondition condition)
        {
            base.AddTask(task, after);
            // Replaces any conditions registered earlier for the same task.
            taskConditions[task] = new List<ICondition> { condition };
        }

        public void AddTask(ITask task, ITask after, List<ICondition> conditions)
        {

            base.AddTask(task, after);
            taskConditions[task] = conditions;
        }

        override protected void ExecuteTask(ITask task)
        {
            // Every condition is evaluated, even after one fails, because &= does not
            // short-circuit. For example, true, false, true ends as false, and all three isMet
            // calls still happen.
            bool canExecute = true;

            if (taskConditions.ContainsKey(task))
                foreach (var condition in taskConditions[task])
                {
                    canExecute &= condition.isMet();
                }

            if (canExecute)
            {
                base.ExecuteTask(task);
            }
            else
            {
                // The skipped task is passed to onTaskCompleted without running, then removed from
                // executedTasks.
                onTaskCompleted(task);
                executedTasks.Remove(task);
            }


        }

    }
}
