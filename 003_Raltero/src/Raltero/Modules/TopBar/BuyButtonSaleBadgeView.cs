/*
 * Sale badge on the buy button. It registers with a promotion presenter on Start and disposes that
 * presenter on destroy. The presenter then drives it: SetPromoView gives the timer the promotion
 * window and the current UTC time in milliseconds, and SetPromotionActive toggles an Animator bool
 * that hides the badge when the promotion is inactive.
 */
using Frame.Purchases;
using Raltero.Modules.Promotions;
using System;
using Raltero.Modules.Utility;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Raltero.Modules.TopBar
{
    public class BuyButtonSaleBadgeView : MonoBehaviour, IPromotionView
    {
        private Presenter<IPromotionView> _promoPresenter;

        [SerializeField] private string _hiddenBool = "Hidden";
        [SerializeField] private Animator animator;
        [SerializeField] private TimerView _promoTimer;

        [Inject]
        private void Init(Presenter<IPromotionView> promoPresenter)
        {
            _promoPresenter = promoPresenter;
        }

        private void Start()
        {
            _promoPresenter.RegisterView(this);
        }

        public void SetPromoView(Promotion promotion)
        {
            _promoTimer.UpdateValues(DateToMs(promotion.From), DateToMs(promotion.To), DateToMs(DateTime.UtcNow));
        }

        private long DateToMs(DateTime time)
        {
            // Ticks count 100 ns units from year 1, so this is milliseconds since year 1, not
            // since the Unix epoch; all three timer values share this base.
            return time.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public void SetPromotionActive(bool active)
        {
            // The Animator bool means hidden, so it is set to the inverse of active.
            animator.SetBool(_hiddenBool, active == false);
        }

        public void OnPromotionEnds()
        {
            SetPromotionActive(false);
        }

        private void OnDestroy()
        {
            _promoPresenter.Dispose();
        }
    }
}
