/*
 * NotifyPayline publishes a payline's id, color offset and win, in that order, matching
 * PaylineHighlighted's arguments.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines {
    public interface IPaylinesHighlightNotifier {
        event Action<int, float, long> PaylineHighlighted;
        void NotifyPayline( int paylineId, float colorOffset, long win );
    }
}
