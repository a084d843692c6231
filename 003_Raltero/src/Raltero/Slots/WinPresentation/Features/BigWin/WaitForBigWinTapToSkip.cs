/*
 * Delegate that waits for a tap to skip the big win, taking a completeCallback.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public delegate void WaitForBigWinTapToSkip(Action completeCallback);
}
