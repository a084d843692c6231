/*
 * Pairs a condition check with the task sequence to run when that check passes.
 */
namespace Raltero.Slots.Sequences.Decisions {
    public interface IDecision {
        bool AreConditionsMet();
        ITask Sequence { get; }
    }
}
