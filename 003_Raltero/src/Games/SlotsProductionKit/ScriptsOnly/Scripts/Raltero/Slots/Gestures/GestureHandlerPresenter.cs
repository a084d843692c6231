/*
 * Event hub between the touch view and sequence tasks. GestureHandlerView calls the Notify
 * methods, and each one raises the matching event only if something is subscribed; a gesture with
 * no listener is dropped. Tasks such as WaitForUserTapTask subscribe through
 * IGestureHandlerExecutor.
 */
using System;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public class GestureHandlerPresenter : IGestureHandlerExecutor, IGestureHandlerPresenter, IDisposable
    {
        public event Action OnTap;
        public event Action OnSwipeDown;
        public event Action OnSwipeLeft;
        public event Action OnSwipeUp;
        public event Action OnSwipeRight;
        public event Action<float> OnCurve;
        public event Action OnComplete;

        public void NotifyUserTap()
        {
            // The null check is needed because invoking an event that has no subscribers throws
            // NullReferenceException.
            if (OnTap != null)
            {
                OnTap();
            }
        }

        public void NotifyUserSwipeDown()
        {
            if (OnSwipeDown != null)
            {
                OnSwipeDown();
            }
        }

        /// <summary>
        /// Clears all gesture listeners without raising any event.
        /// </summary>
        public void Dispose()
        {
            OnTap = null;
            OnSwipeDown = null;
            OnSwipeLeft = null;
            OnSwipeUp = null;
            OnSwipeRight = null;
            OnCurve = null;
            OnComplete = null;
        }

        public void NotifyUserSwipeRight()
        {
            if (OnSwipeRight != null)
            {
                OnSwipeRight();
            }
        }

        public void NotifyUserSwipeLeft()
        {
            if (OnSwipeLeft != null)
            {
                OnSwipeLeft();
            }
        }

        public void NotifyUserSwipeUp()
        {
            if (OnSwipeUp != null)
            {
                OnSwipeUp();
            }
        }

        public void NotifyUserCurve(float deltaRotation)
        {
            if (OnCurve != null)
            {
                // deltaRotation is passed on unchanged from the curve recognizer.
                OnCurve(deltaRotation);
            }
        }

        public void NotifyGestureCompleted()
        {
            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }
};
