/*
 * Picks the task sequence to run from its decisions and lists all sequences as plain objects.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Sequences.Decisions {
    public interface IDecisionList {
        ITask SequenceToExecute();
        List<object> GetAllSequences();
    }
}
