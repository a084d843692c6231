/*
 * Sequence task that asks the shared magic scatter presenter to collect coins. It completes in the
 * same call, so the sequence does not wait for anything CollectCoins starts.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMCoinCollectionTask")]
    public class MMCoinCollectionTask:AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
        
        [Inject]
        public void Init(IMMMagicScatterPresenter mMMagicScatterPresenter)
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }

        public override void Execute()
        {
            _mMMagicScatterPresenter.CollectCoins();
            Complete();
        }
    }
}
