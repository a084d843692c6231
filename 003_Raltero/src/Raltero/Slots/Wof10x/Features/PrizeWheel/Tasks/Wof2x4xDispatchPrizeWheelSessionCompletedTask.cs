/*
 * Adds the prize wheel's total win to the token balance and completes immediately. TotalWin is
 * read at the moment this runs, so a spin dispatched afterwards is not included in the credit.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{
    [SPKTask("Wof10xDispatchPrizeWheelSessionCompleted")]
    public class Wof2x4xDispatchPrizeWheelSessionCompletedTask : AbstractTask
    {
        private Wof2x4xIPrizeWheelModel _prizeWheelModel;
        private IBalanceModel _balanceModel;

        public Wof2x4xDispatchPrizeWheelSessionCompletedTask(IBalanceModel balanceModel, Wof2x4xIPrizeWheelModel prizeWheelModel)
        {
            _balanceModel = balanceModel;
            _prizeWheelModel = prizeWheelModel;
        }

        public override void Execute()
        {
            _balanceModel.AddToBalance(_prizeWheelModel.TotalWin, BalanceType.token);
            Complete();
        }
    }
}
