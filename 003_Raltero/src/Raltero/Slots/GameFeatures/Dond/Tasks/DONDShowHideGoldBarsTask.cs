/*
 * Shows or hides the Dond gold bars according to the configured flag and completes through the
 * controller's callback.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowHideGoldBars")]
	[SPKParameter("Show?", typeof(bool), Index = 0)]
	public class DONDShowHideGoldBarsTask : AbstractTask
	{
		private readonly bool _show;
		private readonly DondMiniGameController _dondMiniGameController;

		public DONDShowHideGoldBarsTask(bool show, DondMiniGameController dondMiniGameController)
		{
			_show = show;
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			// True calls ShowBars and false calls HideBars; both paths finish through the same
			// Complete callback.
			if (_show)
			{
				_dondMiniGameController.ShowBars(Complete);
			}
			else
			{
				_dondMiniGameController.HideBars(Complete);
			}
		}
	}
}
