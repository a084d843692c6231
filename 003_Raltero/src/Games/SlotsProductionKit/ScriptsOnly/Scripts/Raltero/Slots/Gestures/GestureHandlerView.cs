/*
 * MonoBehaviour that registers TouchKit tap, swipe and curve recognizers when Zenject injects it.
 * It forwards what they recognize to the gesture presenter as plain Notify calls, and removes the
 * recognizers again when destroyed.
 */
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public class GestureHandlerView : UnityEngine.MonoBehaviour
    {
        private TKSwipeRecognizer _swipeRecognizer;
        private TKTapRecognizer _tapRecognizer;
        private TKCurveRecognizer _curveRecognizer;
        public IGestureHandlerPresenter _gestureHandlerPresenter;

        [Inject]
        public void Init(IGestureHandlerPresenter gestureHandlerPresenter)
        {
            _gestureHandlerPresenter = gestureHandlerPresenter;
            _swipeRecognizer = new TKSwipeRecognizer();
            _tapRecognizer = new TKTapRecognizer();
            _curveRecognizer = new TKCurveRecognizer();
            _curveRecognizer.reportRotationStep = 5;
            
            _tapRecognizer.gestureRecognizedEvent += OnTap;
            _swipeRecognizer.gestureRecognizedEvent += OnSwipe;
            _curveRecognizer.gestureRecognizedEvent += OnCurve;
            _curveRecognizer.gestureCompleteEvent += OnComplete;

            // Registration happens in the injected Init, so gestures are recognized as soon as
            // injection has run.
            TouchKit.addGestureRecognizer(_swipeRecognizer);
            TouchKit.addGestureRecognizer(_tapRecognizer);
            TouchKit.addGestureRecognizer(_curveRecognizer);
        }

        private void OnTap(TKTapRecognizer tap)
        {
            _gestureHandlerPresenter.NotifyUserTap();
        }

        private void OnSwipe(TKSwipeRecognizer swipe)
        {
            // completedSwipeDirection is tested as a flag set, so one swipe can match two
            // directions. For example, Down plus Left gives NotifyUserSwipeDown followed by
            // NotifyUserSwipeLeft, checked in Down, Left, Right, Up order.
            if ((swipe.completedSwipeDirection & TKSwipeDirection.Down) != 0)
            {
                _gestureHandlerPresenter.NotifyUserSwipeDown();
            }

            if ((swipe.completedSwipeDirection & TKSwipeDirection.Left) != 0)
            {
                _gestureHandlerPresenter.NotifyUserSwipeLeft();
            }

            if ((swipe.completedSwipeDirection & TKSwipeDirection.Right) != 0)
            {
                _gestureHandlerPresenter.NotifyUserSwipeRight();
            }

            if ((swipe.completedSwipeDirection & TKSwipeDirection.Up) != 0)
            {
                _gestureHandlerPresenter.NotifyUserSwipeUp();
            }
        }

        private void OnCurve(TKCurveRecognizer curve)
        {
            _gestureHandlerPresenter.NotifyUserCurve(curve.deltaRotation);
        }

        /// <summary>
        /// Only the curve recognizer's complete event is hooked up, so NotifyGestureCompleted marks
        /// the end of a curve gesture.
        /// </summary>
        private void OnComplete(TKAbstractGestureRecognizer recognizer)
        {
            _gestureHandlerPresenter.NotifyGestureCompleted();
        }

        void OnDestroy()
        {
            // Unregistering stops TouchKit from calling handlers on a destroyed view. The
            // presenter's own event subscribers are left untouched.
            TouchKit.removeGestureRecognizer(_swipeRecognizer);
            TouchKit.removeGestureRecognizer(_tapRecognizer);
            TouchKit.removeGestureRecognizer(_curveRecognizer);
        }

    }
}
