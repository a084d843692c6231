/*
 * Runs a win presentation from a decision list: SetDecisionList supplies the decisions, Execute
 * runs them, and OnComplete signals the end; getters expose running, executed and all task
 * sequences.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Decisions;
using System;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.System {
    public interface IWinPresentationScheduler {
        event Action OnComplete;
        void Execute();
        void SetDecisionList( IDecisionList decisions );

        HashSet<ITask> GetRunningTasks();
        List<ITask> GetExecutedTasks();
        List<object> GetAllTaskSequences();
    }
}
