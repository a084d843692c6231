/*
 * Sequence task that lets the player drag the wheel forward and completes on a tap or when the
 * gesture ends.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
    [SPKTask("WaitForWheelReleaseGesture")]
    public class WaitForWheelReleaseGestureTask : AbstractTask
    {
        private IGestureHandlerExecutor _gestureHandlerExecutor;
        private IPrizeWheelExecutor _prizeWheelExecutor;

        public WaitForWheelReleaseGestureTask(IGestureHandlerExecutor gestureHandlerExecutor, IPrizeWheelExecutor prizeWheelExecutor)
        {
            _gestureHandlerExecutor = gestureHandlerExecutor;
            _prizeWheelExecutor = prizeWheelExecutor;
        }

        public override void Execute()
        {
            // The task stays open until one of these events calls Release.
            _gestureHandlerExecutor.OnTap += Release;
            _gestureHandlerExecutor.OnCurve += MoveWheel;
            _gestureHandlerExecutor.OnComplete += Release;
        }

        private void MoveWheel(float deltaRotation)
        {
            // Only positive rotation is applied, so dragging backwards does nothing.
            if (deltaRotation > 0)
            {
                _prizeWheelExecutor.RotatePrizeWheel(deltaRotation);
            }
        }

        private void Release()
        {
            // All three handlers are removed before completing, so later gestures neither move the
            // wheel nor complete the task again.
            _gestureHandlerExecutor.OnTap -= Release;
            _gestureHandlerExecutor.OnCurve -= MoveWheel;
            _gestureHandlerExecutor.OnComplete -= Release;
            Complete();
        }
    }
}
