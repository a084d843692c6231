/*
 * A sequence task, registered under the name "NotifyPlaceWagerAtempt", that passes the current
 * total bet to the balance model's token wager check and then completes.
 */
using Assets.Common_UI.Raltero.Slots.Raltero.Slots.GameTools;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.Controllers;
using Raltero.Slots.GameFeatures.Features.Base;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameIntegration.Dispatcher
{
    [SPKTask("NotifyPlaceWagerAtempt")]
    public class NotifyPlaceWagerAtemptTask : AbstractTask
    {
        private IBetModel _betModel;
        private IBalanceModel _balanceModel;

        public NotifyPlaceWagerAtemptTask(IBalanceModel balanceModel, IBetModel betModel)
        {
            _balanceModel = balanceModel;
            _betModel = betModel;
        }

        public override void Execute()
        {
            // Complete() is called directly after this call in the same method, so the sequence
            // moves on without waiting for anything.
            _balanceModel.CanWager(_betModel.CurrentTotalBet, BalanceType.token);
            Complete();
        }
    }
}
