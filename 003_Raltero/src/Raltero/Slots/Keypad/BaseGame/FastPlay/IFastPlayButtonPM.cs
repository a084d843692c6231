/*
 * Toggles fast play and raises bool events for the fast play state and for the button's enabled
 * state.
 */
namespace Raltero.Slots.Keypad.BaseGame.FastPlay {
    using System;

    public interface IFastPlayButtonPM
    {
        void ToggleFastPlay();

        event Action<bool> FastPlayUpdated;

        event Action<bool> EnabledUpdated;
    }
}
