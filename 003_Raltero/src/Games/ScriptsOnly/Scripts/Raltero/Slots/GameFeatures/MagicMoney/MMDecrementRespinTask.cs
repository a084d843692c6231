/*
 * Sequence task that asks the shared magic scatter presenter to decrement the respin count. It
 * completes in the same call, so the sequence moves straight on.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMDecrementRespinTask")]
    public class MMDecrementRespinTask:AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
        
        [Inject]
        public void Init(IMMMagicScatterPresenter mMMagicScatterPresenter)
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }

        public override void Execute()
        {
            _mMMagicScatterPresenter.DecrementRespin();
            Complete();
        }
    }
}
