/*
 * Picks the win tier for the current total win, expressed as a multiple of the bet, and plays that
 * tier's presentation in the win box. The task completes when the presentation calls back.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinTiersSystem;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDShowWinTierWinboxOnly")]
	public class DONDShowWinTierWinboxOnlyTask : AbstractTask
	{
		private readonly WinTiersModel _winTiersModel;
		private readonly IWinDataProvider _winDataProvider;
		private readonly IWinTiersPresentation _winTiersPresentation;

		public DONDShowWinTierWinboxOnlyTask(WinTiersModel winTiersModel, IWinDataProvider winDataProvider,
			IWinTiersPresentation winTiersPresentation)
		{
			_winTiersModel = winTiersModel;
			_winDataProvider = winDataProvider;
			_winTiersPresentation = winTiersPresentation;
		}

		public override void Execute()
		{
			// With no win there is nothing to present, so the task completes immediately.
			if (_winDataProvider.HasWin())
			{
				var tier = _winTiersModel.GetTierForWin(_winDataProvider.GetWinAsMultipleOfBet());
				_winTiersPresentation.ShowWin(tier, 0, _winDataProvider.TotalWin, 0, Complete);
			}
			else
			{
				Complete();
			}
		}
	}
}
