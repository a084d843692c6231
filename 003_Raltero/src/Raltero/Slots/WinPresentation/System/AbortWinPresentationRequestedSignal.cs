/*
 * A parameterless signal: calling Fire invokes every Action subscribed to Event, and does nothing
 * when no handler is attached.
 */
using System;

namespace Raltero.Slots.WinPresentation.System
{
    public class AbortWinPresentationRequestedSignal
    {
        public event Action Event;

        public void Fire()
        {
            Event?.Invoke();
        }
    }
}
