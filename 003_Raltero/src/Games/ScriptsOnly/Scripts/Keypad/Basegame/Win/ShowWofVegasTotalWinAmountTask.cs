/*
 * Sequence task that shows the helper's TotalSessionWin, which leaves out any bonus feature
 * payout, in the win box. It calls Complete as soon as ShowWinAmount returns, without waiting on a
 * callback.
 */
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Keypad.Basegame.Win
{
    /// <summary>
    /// Used to update the Win Box Text.
    /// </summary>
    [SPKTask("ShowWofVegasTotalWinAmount")]
    public class ShowWofVegasTotalWinAmountTask : AbstractTask
    {
        [Inject] private IWinBoxExecutor _winBoxExecutor;
        [Inject] private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;

        public override void Execute()
        {
            _winBoxExecutor.ShowWinAmount(_sessionWinDataWofVegasHelper.TotalSessionWin);
            Complete();
        }
    }
}
