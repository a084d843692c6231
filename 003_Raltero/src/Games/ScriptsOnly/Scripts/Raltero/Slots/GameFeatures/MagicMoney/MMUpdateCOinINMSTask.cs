/*
 * Sequence task that tells the magic scatter presenter to update the MS coin prize for one reel.
 * The reel index is the task's first configured parameter, passed in through Init, and the task
 * completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMUpdateCOinINMSTask")]
    [SPKParameter("ReelIndex", typeof(int), Index = 0)]
    public class MMUpdateCOinINMSTask : AbstractTask
    {
        private IMMMagicScatterPresenter _mMMagicScatterPresenter;
        private int _reelIndex;
        [Inject]
        public void Init(int reelIndex,IMMMagicScatterPresenter  mMMagicScatterPresenter)
        {
            _reelIndex = reelIndex;
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }
        
        public override void Execute()
        {
            _mMMagicScatterPresenter.UpdateMSCoinPrize(_reelIndex);
            Complete();
        }
    }
}
