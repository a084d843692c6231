/*
 * Events for recognised gestures: a tap, four swipe directions, a curve with a float value, and
 * completion.
 */
using System;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public interface IGestureHandlerExecutor{
        event Action<float> OnCurve;
        event Action OnComplete;
        event Action OnTap;
        event Action OnSwipeDown;
        event Action OnSwipeLeft;
        event Action OnSwipeUp;
        event Action OnSwipeRight;
    }
}
