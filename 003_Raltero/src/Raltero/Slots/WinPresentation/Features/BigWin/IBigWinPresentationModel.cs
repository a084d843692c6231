/*
 * Two-way big win channel: events push out animation requests, count-up values, tier changes, skip
 * and skip enabling or disabling, while the methods report animation ends, change skip state and
 * register callbacks for tap-to-skip or count-up completion.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.BigWin {
    public interface IBigWinPresentationModel {
        event Action AnimationRequested;
        event Action<long> ValueUpdated;
        event Action CountUpCompleted;
        event Action<int> TierChanged;
        event Action DisableSkipRequested;
        event Action EnableSkipRequested;
        event Action OnSkip;

        void NotifyAnimationCompleted();
        void NotifySkipAnimationCompleted();
        void RequestDisableSkip();
        void RequestEnableSkip();
        void Skip();
        void WaitForTapToSkip( Action completeCallback );
        void WaitForBigWinCountUpComplete( Action completeCallback );
        void SetSkipMode( bool forceSkipMode );
    }
}
