/*
 * Runs as a sequence task that asks the injected scatter presenter to hide the extra reel, then
 * completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMHideExtraReelTask")]
    public class MMHideExtraReelTask : AbstractTask
    {
        IMMMagicScatterPresenter _mMMagicScatterPresenter;

        [Inject]
        public void Init(
           IMMMagicScatterPresenter mMMagicScatterPresenter 
        )
        {
            _mMMagicScatterPresenter = mMMagicScatterPresenter;
        }

        public override void Execute()
        {
            _mMMagicScatterPresenter.HideExtraReel();
            // Complete follows the synchronous presenter call directly, so the sequence moves on
            // without waiting for any animation.
            Complete();
        }


    }
}
