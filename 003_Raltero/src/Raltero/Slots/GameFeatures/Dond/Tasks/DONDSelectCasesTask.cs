/*
 * Sequence task that has the Dond mini-game controller select the next case. It passes Complete so
 * the sequence waits until the controller signals that the step is done.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDSelectCases")]
	public class DONDSelectCasesTask : AbstractTask
	{
		private DondMiniGameController _dondMiniGameController;

		public DONDSelectCasesTask(DondMiniGameController dondMiniGameController)
		{
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.SelectNextCase(Complete);
		}
	}
}
