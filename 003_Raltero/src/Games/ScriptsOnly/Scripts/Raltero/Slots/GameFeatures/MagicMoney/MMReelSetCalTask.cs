/*
 * Sequence task that asks the magic scatter presenter to run its reel set calculation and
 * completes in the same call.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMReelSetCalTask")]
    public class MMReelSetCalTask : AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
       
        /// <summary>
        /// Zenject calls this before Execute; a task built without injection would fail on a null
        /// presenter.
        /// </summary>
        [Inject]
        public void Init(IMMMagicScatterPresenter mMMagicScatterPresenter)
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }
        
        public override void Execute()
        {
            _mMMagicScatterPresenter.DoReelSetCalculation();
            Complete();
        }
    }
}
