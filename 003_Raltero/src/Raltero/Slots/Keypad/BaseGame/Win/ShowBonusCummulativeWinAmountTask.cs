/*
 * Sequence task that shows the free-spins running total win in the win box and completes
 * immediately. When the free-spins model says the running total should include the base-game win,
 * that win is added first.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.Win
{
    [SPKTask("ShowBonusCummulativeWinAmount")]
    public class ShowBonusCummulativeWinAmountTask : AbstractTask
    {
        [Inject]
        private IWinBoxExecutor _winBoxExecutor;

        [Inject]
        private IFreeSpinsModel _freeSpinsModel;

        public override void Execute()
        {
            long value = _freeSpinsModel.GetRunningTotalWin();
            if (_freeSpinsModel.RunningTotalShouldIncludeBaseGameWin)
            {
                // For example, a running total of 500 with a base-game win of 200 shows 700.
                value += _freeSpinsModel.BaseGameTotalWin;
            }

            _winBoxExecutor.ShowWinAmount(value);
            Complete();
        }
    }
}
