/*
 * Reports win data for the current spin: the total, win lines before and after post-processing,
 * winning coordinates, the win as a multiple of the bet, the ways total, and tumbling and big-win
 * flags.
 */
using System;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace Raltero.Slots.Services.Providers {
    public interface IWinDataProvider {
        event Action WinDataUpdated;
        long TotalWin { get; set; }
        long SavedTotalWin { get; set; }
        bool HasBigWin { get; }
        bool TumblingOcurrs { get; }
        long AcummulatedTumblingWin { get; }
        long AnalyticsAccumulatedTumblingWin { get; }
        void ResetAnalyticsAccumulatedTumblingWin();
        WinLineVO[] GetWinLines();
        WinLineVO[] GetWinLinesBeforePostProcess();
        int GetWinLineCount();
        Vector2[] GetWinningCoordinates();
        bool HasWin();
        float GetWinAsMultipleOfBet();
        int GetWinWaysTotal();
    }

    /// <summary>
    /// Post-process step that receives the win lines and returns the array to use in their place.
    /// </summary>
    public delegate WinLineVO[] WinDataPostprocess(WinLineVO[] winLineVos);
}
