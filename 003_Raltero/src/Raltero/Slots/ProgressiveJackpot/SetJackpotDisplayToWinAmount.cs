/*
 * Sequence task that fires a SetJackpotDisplayToWinAmountSignal for the current game and completes
 * at once, prompting the ticker of the winning tier to show the pending award.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot
{
    [SPKTask("SetJackpotDisplayToWinAmount")]
    public class SetJackpotDisplayToWinAmount : AbstractTask
    {
        private SignalBus _signalBus;
        private RemoteConfigVO _remoteConfigVO;
        
        string GameId => _remoteConfigVO.GameId;
        
        public SetJackpotDisplayToWinAmount(RemoteConfigVO remoteConfigVO, SignalBus signalBus)
        {
            _remoteConfigVO = remoteConfigVO;
            _signalBus = signalBus;
        }
        
        public override void Execute()
        {
            // The signal carries only the game id; tier matching happens in the presenter's
            // handler.
            _signalBus.Fire(new SetJackpotDisplayToWinAmountSignal(GameId));
            Complete();
        }
    }
    
}
