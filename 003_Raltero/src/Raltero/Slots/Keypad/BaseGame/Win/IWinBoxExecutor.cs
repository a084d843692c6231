/*
 * Shows a long win amount, clears it, and shows or hides the good luck image. Two parameterless
 * delegates for the image actions carry SPKTask attributes.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Keypad.BaseGame.Win {

    /// <summary>
    /// The attribute text is a separate string literal, so renaming the delegate leaves this tag
    /// unchanged.
    /// </summary>
    [SPKTask("ShowGoodLuckImage")]
    public delegate void ShowGoodLuckImage();
    [SPKTask("HideGoodLuckImage")]
    public delegate void HideGoodLuckImage();

    public interface IWinBoxExecutor
    {
        void ShowWinAmount(long winAmount);

        void ClearWinAmount();

        void ShowGoodLuckImage();

        void HideGoodLuckImage();
    }
}
