/*
 * Classifies a win as huge, big or none by comparing its win-to-bet ratio against two consecutive
 * tier thresholds from the big-win config resolved from the container.
 */
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	public class MetricsCalculateObsoleteBigWinType
	{
		public BigWinType CalculateBigWinType(WinDataVO winData, IBetModel betModel, DiContainer resolver)
		{
			IBigWinConfigModel model = resolver.Resolve<IBigWinConfigModel>();
			float value = (float)winData.TotalWin / (float)betModel.CurrentTotalBet;
			// The tier at BigWinTierIndex+1 is the huge threshold and the tier at BigWinTierIndex
			// is the big one; the count checks skip a tier that does not exist. Example: with
			// index 2 and thresholds 10 and 25, a win of 300 on a bet of 20 gives 15, which is
			// BigWin.
			if (model.BigWinTiers.Count > model.BigWinTierIndex + 1 && value >= (float)model.BigWinTiers[model.BigWinTierIndex + 1].Value)
			{
				return BigWinType.HugeWin;
			}
			else if (model.BigWinTiers.Count > model.BigWinTierIndex && value >= (float)model.BigWinTiers[model.BigWinTierIndex].Value)
			{
				return BigWinType.BigWin;
			}
			else
			{
				return BigWinType.None;
			}
		}
	}
}
