/*
 * Parameterless delegates naming keypad enable, disable and hide actions, plus
 * FreespinsTotalWinMode, which chooses between a single update and a count-up for the free spins
 * total win.
 */
namespace Raltero.Slots.Keypad {
    public delegate void DisableSkipButton();

    public delegate void DisableSpinButton();

    public delegate void DisableStopButton();

    public delegate void EnableSkipButton();

    public delegate void EnableSpinButton();

    public delegate void EnableStopButton();

    /// <summary>
    /// UPDATE_ONCE is 0 and COUNTUP is 1, so a field left at its default holds UPDATE_ONCE.
    /// </summary>
    public enum FreespinsTotalWinMode {
        UPDATE_ONCE,
        COUNTUP
    }

    public delegate void HideAutoSpinCounter();

    public delegate void HideSkipButton();

    public delegate void HideSpinButton();

    public delegate void HideStopButton();

    public delegate void HideWinPanel();
}
