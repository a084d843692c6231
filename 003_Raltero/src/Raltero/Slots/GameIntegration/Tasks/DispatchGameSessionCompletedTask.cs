using Raltero.Services.NetworkServices;
using Raltero.Slots.Sequences;
using Raltero.Slots.Multiplier;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameIntegration.Tasks
{
    /// <summary>
    /// Task that adds the total session win to the token balance when the machine round is done.
    /// </summary>
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("DispatchGameSessionCompleted")]
    public class DispatchGameSessionCompletedTask : AbstractTask
    {
        /// <summary>
        /// Set by Zenject method injection and null until Initialize has run.
        /// </summary>
        IBalanceModel _balanceModel;
        ISessionWinDataProvider _sessionWinProvider;

        [Inject]
        public void Initialize(
            IBalanceModel balanceModel,
            ISessionWinDataProvider sessionWinProvider)
        {
            _balanceModel = balanceModel;
            _sessionWinProvider = sessionWinProvider;
        }

        public override void Execute()
        {
            // Adds the whole session win to the token balance each time the task runs.
            _balanceModel.AddToBalance(_sessionWinProvider.TotalSessionWin, BalanceType.token);
            Complete();
        }
    }
}
