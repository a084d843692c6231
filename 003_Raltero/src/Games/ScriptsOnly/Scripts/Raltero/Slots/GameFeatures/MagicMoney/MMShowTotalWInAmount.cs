/*
 * Shows a win amount in the win box, picking the accumulated tumbling win or the total win
 * according to the ShouldShowAccumulatedTumblingWin parameter. When the current spin's game state
 * is "RESPINS", it then shows the magic scatter view's accumulated prize. Because that is a second
 * ShowWinAmount call, it replaces the first value in that state. The task completes synchronously.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMShowTotalWInAmount")]
    [SPKParameter("ShouldShowAccumulatedTumblingWin", typeof(bool))]
    public class MMShowTotalWInAmount : AbstractTask
    {
        private IWinBoxExecutor _winBoxExecutor;
        private ISpinDataProvider _spinDataProvider;
        private IMMMagicScatterPresenter _iMMMagicScatterPresenter;
        private IWinDataProvider _winDataProvider;
        private bool _shouldShowAccumulatedTumblingWin;

        public MMShowTotalWInAmount(IMMMagicScatterPresenter iMMMagicScatterPresenter, IWinBoxExecutor winBoxExecutor,IWinDataProvider winDataProvider,
            ISpinDataProvider spinDataProvider,
           bool shouldShowAccumulatedTumblingWin)
        {
            _spinDataProvider = spinDataProvider;
            _winBoxExecutor = winBoxExecutor;
            _winDataProvider = winDataProvider;
            _shouldShowAccumulatedTumblingWin = shouldShowAccumulatedTumblingWin;
            _iMMMagicScatterPresenter = iMMMagicScatterPresenter;
        }

        public override void Execute()
        {
            if (_shouldShowAccumulatedTumblingWin)
            {
                _winBoxExecutor.ShowWinAmount(_winDataProvider.AcummulatedTumblingWin);
            }
            else
            {
                _winBoxExecutor.ShowWinAmount(_winDataProvider.TotalWin);
            }

            // An exact, case-sensitive match on the state string; any other state keeps the value
            // chosen above.
            if (_spinDataProvider.CurrentSpinResult.GameState == "RESPINS")
            {
                // The spin result must hold a "respinsTotalWin" entry whose text parses as a long;
                // otherwise the indexer or long.Parse throws and the task never completes.
                long respinsTotalWin = long.Parse(_spinDataProvider.CurrentSpinResult.GameSpecificValues["respinsTotalWin"].ToString());
                _winBoxExecutor.ShowWinAmount(_iMMMagicScatterPresenter.View.GetAccumulatedPrize());
            }
            Complete();
        }
    }
}
