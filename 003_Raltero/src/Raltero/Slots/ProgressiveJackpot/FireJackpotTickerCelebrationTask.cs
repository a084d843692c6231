/*
 * Sequence task that fires one ProgressiveJackpotCelebrationSignal for the current game and
 * completes at once. The action carried comes from the sequence config, and the tier is always the
 * fixed not-applicable value.
 */
using Raltero.Services.ProgressiveJackpot;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot
{
    [SPKTask("FireJackpotTickerCelebration")]
    [SPKParameter("CelebrationAction", typeof(ProgressiveJackpotCelebrationSignal.CelebrationAction), Index = 0)]
    public class FireJackpotTickerCelebrationTask : AbstractTask
    {
        /// <summary>
        /// Sent as the tier of every signal this task fires, since the task has no tier of its own.
        /// </summary>
        public const string NotApplicableTier = "NA_Tier";
        private SignalBus _signalBus;
        private RemoteConfigVO _remoteConfigVO;
        private ProgressiveJackpotCelebrationSignal.CelebrationAction _celebrationAction;
        
        string GameId => _remoteConfigVO.GameId;
        
        /// <summary>
        /// The celebration action is constructor argument 0, matching the SPKParameter declared
        /// with Index 0.
        /// </summary>
        public FireJackpotTickerCelebrationTask(ProgressiveJackpotCelebrationSignal.CelebrationAction celebrationAction, SignalBus signalBus, RemoteConfigVO remoteConfigVO)
        {
            _signalBus = signalBus;
            _remoteConfigVO = remoteConfigVO;
            _celebrationAction = celebrationAction;
        }
        
        public override void Execute()
        {
            var startCelebrationSignal =
                new ProgressiveJackpotCelebrationSignal(GameId, NotApplicableTier, _celebrationAction);
            _signalBus.Fire(startCelebrationSignal);
            // Completes without waiting for any listener to react to the fired signal.
            Complete();
        }
    }
}
