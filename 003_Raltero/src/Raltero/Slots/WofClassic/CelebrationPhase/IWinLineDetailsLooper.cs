/*
 * Loops win line details from a VO with an onComplete callback; StopLooping ends the loop.
 */
using System;

namespace Raltero.Slots.WofClassic.CelebrationPhase {
    public interface IWinLineDetailsLooper {
        void StartLooping( WinLinesDetailsVO winLinesDetailsVo, Action onComplete );
        void StopLooping();
    }
}
