/*
 * Sequence condition that holds while the progressive jackpot service reports a jackpot available
 * for the game id in the remote config.
 */
using Raltero.Common.Task;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.ProgressiveJackpot
{
    [SPKCondition("IsJackpotAvailable")]
    public class IsJackpotAvailableCondition : ICondition
    {
        private IProgressiveJackpotService _jackpotService;
        private RemoteConfigVO _remoteConfig;
        
        public IsJackpotAvailableCondition(IProgressiveJackpotService jackpotService,
            RemoteConfigVO remoteConfig)
        {
            _jackpotService = jackpotService;
            _remoteConfig = remoteConfig;
        }
        
        public bool isMet()
        {
            // Evaluated anew on each isMet call, with nothing cached between calls.
            return _jackpotService.IsJackpotAvailable(_remoteConfig.GameId);
        }
    }
}
