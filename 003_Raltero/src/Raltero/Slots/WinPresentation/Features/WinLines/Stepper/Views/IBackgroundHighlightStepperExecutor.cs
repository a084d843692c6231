/*
 * Highlights the background for one win line per call from its VO, can be stopped, and raises
 * Completed.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
    public interface IBackgroundHighlightStepperExecutor
    {
        event Action Completed;
        void HighlightWinLine(BackgroundHighlightStepperVO vo);
        void Stop();
    }
}
