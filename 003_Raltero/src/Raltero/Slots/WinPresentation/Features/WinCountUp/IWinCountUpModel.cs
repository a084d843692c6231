/*
 * Holds the settable current count-up win amount, with events for amount updates and for
 * completion, plus Complete.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp {
    public interface IWinCountUpModel {
        event Action CurrentCountUpWinAmountUpdated;
        event Action CountUpComplete;
        long CurrentCountUpWinAmount { get; set; }
        void Complete();
    }
}
