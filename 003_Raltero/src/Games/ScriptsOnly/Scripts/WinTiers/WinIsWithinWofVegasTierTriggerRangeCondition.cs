/*
 * Sequence condition that passes when the session win as a multiple of the bet falls inside the
 * trigger range of the configured tier.
 */
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WinTiersSystem;

namespace Games.ScriptsOnly.Scripts.WinTiers
{
    [SPKCondition("WinIsWithinWofVegasTierTriggerRange", false)]
    [SPKParameter("Tier", typeof(global::Raltero.Slots.WinTiersSystem.WinTiers))]
    public class WinIsWithinWofVegasTierTriggerRangeCondition : ICondition
    {
        private readonly WinTiersModel _winTiersModel;
        private global::Raltero.Slots.WinTiersSystem.WinTiers _tier;
        private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;
        
        public WinIsWithinWofVegasTierTriggerRangeCondition(global::Raltero.Slots.WinTiersSystem.WinTiers tier,
            WinTiersModel winTiersModel, ISessionWinDataWofVegasHelper sessionWinDataWofVegasHelper)
        {
            _tier = tier;
            _winTiersModel = winTiersModel;
            _sessionWinDataWofVegasHelper = sessionWinDataWofVegasHelper;
        }

        /// <summary>
        /// Because WinAsMultipleOfBet excludes the bonus feature payout, a win of 1000 on a bet of
        /// 100 with a 400 double-spin payout is tested as 6.0, not 10.0.
        /// </summary>
        public bool isMet()
        {
            return _winTiersModel.IsWinWithinTriggerRangeOfTier(_sessionWinDataWofVegasHelper.WinAsMultipleOfBet, _tier);
        }
    }
}
