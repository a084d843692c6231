/*
 * Starts and completes a win sequence; skip requests carry a SkipWinSequenceBehaviour, SkipEvent
 * carries the same type, and IsSkipingNow reports whether skipping is under way.
 */
using Raltero.Slots.WinSequence.Skip;
using System;

namespace Raltero.Slots.WinSequence {
    public interface IWinSequenceModel {
        event Action<SkipWinSequenceBehaviour> SkipEvent;
        void StartWinSequence();
        void CompleteWinSequence();
        void RequestSkipWinSequence( SkipWinSequenceBehaviour skipWinSequenceBehaviour );
        bool IsSkipingNow { get; }
    }
}
