/*
 * Sequence task that fires a CoinsAnimationSignal carrying its CoinsAnimationEnabled parameter and
 * completes at once, without waiting for the animator to react. CoinsAnimationSignalHandler
 * receives the signal and sets the animator bool.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace WildSavanna
{
    [SPKTask("ShowCoinsAnimationTask")]
    [SPKParameter("CoinsAnimationEnabled", typeof(bool), Index = 0)]
    public class ShowCoinsAnimationTask : AbstractTask
    {
        private readonly SignalBus _signalBus;
        private bool _coinsAnimationEnabled;

        public ShowCoinsAnimationTask(bool coinsAnimationEnabled, SignalBus signalBus)
        {
            _coinsAnimationEnabled = coinsAnimationEnabled;
            _signalBus = signalBus;
        }

        public override void Execute()
        {
            _signalBus.Fire(new CoinsAnimationSignal(_coinsAnimationEnabled));
            Complete();
        }
    }
}
