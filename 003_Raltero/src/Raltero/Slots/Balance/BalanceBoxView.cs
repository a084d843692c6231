/*
 * Unity view that writes the presenter's balance into a text field as formatted coins. It shows
 * the current balance once at injection, then each value ShowBalance raises, and unsubscribes when
 * destroyed.
 */
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Balance
{
    public class BalanceBoxView : MonoBehaviour
    {
        [Inject] private IBalanceBoxPM _balanceBoxPm;
        [SerializeField] private TextFieldWrapper _balanceText;

        [Inject]
        public void Initialize()
        {
            _balanceBoxPm.ShowBalance += OnShowBalance;
            _balanceText.text = FormattingTools.FormatCoins(_balanceBoxPm.CurrentBalance);
        }
        
        private void OnShowBalance(long balance)
        {
            _balanceText.text = FormattingTools.FormatCoins(balance);
        }
        
        private void OnDestroy()
        {
            _balanceBoxPm.ShowBalance -= OnShowBalance;
        }
    }
}
