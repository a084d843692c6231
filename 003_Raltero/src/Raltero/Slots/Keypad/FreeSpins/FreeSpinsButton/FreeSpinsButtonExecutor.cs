/*
 * Two parameterless delegates for the start of a free spin and the start of the win presentation.
 */
namespace Raltero.Slots.Keypad.Freespins.FreeSpinsButton {
    public delegate void FreeSpinsNotifySpinStart();

    public delegate void FreeSpinsNotifyWinPresentationStart();
}
