/*
 * Sequence task, registered as "MWInCleanUpTask", that calls the magic scatter presenter's Cleanup
 * and completes immediately afterwards.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMWInCleanUpTask")]
    public class MMWInCleanUpTask : AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
        [Inject]
        public void Init(IMMMagicScatterPresenter mMMagicScatterPresenter)
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }
        
        public override void Execute()
        {
            _mMMagicScatterPresenter.Cleanup();
            Complete();
        }
    }
}
