/*
 * Sequence task that pays out the mini-game win. It takes the amount returned by the claim model's
 * Collect, adds it to the token balance when it is positive, and then completes without waiting on
 * anything.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameFeatures.Dond.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDDispatchMiniGameWinAmount")]
    public class DONDDispatchMiniGameWinAmountTask : AbstractTask
    {
        private readonly DondClaimModel _claimModel;
        private readonly IBalanceModel _balanceModel;

        private DONDDispatchMiniGameWinAmountTask(IBalanceModel balanceModel, DondClaimModel claimModel)
        {
            _claimModel = claimModel;
            _balanceModel = balanceModel;
        }

        public override void Execute()
        {
            var dragonAmount = _claimModel.Collect();
            // A zero or negative result from Collect credits nothing, but the task still
            // completes.
            if ( dragonAmount > 0)
                _balanceModel.AddToBalance(dragonAmount, BalanceType.token);
            Complete();
        }
    }
}
