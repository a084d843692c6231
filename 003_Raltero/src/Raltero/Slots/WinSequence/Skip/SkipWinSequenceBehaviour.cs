/*
 * A skip either waits for the running animation or takes effect instantly.
 */
namespace Raltero.Slots.WinSequence.Skip {
    public enum SkipWinSequenceBehaviour
    {
        WaitForAnimation,
        InstantSkip
    }
}
