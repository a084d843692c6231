/*
 * Shows the prize wheel model's total win in the win box and completes in the same call.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.SpinService.Response;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;

namespace Raltero.Slots.WofClassic.Keypad.BaseGame.Win.Tasks
{
    [SPKTask("ShowPrizeWheelWinAmount")]
    public class ShowPrizeWheelWinAmountTask : AbstractTask
    {
        private IWinBoxExecutor             _winBoxExecutor;
        private IPrizeWheelModel _prizeWheelModel;

        public ShowPrizeWheelWinAmountTask(IWinBoxExecutor winBoxExecutor, IPrizeWheelModel prizeWheelModel)
        {
            _winBoxExecutor                     = winBoxExecutor;
            _prizeWheelModel                    = prizeWheelModel;
        }

        public override void Execute()
        {
            // Shows whatever TotalWin the model holds when the task runs.
            _winBoxExecutor.ShowWinAmount(_prizeWheelModel.TotalWin);
            Complete();
        }
    }
}
