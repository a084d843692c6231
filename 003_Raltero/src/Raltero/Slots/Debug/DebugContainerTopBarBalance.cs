/*
 * Debug view that mirrors the balance model into a UI text. On each update it writes the new
 * balance and ignores the old value and the balance type.
 */
using Raltero.Services.NetworkServices;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace Raltero.Slots.Debug
{
    public class DebugContainerTopBarBalance : MonoBehaviour
    {
        public Text balanceText;

        private IBalanceModel _balanceModel;
    
        [Inject]
        public void Init(IBalanceModel balanceModel)
        {
            _balanceModel = balanceModel;
            _balanceModel.BalanceUpdated += OnBalanceUpdated;
        }
    
    
        private void OnBalanceUpdated(long oldBalance, long newBalance, BalanceType balanceType = BalanceType.token)
        {
            balanceText.text = newBalance.ToString();
        }
        
        private void OnDestroy()
        {
            // Detaching here stops the model from calling into this destroyed object.
            _balanceModel.BalanceUpdated -= OnBalanceUpdated;
        }
    }
}
