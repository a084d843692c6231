/*
 * Sequence task that has the Dond mini-game controller run its gold-bar selection. It passes
 * Complete so the sequence waits until the controller signals that the step is done.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDSelectGoldBars")]
	public class DONDSelectGoldBarsTask : AbstractTask
	{
		private DondMiniGameController _dondMiniGameController;

		public DONDSelectGoldBarsTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.SelectGoldBars(Complete);
		}
	}
}
