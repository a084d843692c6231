/*
 * Loops win line details from a VO with an onComplete callback; StopLooping ends the loop.
 */
using System;

namespace Raltero.Slots.Wof10x.CelebrationPhase {
    public interface Wof2x4xIWinLineDetailsLooper {
        void StartLooping( Wof2x4xWinLinesDetailsVO winLinesDetailsVo, Action onComplete );
        void StopLooping();
    }
}
