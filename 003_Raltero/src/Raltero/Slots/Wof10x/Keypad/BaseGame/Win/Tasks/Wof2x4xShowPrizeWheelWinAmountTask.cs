/*
 * Sequence task that shows the prize wheel's total win in the win box and then completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Keypad.BaseGame.Win.Tasks
{
    [SPKTask("Wof10xShowPrizeWheelWinAmount")]
    public class Wof2x4xShowPrizeWheelWinAmountTask : AbstractTask
    {
        private IWinBoxExecutor _winBoxExecutor;
        private Wof2x4xIPrizeWheelModel _prizeWheelModel;

        public Wof2x4xShowPrizeWheelWinAmountTask(
            IWinBoxExecutor winBoxExecutor,
            Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _winBoxExecutor = winBoxExecutor;
            _prizeWheelModel = prizeWheelModel;
        }

        public override void Execute()
        {
            // TotalWin is read when the task runs, so the prize wheel model must already hold the
            // result before this task runs.
            _winBoxExecutor.ShowWinAmount(_prizeWheelModel.TotalWin);
            Complete();
        }
    }
}
