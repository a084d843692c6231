/*
 * Loops over a list of converted win highlight entries; Stop ends the loop and StopCompleted
 * reports that stopping finished.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils
{
    public interface IWinHighlightStepperLooper
    {
        event Action StopCompleted;
        void Start(List<WinHighlightStepperLooperVO> convertedWinline);
        void Stop();
    }
}
