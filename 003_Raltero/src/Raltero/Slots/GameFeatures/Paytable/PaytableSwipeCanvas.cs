using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
    /// <summary>
    /// Turns left and right swipes into paytable page changes, listening only while the paytable is
    /// open.
    /// </summary>
    public class PaytableSwipeCanvas: MonoBehaviour
    {
        private IPaytablePM paytablePM;

        private IPaytableExecutor paytableExecutor;

        private TKSwipeRecognizer swipeRecognizer;

        [Inject]
        public void Init(IPaytablePM paytablePM, IPaytableExecutor paytableExecutor)
        {
            this.paytableExecutor = paytableExecutor;
            this.paytablePM = paytablePM;

            // The recognizer is added to TouchKit once, but its handler is attached only on open
            // and detached on close, so swipes elsewhere in the game are ignored.
            swipeRecognizer = new TKSwipeRecognizer();

            TouchKit.addGestureRecognizer(swipeRecognizer);

            paytablePM.OnShowPaytableRequested += RegisterGestureListeners;
            paytablePM.OnClosePaytableRequested += UnregisterGestureListeners;
        }

        private void OnDestroy()
        {
            // Detaching a handler that is not attached is harmless, so this is fine whether or not
            // the paytable is open.
            UnregisterGestureListeners();
            paytablePM.OnShowPaytableRequested -= RegisterGestureListeners;
            paytablePM.OnClosePaytableRequested -= UnregisterGestureListeners;
            TouchKit.removeGestureRecognizer(swipeRecognizer);
        }

        /// <summary>
        /// Registers all the gesture listeners.
        /// </summary>
        private void RegisterGestureListeners()
        {
            swipeRecognizer.gestureRecognizedEvent += OnGesture;
        }

        /// <summary>
        /// Unregisters all the gesture listeners.
        /// </summary>
        private void UnregisterGestureListeners()
        {
            swipeRecognizer.gestureRecognizedEvent -= OnGesture;
        }

        /// <summary>
        /// Triggered whenever a gesture has been recognized. We need to call back into the
        /// game in this method to handle the gesture and update the game state.
        /// </summary>
        /// <param name="gesture">The gesture that was recognised from the touch input.</param>
        private void OnGesture(TKSwipeRecognizer gesture)
        {
            if ((gesture.completedSwipeDirection & TKSwipeDirection.Left) != 0 ||
                (gesture.completedSwipeDirection & TKSwipeDirection.UpLeft) != 0 ||
                (gesture.completedSwipeDirection & TKSwipeDirection.DownLeft) != 0)
            {
                paytableExecutor.PageForward();
            }

            // Both checks run, so a swipe direction holding left and right bits would page both
            // ways.
            if ((gesture.completedSwipeDirection & TKSwipeDirection.Right) != 0 ||
                (gesture.completedSwipeDirection & TKSwipeDirection.UpRight) != 0 ||
                (gesture.completedSwipeDirection & TKSwipeDirection.DownRight) != 0)
            {
                paytableExecutor.PageBackward();
            }
        }
    
    }
}
