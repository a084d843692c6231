/*
 * Sequence task that asks the Dond mini-game controller to reveal the final case and completes
 * only when the controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDRevealFinalCase")]
	public class DONDRevealFinalCaseTask : AbstractTask
	{
		private DondMiniGameController _dondMiniGameController;

		public DONDRevealFinalCaseTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.RevealFinalCase(Complete);
		}
	}
}
