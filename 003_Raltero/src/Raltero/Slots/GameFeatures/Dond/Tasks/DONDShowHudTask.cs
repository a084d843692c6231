/*
 * Sequence task that switches the Dond mini-game view's HUD to the state set as its first
 * parameter. It waits for the controller's callback before completing.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Views;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowHud")]
	[SPKParameter("HUD State", typeof(DondMiniGameView.HudState), Index = 0)]
	public class DONDShowHudTask : AbstractTask
	{
		/// <summary>
		/// Fixed at construction, so each configured task instance always requests the same HUD
		/// state.
		/// </summary>
		private readonly DondMiniGameView.HudState _hudState;
		private readonly DondMiniGameController _dondMiniGameController;


		public DONDShowHudTask(DondMiniGameView.HudState hudState, DondMiniGameController dondMiniGameController)
		{
			_hudState = hudState;
			_dondMiniGameController = dondMiniGameController;
		}

		public override void Execute()
		{
			_dondMiniGameController.ShowHudState(_hudState, Complete);
		}
	}
}
