/*
 * Runs as a sequence task that starts the scatter feature through the presenter, then completes
 * immediately. The feature setup refreshes the top bar and locks in the current spin's new cells.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMMagicScatterTask")]
    public class MMMagicScatterTask : AbstractTask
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
            _mMMagicScatterPresenter.Start();
            Complete();
        }


    }
}
