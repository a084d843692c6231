/*
 * Raises events to show a long win amount, clear it, and show or hide the good luck image.
 */
namespace Raltero.Slots.Keypad.BaseGame.Win {
    using System;

    public interface IWinBoxPM {

        event Action<long> OnShowWinAmount;

        event Action OnClearWinAmount;

        event Action OnShowGoodLuckImage;

        event Action OnHideGoodLuckImage;
    }
}
