/*
 * Internal win sequence states: inactive, active or skipped.
 */
namespace Raltero.Slots.WinSequence {
    internal enum WinSequenceState {
        INACTIVE,
        ACTIVE,
        SKIPPED
    }
}
