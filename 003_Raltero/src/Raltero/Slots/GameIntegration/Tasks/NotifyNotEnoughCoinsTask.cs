/*
 * Sequence task registered as NotifyNotEnoughCoins that, once Zenject has injected its
 * dependencies, passes the current total bet and balance to the out-of-coins delegate and
 * completes.
 */
using Raltero.Modules.Games;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameIntegration.Tasks
{
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("NotifyNotEnoughCoins")]
    public class NotifyNotEnoughCoinsTask : AbstractTask
    {
        PublishOutOfCoinsEvent OutOfCoinsAnalyticsDelegate;
        IBetModel betModel;
        IBalanceModel balanceModel;

        /// <summary>
        /// This uses method injection, so Execute relies on Zenject having called this first; until
        /// then the fields are null.
        /// </summary>
        [Inject]
        public void Initialise(PublishOutOfCoinsEvent outOfCoinsDelegate, IBetModel betModel, IBalanceModel balanceModel)
        {
            OutOfCoinsAnalyticsDelegate = outOfCoinsDelegate;
            this.betModel = betModel;
            this.balanceModel = balanceModel;
        }

        public override void Execute()
        {
            OutOfCoinsAnalyticsDelegate(betModel.CurrentTotalBet, balanceModel.Balance);
            this.Complete();
        }
    }
}
