/*
 * Tracks whether a win sequence is active, inactive or skipped. A skip request counts only while
 * active: it moves the state to skipped and raises SkipEvent, so repeated requests are ignored
 * until StartWinSequence runs again.
 */
using Raltero.Slots.WinSequence.Skip;

namespace Raltero.Slots.WinSequence
{
    using System;

    public class WinSequenceModel : IWinSequenceModel, IDisposable
    {
        private WinSequenceState _state;

        public void StartWinSequence()
        {
            _state = WinSequenceState.ACTIVE;
        }

        public void CompleteWinSequence()
        {
            _state = WinSequenceState.INACTIVE;
        }

        public void RequestSkipWinSequence(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            if (_state == WinSequenceState.ACTIVE)
            {
                _state = WinSequenceState.SKIPPED;
                SkipEvent?.Invoke(skipWinSequenceBehaviour);
            }
        }

        public void Dispose()
        {
            // Drops every SkipEvent subscriber so that none is invoked after disposal.
            SkipEvent = null;
        }

        public event Action<SkipWinSequenceBehaviour> SkipEvent;

        public bool IsSkipingNow => _state == WinSequenceState.SKIPPED;
    }
}
