/*
 * Sequence task run when the bonus finishes: it credits the session helper's BonusWin to the token
 * balance and completes immediately, without waiting on any callback. BonusWin is read when the
 * task executes, so the helper must hold the bonus result by then.
 */
using Games.ScriptsOnly.Scripts;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.GameIntegration.Dispatcher
{
    [SPKTask("DispatchWofVegasBonusCompleted")]
    public class DispatchWofVegasBonusCompletedTask : AbstractTask
    {
        private IBalanceModel _balanceModel;
        private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;

        public DispatchWofVegasBonusCompletedTask(IBalanceModel balanceModel,
            ISessionWinDataWofVegasHelper sessionWinDataWofVegasHelper)
        {
            _balanceModel = balanceModel;
            _sessionWinDataWofVegasHelper = sessionWinDataWofVegasHelper;
        }

        public override void Execute()
        {
            _balanceModel.AddToBalance(_sessionWinDataWofVegasHelper.BonusWin, BalanceType.token);
            Complete();
        }
    }
}
