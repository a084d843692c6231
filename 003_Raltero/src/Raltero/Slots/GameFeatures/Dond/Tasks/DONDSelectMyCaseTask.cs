/*
 * Sequence task that has the Dond mini-game controller run the selection of the player's own case.
 * The sequence waits until the controller invokes Complete.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDSelectMyCase")]
	public class DONDSelectMyCaseTask : AbstractTask
	{
		private DondMiniGameController _dondMiniGameController;

		public DONDSelectMyCaseTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.SelectMyCase(Complete);
		}
	}
}
