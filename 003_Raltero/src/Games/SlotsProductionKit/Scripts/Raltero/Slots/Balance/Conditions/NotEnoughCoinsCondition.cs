/*
 * The inverse of the token wager check: this holds when the current total bet cannot be wagered
 * from the token balance. Both models are injected through Init, which must run before isMet.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Balance.Conditions
{
    [SPKCondition("NotEnoughCoins", hasParameter: false)]
    public class NotEnoughCoinsCondition : ICondition
    {
        private IBalanceModel _balanceModel;
        private IBetModel _betModel;
    
        [Inject]
        public void Init(IBalanceModel balanceModel, IBetModel betModel)
        {
            _balanceModel = balanceModel;
            _betModel = betModel;
        }

        public bool isMet()
        {
            return !_balanceModel.CanWager(_betModel.CurrentTotalBet, BalanceType.token);
        }
    }
}
