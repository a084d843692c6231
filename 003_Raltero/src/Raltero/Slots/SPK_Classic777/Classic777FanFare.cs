using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WinTiersSystem;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Raltero.Slots.SPK_Classic777
{
    public class Classic777FanFare : IClassic777FanFare
    {
        [Inject]
        public void Initialize(SpinResultReceivedSignal spinResultReceivedSignal, IPaylinesModel inPaylineModel, IBetModel betModel, WinTiersModel winTiersModel, IWinDataProvider winDataProvider)
        {
            spinResultReceivedSignal.Event += SpinReceived;
            payLineModel = inPaylineModel;
            fanfareShown = new Dictionary<string, bool>();
            betModel.Updated += BetModelUpdated;
            this.winTiersModel = winTiersModel;
            this.winDataProvider = winDataProvider;
        }

        public Classic777FanFare()
        {
            // Per-tier values used to scale coin particles. The first and last entries set the
            // range.
            var winTiersRange = new Dictionary<WinTiers, float>
            {
                { WinTiers.SmallWin1, 3},
                { WinTiers.SmallWin2, 3},
                { WinTiers.MediumWin1, 5},
                { WinTiers.MediumWin2, 10},
                { WinTiers.BigWin, 20},
                { WinTiers.MegaWin, 30},
                { WinTiers.HugeWin, 50 },
                { WinTiers.UltimateWin, 50}
            };
            WinTiersRange = winTiersRange;
        }

        private void SpinReceived(SpinResultVO spinVO)
        {
            // Flags are built lazily on the first spin result, by which time Initialize has
            // supplied the payline model.
            if (!initFanFareDone)
            {
                InitFanFare();
                initFanFareDone = true;
            }
            ResetFanFare(false);

        }
        public bool ShouldShowFaneFare(string payLineId,ref float coinParticle)
        {
            
            // Unknown IDs, including every call made before the first spin result, return false
            // and leave coinParticle unchanged.
            if (fanfareShown.ContainsKey(payLineId))
            {
                bool valueBefore = !fanfareShown[payLineId];

                if (valueBefore)
                {
                    
                    coinParticle = GetWinTier(payLineId);
                    fanfareShown[payLineId] = true;
                }

                return valueBefore;
            }
            else
            {
                return false;
            }
        }


        private void ResetFanFare(bool shown)
        {
            for (int i = 1; i <= fanfareShown.Count; i++)
            {

                fanfareShown["Line "+i] = shown;
            }
        }

        private void InitFanFare()
        {

            for (int i = 1; i <= payLineModel.Paylines.Count; i++)
            {

                fanfareShown.Add("Line " + i, false);
            }
        }

        private void BetModelUpdated()
        {
            ResetFanFare(true);
        }

        private float GetWinTier(string payLineId)
        {
            // Coins are computed only when this line appears among the pre-post-process win lines;
            // otherwise the result is 0.
            foreach (var win in winDataProvider.GetWinLinesBeforePostProcess())
            {
             
                if (win.PaylineID == payLineId)
                {
                     return GetCoinParticleInRange(winDataProvider.GetWinAsMultipleOfBet());
                }
            }

            return 0;
        }

        private float GetCoinParticleInRange(float winValue)
        {
            // Maps a tier onto the range 3 to 18. With the entries in the order listed, the
            // minimum is 3 and the range is 50 - 3 = 47. So MegaWin (30) gives (30 - 3) / 47 * 15
            // + 3 ≈ 11.6, HugeWin or UltimateWin give 18, and SmallWin gives 3.
            float totalMoneyRange = WinTiersRange.ElementAt(WinTiersRange.Count - 1).Value - WinTiersRange.ElementAt(0).Value;
            float minValue = WinTiersRange.ElementAt(0).Value; 
            WinTiers winTier = winTiersModel.GetTierForWin(winValue);
            return ((WinTiersRange[winTier] - minValue) / totalMoneyRange) * 15 + minValue;
        }

        private bool initFanFareDone;
        private IPaylinesModel payLineModel;

        private Dictionary<string, bool> fanfareShown;
        private WinTiersModel winTiersModel;
        private IWinDataProvider winDataProvider;
        Dictionary<WinTiers, float> WinTiersRange;
    }
}
