/*
 * Unity view that shows the formatted balance raised by the balance presenter in a child Text, and
 * toggles its own visibility on the presenter's requests. A show request activates the object only
 * when a toolbar service is bound and has no balance widget of its own; a hide request always
 * deactivates it.
 */
using Raltero.Modules.Games;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Balance.View
{
    public class BalanceView : MonoBehaviour
    {
        private Text balanceText;
        private bool _hideBalance = true;
        [Inject]
        public void Init(IBalancePM balancePM, IInGameToolbarService toolbar = null)
        {
            balancePM.UpdateDisplayedBalance += OnShowBalance;
            balancePM.SetVisibleRequested += OnSetVisibleRequested;
            balancePM.SetInvisibleRequested += OnSetInvisibleRequested;
            // Passing true also searches inactive children, so the text is found even when the
            // object starts hidden.
            balanceText = GetComponentInChildren<Text>(true);
            balanceText.text = FormattingTools.FormatCoins(balancePM.CurrentBalance);
            // Recomputed here, so the initial true only applies if a show request arrives before
            // injection.
            _hideBalance = toolbar == null || toolbar.HasBalanceWidget;
        }
            
        private void OnShowBalance(long balance)
        {
            balanceText.text = FormattingTools.FormatCoins(balance);
        }

        private void OnSetVisibleRequested()
        {
            gameObject.SetActive(!_hideBalance);
        }

        private void OnSetInvisibleRequested()
        {
            gameObject.SetActive(false);
        }
    }
}
