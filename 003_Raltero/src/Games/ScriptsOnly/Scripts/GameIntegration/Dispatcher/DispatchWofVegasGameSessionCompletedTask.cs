/*
 * Sequence task run when the game session ends: it credits the session helper's TotalSessionWin to
 * the token balance and completes immediately. It differs from the bonus dispatch task only in
 * which helper total it adds, so a sequence that runs both calls AddToBalance once with each
 * amount.
 */
using Games.ScriptsOnly.Scripts;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Services.NetworkServices;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.GameIntegration.Dispatcher
{
    [SPKTask("DispatchWofVegasGameSessionCompleted")]
    public class DispatchWofVegasGameSessionCompletedTask : AbstractTask
    {
        private IBalanceModel _balanceModel;
        private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;

        public DispatchWofVegasGameSessionCompletedTask(IBalanceModel balanceModel,
            ISessionWinDataWofVegasHelper sessionWinDataWofVegasHelper)
        {
            _balanceModel = balanceModel;
            _sessionWinDataWofVegasHelper = sessionWinDataWofVegasHelper;
        }

        public override void Execute()
        {
            _balanceModel.AddToBalance(_sessionWinDataWofVegasHelper.TotalSessionWin, BalanceType.token);
            Complete();
        }
    }
}
