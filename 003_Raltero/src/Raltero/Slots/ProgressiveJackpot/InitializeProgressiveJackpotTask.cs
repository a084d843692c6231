/*
 * Sequence task that starts loading the jackpot configuration for the current game and announces
 * the current total bet. The task completes only from one of the two fetch callbacks, so the
 * sequence waits for the fetch to end either way. Only a successful fetch is followed by the
 * ticker init signal that sets up the ticker presenters.
 */
using Raltero.Common.Logger;
using Raltero.Common.Utils;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.Bets;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot
{
    [GameStates.SerializableConfig.SPKTask("InitializeProgressiveJackpot")]
    public class InitializeProgressiveJackpotTask : AbstractTask
    {
        private SignalBus _signalBus;
        private IProgressiveJackpotService _jackpotService;
        private RemoteConfigVO _remoteConfigVO;
        private IBetModel _betModel;
        
        private string GameId => _remoteConfigVO.GameId;
        
        public InitializeProgressiveJackpotTask(SignalBus signalBus, IProgressiveJackpotService jackpotService,
            RemoteConfigVO remoteConfigVO, IBetModel betModel)
        {
            _signalBus = signalBus;
            _jackpotService = jackpotService;
            _remoteConfigVO = remoteConfigVO;
            _betModel = betModel;
        }

        public override void Execute()
        {
            // Both callbacks call Complete, so a sequence cannot stall on a failed fetch; it can
            // only stall if neither callback is ever invoked.
            _jackpotService.GetJackpotConfiguration(GameId, ConfigurationSuccess, ConfigurationFailed);
            // Fired right after the fetch request and without waiting for its outcome, so
            // listeners get the bet even when the configuration fails.
            var initSignal = new ProgressiveJackpotDefaultBetSignal(GameId, _betModel.CurrentTotalBet);
            _signalBus.Fire(initSignal);
        }

        private void ConfigurationSuccess()
        {
            // Complete runs before the ticker init signal, so the sequence is released before the
            // tickers initialize.
            Complete();
            var initSignal = new JackpotTickerInitSignal(GameId);
            _signalBus.Fire(initSignal);
        }

        private void ConfigurationFailed()
        {
            // On failure no JackpotTickerInitSignal is fired, so the tickers never run their
            // Initialize.
            RalteroLog.LogError($"Jackpot Configuration fetch failed for game: {GameId}");
            Complete();
        }
    }
}
