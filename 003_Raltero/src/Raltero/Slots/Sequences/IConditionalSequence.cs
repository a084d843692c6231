/*
 * A sequence whose tasks each carry a condition, added at the end or after a given task. The map
 * is keyed by task, so each task holds at most one condition.
 */
using System.Collections.Generic;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Sequences {
    public interface IConditionalSequence: ISequence {
        Dictionary<ITask,ICondition> GetTaskConditions();
        void AddTask(ITask task, ICondition condition);
        void AddTask( ITask task, ITask after, ICondition condition );
    }
}
