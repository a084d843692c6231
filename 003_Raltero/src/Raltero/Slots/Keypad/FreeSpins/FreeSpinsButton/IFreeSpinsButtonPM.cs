/*
 * SpinStarted and WinPresentationStarted take notices, paired with the events OnSpinStarted and
 * OnWinPresentationStarted.
 */
namespace Raltero.Slots.Keypad.Freespins.FreeSpinsButton {
    using System;

    public interface IFreeSpinsButtonPM {
        event Action OnSpinStarted;
        event Action OnWinPresentationStarted;
        void SpinStarted();
        void WinPresentationStarted();
    }
}
