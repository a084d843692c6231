/*
 * Holds when the balance model says the current total bet can be wagered from the token balance.
 * Both models arrive through Zenject method injection, so Init must run before isMet is called.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Balance.Conditions
{
    [SPKCondition("HasEnoughCoins", hasParameter: false)]
    public class HasEnoughCoinsCondition : ICondition
    {
        int param;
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
            return _balanceModel.CanWager(_betModel.CurrentTotalBet, BalanceType.token);
        }
    }
}
