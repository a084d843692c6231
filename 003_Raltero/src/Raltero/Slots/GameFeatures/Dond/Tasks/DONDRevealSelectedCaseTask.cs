/*
 * Sequence task that asks the Dond mini-game controller to reveal the selected case and completes
 * only when the controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDRevealSelectedCase")]
	public class DONDRevealSelectedCaseTask : AbstractTask
	{
		private DondMiniGameController _dondMiniGameController;

		public DONDRevealSelectedCaseTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.RevealSelectedCase(Complete);
		}
	}
}
