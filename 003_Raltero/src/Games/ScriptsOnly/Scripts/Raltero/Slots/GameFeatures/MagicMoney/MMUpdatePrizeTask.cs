/*
 * Sequence task that asks the magic scatter presenter to update its prize and completes in the
 * same call, without waiting for any display change.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMUpdatePrizeTask")]
    public class MMUpdatePrizeTask : AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
        [Inject]
        public void Init(IMMMagicScatterPresenter  mMMagicScatterPresenter)
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }
        
        public override void Execute()
        {
            _mMMagicScatterPresenter.UpdatePrize();
            Complete();
        }
    }
}
