/*
 * Shows or hides the spotlight on the selected Dond case according to the configured flag, and
 * completes when the controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowSelectedSpotLight")]
	[SPKParameter("show?", typeof(bool), Index = 0)]
	public class DONDShowSelectedSpotLightTask : AbstractTask
	{
		private readonly bool _show;
		private readonly DondMiniGameController _dondMiniGameController;

		public DONDShowSelectedSpotLightTask(bool show, DondMiniGameController dondMiniGameController)
		{
			_show = show;
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.ShowSelectedCaseSpotlight(Complete, _show);
		}
	}
}
