/*
 * Relays mode requests to subscribers as events: each Show method raises its event and does
 * nothing when no one is listening, and Dispose drops all subscribers.
 */
using System;

namespace Raltero.Slots.Keypad
{
    public class KeypadModeSelectorPM : IKeypadModeSelectorExecutor, IKeypadModeSelectorPM, IDisposable
    {
        public event Action BaseGameModeRequested;
        public event Action FreespinsModeRequested;

        public void ShowBaseGameMode()
        {
            BaseGameModeRequested?.Invoke();
        }

        public void ShowFreespinsMode()
        {
            FreespinsModeRequested?.Invoke();
        }

        public void Dispose()
        {
            BaseGameModeRequested = null;
            FreespinsModeRequested = null;
        }
    }
}
