/*
 * Sorts a win into a coarse big-win category. It divides the total win by the current total bet,
 * then tests that multiple against the tier ranges of the WinTiersModel it resolves from the
 * container.
 */
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.SpinService.Data;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    public class MetricsBigWinTypeCalculator
    {
        public BigWinType CalculateBigWinType(WinDataVO winData, IBetModel betModel, DiContainer resolver)
        {
            float multiplierOfBet = (float) winData.TotalWin/(float) betModel.CurrentTotalBet;
            WinTiersModel winTiersModel = resolver.Resolve<WinTiersModel>();
            
            // Tiers are tested in order: BigWin maps to BigWin, and HugeWin, MegaWin and
            // UltimateWin all map to HugeWin. A multiple in no tested range, or a tier with no
            // config, gives None. For example, a win of 500 on a bet of 20 gives 25, which maps to
            // HugeWin if 25 lies in HugeWin's range.
            if (winTiersModel.IsWinWithinTriggerRangeOfTier(multiplierOfBet, WinTiers.BigWin))
            {
                return BigWinType.BigWin;
            }
            if (winTiersModel.IsWinWithinTriggerRangeOfTier(multiplierOfBet, WinTiers.HugeWin)
                || winTiersModel.IsWinWithinTriggerRangeOfTier(multiplierOfBet, WinTiers.MegaWin)
                || winTiersModel.IsWinWithinTriggerRangeOfTier(multiplierOfBet, WinTiers.UltimateWin))
            {
                return BigWinType.HugeWin;
            }
            return BigWinType.None;
        }
    }
}
