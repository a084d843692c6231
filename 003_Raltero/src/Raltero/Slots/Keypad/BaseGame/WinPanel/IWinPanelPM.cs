/*
 * Raises a hide event, a show event with a bool, a total win with a float, and show and hide
 * events for the good luck and win label messages.
 */
namespace Raltero.Slots.Keypad.BaseGame.WinPanel {
    using System;

    public interface IWinPanelPM
    {
        event Action HideRequested;

        event Action<bool> ShowRequested;

        /// <summary>
        /// Total win arrives here as a float, while IWinBoxPM carries win amounts as a long.
        /// </summary>
        event Action<float> ShowTotalWinRequested;

        event Action ShowGoodLuckMessageRequested;

        event Action HideGoodLuckMessageRequested;

        event Action ShowWinLabelMessageRequested;

        event Action HideWinLabelMessageRequested;
    }
}
