/*
 * Sequence task that puts the Dond mini-game view's background into the state set as its first
 * parameter. The task completes only when the controller calls back.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Views;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowBackground")]
	[SPKParameter("Background State", typeof(DondMiniGameView.BackgroundState), Index = 0)]
	public class DONDShowBackgroundTask : AbstractTask
	{
		/// <summary>
		/// Fixed at construction, so each configured task instance always requests the same
		/// background state.
		/// </summary>
		private readonly DondMiniGameView.BackgroundState _backgroundState;
		private readonly DondMiniGameController _dondMiniGameController;


		public DONDShowBackgroundTask(DondMiniGameView.BackgroundState backgroundState, DondMiniGameController 	dondMiniGameController)
		{
			_backgroundState = backgroundState;
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.ShowBackgroundState(_backgroundState, Complete);
		}
	}
}
