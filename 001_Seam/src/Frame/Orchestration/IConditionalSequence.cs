/*
 * An ISequence whose tasks each carry one or more ICondition and may be placed after another task.
 * GetTaskConditions returns the map from each task to its conditions.
 */
using System.Collections.Generic;

namespace Frame.Orchestration
{
    public interface IConditionalSequence : ISequence
    {
        Dictionary<ITask, List<ICondition>> GetTaskConditions();
        void AddTask(ITask task, ICondition condition);
        void AddTask(ITask task, ITask after, ICondition condition);
        void AddTask(ITask task, List<ICondition> conditions);
        void AddTask(ITask task, ITask after, List<ICondition> conditions);
    }
}
