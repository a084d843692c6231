/*
 * Win lines loop channel: events request animating normal or bonus outro win lines, announce the
 * start with win and ways, or stop, while the methods report start and completion.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines {
    public interface IWinLinesLoopPM {
        event Action<AnimateWinLineRequestedVO> AnimateWinLineRequested;
        event Action<AnimateWinLineRequestedVO> AnimateBonusOutroWinLineRequested;

        event Action<long, int> WinLinesStarted;
        event Action StopAnimateWinLines;

        void NotifyWinLineStarted( long win, int ways );
        void NotifyCompleted();
    }
}
