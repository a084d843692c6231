/*
 * Notify calls, one for each gesture kind plus the curve rotation delta and completion; each one
 * pairs by name with an event on IGestureHandlerExecutor.
 */
namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public interface IGestureHandlerPresenter
    {
        void NotifyUserTap();

        void NotifyUserSwipeDown();

        void NotifyUserSwipeRight();

        void NotifyUserSwipeLeft();

        void NotifyUserSwipeUp();

        void NotifyUserCurve(float deltaRotation);

        void NotifyGestureCompleted();
    }
}
