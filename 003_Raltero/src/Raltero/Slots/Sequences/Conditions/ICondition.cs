/*
 * A check that reports whether it is met, used to gate tasks in conditional sequences.
 */
namespace Raltero.Slots.Sequences.Conditions {
    public interface ICondition {
        bool isMet();
    }
}
