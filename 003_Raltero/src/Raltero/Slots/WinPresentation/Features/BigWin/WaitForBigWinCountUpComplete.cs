/*
 * Delegate that waits for the big win count-up to complete, taking a completeCallback.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public delegate void WaitForBigWinCountupComplete(Action completeCallback);
}
