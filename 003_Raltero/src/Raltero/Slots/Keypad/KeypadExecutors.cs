/*
 * Parameterless delegates naming the show actions for the auto-spin counter, the skip, spin and
 * stop buttons, and the win panel, the counterparts of the hide delegates in KeypadActions.
 */
namespace Raltero.Slots.Keypad {

    public delegate void ShowAutoSpinCounter();

    public delegate void ShowSkipButton();

    public delegate void ShowSpinButton();

    public delegate void ShowStopButton();

    public delegate void ShowWinPanel();
}
