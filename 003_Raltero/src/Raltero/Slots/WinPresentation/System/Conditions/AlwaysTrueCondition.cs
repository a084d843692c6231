/*
 * Condition whose isMet returns true on every call, so it always holds.
 */
namespace Raltero.Slots.WinPresentation.System.Conditions {

    using Raltero.Slots.Sequences.Conditions;


    public class AlwaysTrueCondition : ICondition {

        public bool isMet() {
            return true;
        }
    }
}
