/*
 * Sequence task that tells the progressive jackpot service to release its jackpot data for the
 * game id in the remote config, then completes at once. The release call runs before Complete, so
 * a sequence step after this one never sees the data still held.
 */
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;

namespace Raltero.Slots.ProgressiveJackpot
{
    [GameStates.SerializableConfig.SPKTask("ClearProgressiveJackpotData")]
    public class ClearProgressiveJackpotDataTask : AbstractTask
    {
        /// <summary>
        /// Supplies only the game id that keys the release call.
        /// </summary>
        private RemoteConfigVO _remoteConfig;
        private IProgressiveJackpotService _jackpotService;
        
        public ClearProgressiveJackpotDataTask(IProgressiveJackpotService jackpotService, RemoteConfigVO remoteConfig)
        {
            _jackpotService = jackpotService;
            _remoteConfig = remoteConfig;
        }
        
        /// <summary>
        /// Calls Complete after releasing the data, so a sequence waiting on this task continues.
        /// </summary>
        public override void Execute()
        {
            _jackpotService.ReleaseJackpotData(_remoteConfig.GameId);
            Complete();
        }
    }
}
