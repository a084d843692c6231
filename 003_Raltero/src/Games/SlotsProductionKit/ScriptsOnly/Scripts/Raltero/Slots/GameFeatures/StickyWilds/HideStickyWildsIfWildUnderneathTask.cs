/*
 * Task that hides stored sticky wilds: for each visible stopped tile showing the configured wild
 * symbol id, it deactivates the sticky stored at that coordinate. It then completes in the same
 * call.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
	[global::Raltero.Slots.GameStates.SerializableConfig.SPKTask("HideStickyWildsIfWildUnderneath")]
	public class HideStickyWildsIfWildUnderneathTask : AbstractTask
	{
		private IStickyWildsModel _stickyWildsModel;
		private IVisibleStoppedTilesModel _stoppedTilesModel;
		private StickyWildsConfig _stickyWildsConfig;

		public HideStickyWildsIfWildUnderneathTask(IStickyWildsModel stickyWildsModel,
			IVisibleStoppedTilesModel stoppedTilesModel,
			StickyWildsConfig stickyWildsConfig)
		{
			_stickyWildsModel = stickyWildsModel;
			_stoppedTilesModel = stoppedTilesModel;
			_stickyWildsConfig = stickyWildsConfig;
		}

		public override void Execute()
		{
			var stoppedWildsCoords = _stoppedTilesModel.GetCoordsForTilesWithSymbolID(_stickyWildsConfig.symbolId);

			foreach (var coord in stoppedWildsCoords)
			{
				// Stopped wilds with no stored sticky are skipped, because GetWildAtCoord would
				// throw for them. Hidden stickies stay in the model, and ShowAllStickyWildsTask
				// can reactivate them.
				if (_stickyWildsModel.ContainsWildAt(coord))
				{
					_stickyWildsModel.GetWildAtCoord(coord).SetActive(false);
				}
			}

			Complete();
		}
	}
}
