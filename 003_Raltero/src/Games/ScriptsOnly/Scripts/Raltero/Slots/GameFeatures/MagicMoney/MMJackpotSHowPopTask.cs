/*
 * Sequence task that opens the jackpot bet popup through the presenter and completes at once. The
 * popup's buttons then change the bet outside the sequence.
 */
using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MonteCarlo;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMJackpotSHowPopTask")]
    public class MMJackpotSHowPopTask:AbstractTask
    {
        private IMMJackpotExtraPresenter _IMMJackpotExtraPresenter;
        
        [Inject]
        public void Init(IMMJackpotExtraPresenter mMJackpotExtraPresenter)
        {
            _IMMJackpotExtraPresenter = mMJackpotExtraPresenter;
        }

        public override void Execute()
        {
            _IMMJackpotExtraPresenter.ShowJackpotPopUP();
            Complete();
        }
    }
}
