/*
 * Condition whose isMet returns false on every call, so it never holds.
 */
namespace Raltero.Slots.WinPresentation.System.Conditions {
    using Raltero.Slots.Sequences.Conditions;

    public class AlwaysFalseCondition : ICondition {
        public bool isMet() {
            return false;
        }
    }
}
