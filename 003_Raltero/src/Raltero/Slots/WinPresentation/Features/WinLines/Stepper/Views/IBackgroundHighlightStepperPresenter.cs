/*
 * Asks a view through events to show a background highlight or to stop, and receives
 * NotifyCompleted back.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
    public interface IBackgroundHighlightStepperPresenter
    {
        event Action<BackgroundHighlightStepperVO> ShowHighlightRequested;
        event Action StopHighlightRequested;

        void NotifyCompleted();
    }
}
