/*
 * Sequence task that writes one win figure to the win box and completes within the same call. The
 * constructor's bool, declared as the ShouldShowAccumulatedTumblingWin parameter, picks between
 * the accumulated tumbling win and the total win from the win data provider.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Keypad.BaseGame.Win
{
    [SPKTask("ShowTotalWinAmount")]
    [SPKParameter("ShouldShowAccumulatedTumblingWin", typeof(bool))]
    public class ShowTotalWinAmountTask : AbstractTask
    {
        private IWinBoxExecutor _winBoxExecutor;
        private IWinDataProvider _winDataProvider;
        private bool _shouldShowAccumulatedTumblingWin;

        public ShowTotalWinAmountTask(
            IWinBoxExecutor winBoxExecutor,
            IWinDataProvider winDataProvider,
            bool shouldShowAccumulatedTumblingWin
        )
        {
            _winBoxExecutor = winBoxExecutor;
            _winDataProvider = winDataProvider;
            _shouldShowAccumulatedTumblingWin = shouldShowAccumulatedTumblingWin;
        }

        public override void Execute()
        {
            // Fixed at construction. With the parameter true, the box shows AcummulatedTumblingWin
            // even when TotalWin differs.
            if (_shouldShowAccumulatedTumblingWin)
            {
                _winBoxExecutor.ShowWinAmount(_winDataProvider.AcummulatedTumblingWin);
            }
            else
            {
                _winBoxExecutor.ShowWinAmount(_winDataProvider.TotalWin);
            }

            Complete();
        }
    }
}
