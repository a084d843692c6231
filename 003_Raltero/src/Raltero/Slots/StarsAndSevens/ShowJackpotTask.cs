/*
 * Decides after each spin whether to run the jackpot presentation. The spin result signal marks a
 * jackpot when any win line's symbol is RWB_SEVEN; when the spin scheduler reports the spin
 * complete, the task either hands its own Complete to the jackpot view or clears hasJackpot and
 * completes. Execute does nothing, so the task finishes only through OnSpinCompleted.
 */
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.Reels.Presenters;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.StarsAndSevens
{
    [SPKTask("ShowJackpot")]
    public class ShowJackpotTask : AbstractTask
    {

        
        private JackpotAnimatorPresenter _jackpotPresenter;
        private string rwbSeven = "RWB_SEVEN";
        private SpinResultVO currentSpinResult;
        private ISpinScheduler _spinScheduler;
        private IsJackpot isJackpot;


        [Inject]
        private void Init(JackpotAnimatorPresenter jackpotPresenter, SpinResultReceivedSignal spinResultReceivedSignal, 
                            ISpinScheduler spinScheduler)
        {
            _jackpotPresenter = jackpotPresenter;
            spinResultReceivedSignal.Event += OnSpinResultReceived;
            _spinScheduler = spinScheduler;
            _spinScheduler.Completed += OnSpinCompleted;
        }


        public override void Execute()
        {
        }

        public void OnSpinResultReceived(SpinResultVO spinResultVO)
        {
            // Reset on every result so a previous spin's jackpot does not carry over; a result
            // with no win lines leaves it No.
            isJackpot = IsJackpot.No;
            currentSpinResult = spinResultVO;
            for (int i = 0; i < currentSpinResult.WinData.WinLines.Length; i++)
            {
                if (currentSpinResult.WinData.WinLines[i].SymbolID.Equals(rwbSeven))
                {
                    isJackpot = IsJackpot.Yes;
                    break;
                }

            }
        }

        public void OnSpinCompleted()
        {
            if (isJackpot == IsJackpot.Yes)
            {
                // The view calls Complete after its 4 s delay, or at once when the bet was not
                // eligible.
                _jackpotPresenter.view.StartJackpotAnimation(Complete);
            }
            else
            {
                _jackpotPresenter.view.jackpotController.hasJackpot = JackpotController.HasJackpot.No;
                Complete();
            }
        }
        private enum IsJackpot
        {
            No,
            Yes
        }

    }

}
