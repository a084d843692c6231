/*
 * Lets the player turn the prize wheel and waits for a release. Curve gestures with a positive
 * delta rotate the wheel, and a tap or gesture completion ends the wait. Negative deltas are
 * ignored, so a drag only turns the wheel one way.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
	[SPKTask("Wof10xWaitForWheelReleaseGesture")]
	public class Wof2x4xWaitForWheelReleaseGestureTask : AbstractTask
	{

		private IGestureHandlerExecutor _gestureHandlerExecutor;
		private Wof2x4xIPrizeWheelExecutor _prizeWheelExecutor;

		public Wof2x4xWaitForWheelReleaseGestureTask(IGestureHandlerExecutor gestureHandlerExecutor, Wof2x4xIPrizeWheelExecutor prizeWheelExecutor)
		{
			_gestureHandlerExecutor = gestureHandlerExecutor;
			_prizeWheelExecutor = prizeWheelExecutor;
		}

		public override void Execute()
		{
			_gestureHandlerExecutor.OnTap += Release;
			_gestureHandlerExecutor.OnCurve += MoveWheel;
			_gestureHandlerExecutor.OnComplete += Release;
		}

		private void MoveWheel(float deltaRotation)
		{
			if(deltaRotation > 0f)
			{
				_prizeWheelExecutor.RotatePrizeWheel(deltaRotation);
			}
		}

		private void Release()
		{
			// All three handlers are removed together, so a later tap or completion cannot call
			// Complete a second time.
			_gestureHandlerExecutor.OnTap -= Release;
			_gestureHandlerExecutor.OnCurve -= MoveWheel;
			_gestureHandlerExecutor.OnComplete -= Release;
			Complete();
		}

	}
}
