/*
 * Extends TaskSequence so each task can carry a condition that is checked when the task's turn
 * comes. A met or absent condition runs the task normally; an unmet one skips the task but still
 * reports it as completed.
 */
using System.Collections.Generic;
using Raltero.Slots.Logging;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Sequences
{
    public class ConditionalTaskSequence : TaskSequence, IConditionalSequence
    {
        private Dictionary<ITask, ICondition> taskConditions = new Dictionary<ITask, ICondition>();
        public SerializableSequence SerializableSequence { get; set; }

        public Dictionary<ITask, ICondition> GetTaskConditions()
        {
            return taskConditions;
        }

        public void AddTask(ITask task, ICondition condition)
        {
            AddTask(task, STARTING_TASK, condition);
        }

        /// <summary>
        /// Adding the same task again replaces its stored condition, because the dictionary is
        /// keyed by task.
        /// </summary>
        public void AddTask(ITask task, ITask after, ICondition condition)
        {
            base.AddTask(task, after);
            taskConditions[task] = condition;
        }

        protected override void ExecuteTask(ITask task)
        {
            bool canExecute = true;
            // Tasks added through the base AddTask without a condition have no entry here, so they
            // always run.
            if (taskConditions.ContainsKey(task))
            {
                canExecute = taskConditions[task].isMet();
                Log.DEBUG("<color=yellow>[CONDITION]</color> {0} : <color=green>{1}</color>", taskConditions[task].GetType().Name, canExecute);
            }
            
            if (canExecute)
            {
                base.ExecuteTask(task);
            }
            else
            {
                // The skipped task goes through onTaskCompleted as if it had finished, and is then
                // removed from executedTasks, so afterwards it is not listed there.
                onTaskCompleted(task);
                executedTasks.Remove(task);
            }
        }

        public override void Dispose()
        {
            taskConditions.Clear();
            taskConditions = null;
            base.Dispose();
        }
    }
}
