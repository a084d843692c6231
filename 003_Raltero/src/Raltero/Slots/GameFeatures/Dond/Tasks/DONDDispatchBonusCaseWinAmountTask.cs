/*
 * Sequence task that credits the bonus-case win from the current spin result to the token balance.
 * It reads the bonusCaseWin value from the spin's game-specific values and adds it only when
 * positive. It completes at once, since no callback is involved.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameFeatures.Dond.SpinService;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDDispatchBonusCaseWinAmount")]
    public class DONDDispatchBonusCaseWinAmountTask : AbstractTask
    {
        private readonly IBalanceModel _balanceModel;
        private readonly ISpinDataProvider _spinDataProvider;

        public DONDDispatchBonusCaseWinAmountTask(IBalanceModel balanceModel, ISpinDataProvider spinDataProvider)
        {
            _balanceModel = balanceModel;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            // The (long) cast unboxes the stored object, so it throws InvalidCastException if the
            // value was boxed as another numeric type such as int or double.
            var bcAmount = (long)_spinDataProvider.CurrentSpinResult.GameSpecificValues[DondSpinValueEnum.bonusCaseWin.ToString()];
            // Zero or negative amounts leave the balance untouched, but Complete is still reached
            // so the sequence moves on.
            if ( bcAmount > 0)
                _balanceModel.AddToBalance(bcAmount, BalanceType.token);
            Complete();
        }
    }
}
