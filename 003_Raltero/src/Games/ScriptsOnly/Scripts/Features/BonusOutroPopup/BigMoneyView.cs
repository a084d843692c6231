/*
 * Counts a coin display up from zero to a payout and then reports back to the presenter. Init
 * subscribes to the presenter's OnShowBigMoney event, and each event starts a fresh CountUpTween.
 * Update advances that tween every frame and writes the formatted value into the text field. When
 * the tween finishes, Update drops it and calls NotifyBigMoneyFinished, which runs the callback
 * the presenter stored in ShowBigMoney.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Utils;
using TMPro;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.BonusOutroPopup
{
    public class BigMoneyView : MonoBehaviour
    {
        [SerializeField]
        private long duration = 3;

        [SerializeField] 
        private TextFieldWrapper text;

        private IBonusOutroPopupPresenter _bonusOutroPopupPresenter;
        private CountUpTween _countUpTween;

        [Inject]
        public void Init(IBonusOutroPopupPresenter bonusOutroPopupPresenter)
        {
            _bonusOutroPopupPresenter = bonusOutroPopupPresenter;
            _bonusOutroPopupPresenter.OnShowBigMoney += OnShowBigMoney;
        }

        private void OnShowBigMoney(long value)
        {
            // A new tween on each event, so a second event during a count restarts the display
            // from zero.
            _countUpTween = new CountUpTween();
            _countUpTween.Init(0, value, duration);
        }

        private void Update()
        {
            // No tween means the view is idle and the text is left unchanged.
            if (_countUpTween == null)
            {
                return;
            }
            
            _countUpTween.Tick(Time.deltaTime);
            text.text = FormattingTools.FormatCoins(_countUpTween.CurrentValue);
            
            if (_countUpTween.IsFinished())
            {
                // The tween is cleared before notifying, so the finish callback runs once per
                // count-up.
                _countUpTween = null;
                _bonusOutroPopupPresenter.NotifyBigMoneyFinished();
            }
        }

        private void OnDestroy()
        {
            // Unsubscribes so the presenter does not keep calling a destroyed view.
            _bonusOutroPopupPresenter.OnShowBigMoney -= OnShowBigMoney;
        }
    }
}
