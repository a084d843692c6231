/*
 * Sequence task that waits for the first of the configured gestures. Execute attaches one handler
 * to each listed gesture's event. Whichever event fires first completes the task, and the handler
 * then detaches from all five events.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    [SPKTask("WaitForUserGesture", Description = "Waits for a gesture on the gameobject that has GestureHandlerView attached")]
    [SPKParameter("Type", typeof(GestureConfigVO))]
    public class WaitForUserTapTask : AbstractTask
    {
        private IGestureHandlerExecutor _gestureHandler;
        private GestureConfigVO _gestureConfig;
        
        public WaitForUserTapTask(IGestureHandlerExecutor gestureHandler, GestureConfigVO gestureConfig)
        {
            _gestureHandler = gestureHandler;
            _gestureConfig = gestureConfig;
        }

        override public void Execute()
        {
            foreach(var gesture in _gestureConfig.Gestures)
            {
                // Gesture values with no case here subscribe nothing. An empty list, or one
                // holding only such values, leaves the task waiting forever.
                switch(gesture)
                {
                    case UserGesture.TAP:
                        _gestureHandler.OnTap+= OnGesture;
                        break;
                    case UserGesture.SWIPE_DOWN:
                        _gestureHandler.OnSwipeDown+= OnGesture;
                        break;
                    case UserGesture.SWIPE_LEFT:
                        _gestureHandler.OnSwipeLeft+= OnGesture;
                        break;
                    case UserGesture.SWIPE_RIGHT:
                        _gestureHandler.OnSwipeRight+= OnGesture;
                        break;
                    case UserGesture.SWIPE_UP:
                        _gestureHandler.OnSwipeUp+= OnGesture;
                        break;
                }
            }
        }

        void OnGesture()
        {
            Complete();
            // Removing from every event does no harm for events never subscribed, since removing
            // an absent delegate does nothing. It keeps a later gesture from completing the task
            // again.
            _gestureHandler.OnTap-= OnGesture;
            _gestureHandler.OnSwipeDown-= OnGesture;
            _gestureHandler.OnSwipeLeft-= OnGesture;
            _gestureHandler.OnSwipeRight-= OnGesture;
            _gestureHandler.OnSwipeUp-= OnGesture;
        }
    }
}
