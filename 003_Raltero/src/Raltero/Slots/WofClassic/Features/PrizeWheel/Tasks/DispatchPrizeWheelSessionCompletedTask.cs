/*
 * Sequence task that credits the prize wheel model's total win to the token balance and completes
 * right away.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Services.NetworkServices;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
    [SPKTask("DispatchPrizeWheelSessionCompleted")]
    public class DispatchPrizeWheelSessionCompletedTask : AbstractTask
    {
        private IPrizeWheelModel _prizeWheelModel;
        private IBalanceModel _balanceModel;

        public DispatchPrizeWheelSessionCompletedTask(IBalanceModel balanceModel, IPrizeWheelModel prizeWheelModel)
        {
            _balanceModel = balanceModel;
            _prizeWheelModel = prizeWheelModel;
        }

        public override void Execute()
        {
            // The whole total is credited in one call, so running this more than once per session
            // adds the amount again.
            _balanceModel.AddToBalance(_prizeWheelModel.TotalWin, BalanceType.token);
            Complete();
        }
    }

}
