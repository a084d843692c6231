/*
 * Runs the Dond spotlight intro sequence with the configured delay and completes when the
 * controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowHideSpotLights")]
	[SPKParameter("Time Delay", typeof(float), Index = 0)]
	public class DONDShowHideSpotLightTask : AbstractTask
	{
		private readonly float _delay;
		private readonly DondMiniGameController _dondMiniGameController;

		public DONDShowHideSpotLightTask(float delay, DondMiniGameController dondMiniGameController)
		{
			_delay = delay;
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			// A delay of zero or less skips the spotlight intro entirely and completes the task
			// immediately.
			if (_delay > 0)
			{
				_dondMiniGameController.SpotLightIntroSequence(Complete, _delay);
			}
			else
			{
				Complete();
			}
		}
	}
}
