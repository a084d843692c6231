/*
 * Events requesting a line indicator for a BinaryWinlineVO or stopping it; no completion
 * notification exists here.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
    public interface ILineIndicatorStepperPresenter
    {
        event Action<BinaryWinlineVO> ShowLineIndicatorRequested;
        event Action StopLineIndicatorRequested;
    }
}
