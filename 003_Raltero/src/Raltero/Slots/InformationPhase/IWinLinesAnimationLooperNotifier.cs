/*
 * Raises WinlineShown carrying a WinLineVO, and WinlinesCompleted with no arguments.
 */
namespace Raltero.Slots.InformationPhase {
    using System;
    using Raltero.Slots.Services.SpinService.Data;

    public interface IWinLinesAnimationLooperNotifier
    {
        event Action<WinLineVO> WinlineShown;

        event Action WinlinesCompleted;
    }
}
