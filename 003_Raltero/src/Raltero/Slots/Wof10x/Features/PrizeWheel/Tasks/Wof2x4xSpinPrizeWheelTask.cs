/*
 * Asks the prize wheel executor to dispatch and show the next spin, then completes at once without
 * waiting; the view sets the wheel's rotation directly.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
	[SPKTask("Wof10xSpinPrizeWheel")]
	public class Wof2x4xSpinPrizeWheelTask : AbstractTask
	{
		private Wof2x4xIPrizeWheelExecutor _prizeWheelExecutor;

		public Wof2x4xSpinPrizeWheelTask(Wof2x4xIPrizeWheelExecutor prizeWheelExecutor)
		{
			_prizeWheelExecutor = prizeWheelExecutor;
		}

		public override void Execute()
		{
			_prizeWheelExecutor.SpinPrizeWheel();
			Complete();
		}
	}
}
