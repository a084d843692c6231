/*
 * Presenter that keeps a promotion view in step with the promotion service. On registering a view
 * it subscribes to update and end notices and applies the current list at once; Dispose removes
 * both subscriptions.
 */
using System;
using Frame.Purchases;
using UnityEngine;

namespace Raltero.Modules.Promotions
{
    public class StorePromotionPresenter : Presenter<IPromotionView>
    {
        private readonly IPromotionService _promotionService;
        private Promotion _mainPromo;

        public StorePromotionPresenter(IPromotionService promotionService)
        {
            _promotionService = promotionService;
        }
        
        public override void RegisterView(IPromotionView view)
        {
            base.RegisterView(view);
            _promotionService.PromosUpdated += OnPromotionsUpdated;
            _promotionService.PromoEnded += OnPromotionEnds;
            OnPromotionsUpdated();
        }

        private void OnPromotionsUpdated()
        {
            // The active flag counts enabled promotions of any tag, so the view can be active with
            // no store promotion shown.
            var hasEnabledPromos = _promotionService.Promotions.FindAll(promo => promo.Enabled).Count > 0;
            view.SetPromotionActive(hasEnabledPromos);

            _mainPromo = null;

            if(!hasEnabledPromos)
                return;

            foreach (var promotion in _promotionService.Promotions)
            {
                // Keeps the enabled STORE promotion with the highest Action value; the strict
                // comparison keeps the first on ties, so values 10, 25, 25 select the first 25.
                if (string.Equals(promotion.Tag, "STORE") && promotion.Enabled &&
                    (_mainPromo == null || promotion.Action.Value > _mainPromo.Action.Value))
                {
                    _mainPromo = promotion;
                }
            }

            if (_mainPromo != null)
            {
                view.SetPromoView(_mainPromo);
            }
        }

        private void OnPromotionEnds(string id)
        {
            // End notices for other promotion ids are ignored.
            if (_mainPromo == null || !string.Equals(_mainPromo.Id, id))
                return;

            _mainPromo = null;
            view.OnPromotionEnds();
        }

        public override void Dispose()
        {
            _promotionService.PromosUpdated -= OnPromotionsUpdated;
            _promotionService.PromoEnded -= OnPromotionEnds;
        }
    }
}
