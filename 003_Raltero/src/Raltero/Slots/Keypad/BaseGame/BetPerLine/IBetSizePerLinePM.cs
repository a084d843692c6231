/*
 * Exposes whether the bet size can go up or down and takes increase and decrease requests. Raises
 * an int bet size to show and a disable request.
 */
namespace Raltero.Slots.Keypad.BaseGame.BetPerLine {
    using System;

    public interface IBetSizePerLinePM {
        bool CanIncrease { get; }
        bool CanDecrease { get; }

        event Action<int> ShowBetSizeRequested;

        event Action DisableRequested;

        void IncreaseBetSize();

        void DecreaseBetSize();
    }
}
