/*
 * Requests a win line with points, an extra Vector2 and a win amount, announces aborts, and
 * accepts completion.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines {
    public interface IWinLinesPM {
        event Action<Vector2[], Vector2, long> WinLineRequested;
        event Action WinLinesAborted;

        void NotifyWinLineCompleted();
    }
}
