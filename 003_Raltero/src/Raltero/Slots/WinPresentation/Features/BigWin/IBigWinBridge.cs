/*
 * Starts a big win either event-style, reported through BigWinCompleted, or with a completion
 * callback.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.BigWin {
    public interface IBigWinBridge {
        event Action BigWinCompleted;
        void Start();
        void StartForDelegate(Action completeCallback);
    }
}
