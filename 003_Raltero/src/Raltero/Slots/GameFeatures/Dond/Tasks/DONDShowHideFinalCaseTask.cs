/*
 * Shows or hides the Dond final case according to the configured flag. The controller receives
 * Complete and decides when the sequence moves on.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowHideFinalCase")]
	[SPKParameter("Show?", typeof(bool), Index = 0)]
	public class DONDShowHideFinalCaseTask : AbstractTask
	{
		private readonly DondMiniGameController _dondMiniGameController;
		private readonly bool _show;

		public DONDShowHideFinalCaseTask(DondMiniGameController dondMiniGameController, bool show)
		{
			_dondMiniGameController = dondMiniGameController;
			_show = show;
		}

		public override void Execute()
		{
			_dondMiniGameController.ShowFinalCase(_show, Complete);
		}
	}
}
