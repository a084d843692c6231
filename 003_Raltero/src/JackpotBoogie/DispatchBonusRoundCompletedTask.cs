/*
 * Finishes a bonus round by crediting the round's total win to the token balance and showing that
 * amount in the win box. Services arrive through Zenject method injection in Initialize, and the
 * task completes synchronously inside Execute.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Zenject;

namespace JackpotBoogie
{
    [SPKTask("DispatchBonusRoundCompleted")]
    public class DispatchBonusRoundCompletedTask : AbstractTask
    {
        private IBalanceModel _balanceModel;
        private IBonusRoundModel _bonusRoundModel;
        private IWinBoxExecutor _winBoxExecutor;

        [Inject]
        public void Initialize(IBalanceModel balanceModel, IBonusRoundModel bonusRoundModel,
            IWinBoxExecutor winBoxExecutor)
        {
            _balanceModel = balanceModel;
            _bonusRoundModel = bonusRoundModel;
            _winBoxExecutor = winBoxExecutor;
        }

        public override void Execute()
        {
            _balanceModel.AddToBalance(_bonusRoundModel.TotalWin, BalanceType.token);
            _winBoxExecutor.ShowWinAmount(_bonusRoundModel.TotalWin);

            // Completes in the same call, so the next task starts right away.
            Complete();
        }
    }
}
