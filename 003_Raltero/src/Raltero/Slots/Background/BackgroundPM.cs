/*
 * Maps a game state name to one of four background events: win, free-spins idle, free-spins win,
 * or idle for any other name. Sequence tasks call SetAnimationTrigger through the executor
 * interface, while views subscribe to the events through the presentation interface, so both share
 * the single bound instance.
 */
using Raltero.Slots.GameStates;
using System;

namespace Raltero.Slots.Background
{
    public class BackgroundPM : IBackgroundPM, IBackgroundExecutor, IDisposable
    {
        public event Action OnIdleEventTriggered;

        public event Action OnWinEventTriggered;

        public event Action OnRespinEventTriggered;

        public event Action OnRespinWinEventTriggered;

        public void SetAnimationTrigger(string trigger)
        {
            // Both sides are lowercased, so "Win" and "WIN" match alike; the first match raises
            // its event and returns.
            if (trigger.ToLower().Equals(GameStateName.WIN.ToLower()))
            {
                OnWinEventTriggered?.Invoke();
                return;
            }

            if (trigger.ToLower().Equals(GameStateName.FREESPINS_IDLE.ToLower()))
            {
                OnRespinEventTriggered?.Invoke();
                return;
            }

            if (trigger.ToLower().Equals(GameStateName.FREESPINS_WIN.ToLower()))
            {
                OnRespinWinEventTriggered?.Invoke();
                return;
            }

            // Any name that matched none of the checks above, such as an idle state or an unknown
            // state, falls back to the idle event.
            OnIdleEventTriggered?.Invoke();
        }

        public void Dispose()
        {
            // Clearing every handler means triggers set after disposal raise nothing.
            OnIdleEventTriggered = null;
            OnWinEventTriggered = null;
            OnRespinEventTriggered = null;
            OnRespinWinEventTriggered = null;
        }
    }
}
