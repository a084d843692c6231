/*
 * Registers a callback for a named animator event, fired either on entry or on exit.
 */
using System;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
    public interface IMainAnimatorCustomEventsModel{
        void SubscribeToEventOnExit(string eventName, Action complete);

        void SubscribeToEventOnEntry(string eventName, Action complete);
    }
}
