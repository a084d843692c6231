/*
 * Sequence task that starts the Dond mini-game controller's final roll-up and completes only when
 * the controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDStartFinalRollUp")]
	public class DONDStartFinalResultRollUpTask : AbstractTask
	{
		private readonly DondMiniGameController _dondMiniGameController;

		public DONDStartFinalResultRollUpTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.StartFinalRollUp(Complete);
		}
	}
}
