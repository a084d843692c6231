/*
 * Loops win line animations from a details VO, raising events as each line is called and completed
 * and when all lines finish, plus an onComplete callback; StopLooping ends it.
 */
using Raltero.Slots.Services.SpinService.Data;
using System;

namespace Raltero.Slots.Wof3d.InformationPhase.Looper {
    public interface IWof3dWinLinesAnimationLooper {
        event Action<WinLineVO> OnWinLineCalled;
        event Action<WinLineVO> OnWinLineCompleted;
        event Action OnWinLinesCompleted;
        void StartLooping( Wof3dWinLinesDetailsVO winLinesDetailsVo, Action onComplete );

        void StopLooping();
    }
}
