/*
 * Task that reactivates every stored sticky wild, including ones hidden by
 * HideStickyWildsIfWildUnderneathTask, and completes immediately.
 */
using Raltero.Slots.Sequences;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
	[global::Raltero.Slots.GameStates.SerializableConfig.SPKTask("ShowAllStickyWilds")]
	public class ShowAllStickyWildsTask : AbstractTask
	{
		private IStickyWildsModel _stickyWildsModel;

		public ShowAllStickyWildsTask(IStickyWildsModel stickyWildsModel)
		{
			_stickyWildsModel = stickyWildsModel;
		}

		public override void Execute()
		{
			_stickyWildsModel.ShowAll();
			Complete();
		}
	}
}
