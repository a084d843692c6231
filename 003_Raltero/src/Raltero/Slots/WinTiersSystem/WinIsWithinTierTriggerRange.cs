/*
 * Sequence condition that is met when the current win's multiple of bet falls in the configured
 * tier's half-open range [Minimum, Maximum). It returns false when the tier has no config. It
 * depends on the concrete WinDataProvider rather than an interface.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinTiersSystem
{
    [SPKCondition("WinIsWithinTierTriggerRange",false)]
    [SPKParameter("Tier", typeof(WinTiers))]
    public class WinIsWithinTierTriggerRange : ICondition
    {
        private WinTiersModel _winTiersModel;
        
        private WinDataProvider _winDataProvider;

        private static int counter = 0;
        private WinTiers _tier;

        public WinIsWithinTierTriggerRange(WinTiers tier, WinTiersModel winTiersModel, WinDataProvider winDataProvider)
        {
            _tier = tier;
            _winTiersModel = winTiersModel;
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return _winTiersModel.IsWinWithinTriggerRangeOfTier(_winDataProvider.GetWinAsMultipleOfBet(), _tier);
        }
    }
}
