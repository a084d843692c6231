/*
 * Delegate that starts a big win, taking a completeCallback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public delegate void StartBigWin(Action completeCallback);
}
