/*
 * Takes a skip request and raises hide, show, disable and enable events, one for each method of
 * ISkipWinPresentationButtonExecutor.
 */
namespace Raltero.Slots.Keypad.BaseGame.SkipWinPresentation {
    using System;

    public interface ISkipWinPresentationButtonPM {

        void RequestSkipWinPresentation();

        event Action HideRequested;

        event Action ShowRequested;

        event Action DisableRequested;

        event Action EnableRequested;
    }
}
