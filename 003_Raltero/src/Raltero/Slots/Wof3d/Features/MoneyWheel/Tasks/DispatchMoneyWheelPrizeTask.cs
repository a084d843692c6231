/*
 * A sequence task that credits the money wheel payout to the player's balance as tokens. It then
 * completes in the same call, so the next task in the sequence starts at once.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;

namespace Raltero.Slots.Wof3d.Features.MoneyWheel.Tasks
{
    [SPKTask("Wof3dDispatchMoneyWheelPrize")]
    public class DispatchMoneyWheelPrizeTask : AbstractTask
    {
        private readonly IBalanceModel _balanceModel;
        private readonly IMoneyWheelModel _moneyWheelModel;

        public DispatchMoneyWheelPrizeTask(IBalanceModel balanceModel, IMoneyWheelModel moneyWheelModel)
        {
            _balanceModel = balanceModel;
            _moneyWheelModel = moneyWheelModel;
        }

        /// <summary>
        /// Payout is read when the task runs, so the model must already hold the result of the
        /// current wheel spin.
        /// </summary>
        public override void Execute()
        {
            _balanceModel.AddToBalance(_moneyWheelModel.Payout, BalanceType.token);
            Complete();
        }
    }
}
