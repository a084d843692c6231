/*
 * Sequence task that starts the big money count-up and does not finish until the view's count-up
 * ends. Complete is passed as the presenter's callback, so the sequence continues only when
 * NotifyBigMoneyFinished runs.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
    [SPKTask("WaitForBigMoneyCountupTask")]
    public class WaitForBigMoneyCountupTask : AbstractTask
    {
        private IBonusOutroPopupExecutor _bonusOutroPopupExecutor;
        private IFreeSpinsModel _freeSpinsModel;

        public WaitForBigMoneyCountupTask(IBonusOutroPopupExecutor bonusOutroPopupExecutor,
            IFreeSpinsModel freeSpinsModel)
        {
            _bonusOutroPopupExecutor = bonusOutroPopupExecutor;
            _freeSpinsModel = freeSpinsModel;
        }

        public override void Execute()
        {
            // When leaving free spins, the running total replaces any payout set earlier.
            // Otherwise the value from the last Set...Values call is shown.
            if (_freeSpinsModel.IsExitingFreeSpins)
            {
                _bonusOutroPopupExecutor.SetStickyWildsValues(_freeSpinsModel.GetRunningTotalWin());
            }

            _bonusOutroPopupExecutor.ShowBigMoney(Complete);
        }
    }
}
