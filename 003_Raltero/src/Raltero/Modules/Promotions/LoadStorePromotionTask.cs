/*
 * Orchestration task that shows a promotion dialog when any enabled promotion exists and a day has
 * passed since this instance last showed one. It instantiates a promotion prefab and puts it in a
 * container dialog whose button opens the shop. The task completes when the dialog calls back
 * PromotionLoaded, when it skips showing, or when execution throws.
 */
using System;
using Frame.AssetLoading;
using Frame.Analytics;
using Frame.Logger;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using Frame.Purchases;
using Frame.ScreenManagement;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Promotions
{
    /// <summary>
    /// Task For Loading Shop Dynamically
    /// </summary>
    public class LoadStorePromotionTask : TimedAbstractTask
    {
        private const string ContainedPromotionAssetName = "TextPromo_Prefab";
        private IPromotionService _networkPromotionService;
        private IPopupService _popupService;
        private IAssetLoadingService _assets;
        private Raltero.Modules.Shop.IShopService _shopService;

        [Inject]
        private void Init(IPromotionService promotionService, IPopupService popupService, IAssetLoadingService assetLoadingService, Raltero.Modules.Shop.IShopService shopService)
        {
            _networkPromotionService = promotionService;
            _popupService = popupService;
            _assets = assetLoadingService;
            _shopService = shopService;
        }

        /// <summary>
        /// The gap between shows, 24 × 60 = 1440 minutes.
        /// </summary>
        private const int minimumShowIntervalMinutes = 24 * 60;
        
        /// <summary>
        /// Starts one interval in the past, so the first run on a new instance is never held back;
        /// the time is kept per task instance.
        /// </summary>
        private DateTime lastShownDate = DateTime.Now.AddMinutes(-minimumShowIntervalMinutes);
        
        
        public override void Execute()
        {
            try
            {
                base.Execute();

                RalteroLog.LeaveBreadcrumbTrail();

                // Skips and completes when no promotion is enabled or fewer than 1440 minutes have
                // passed since the last show, so a run 600 minutes after a show is skipped.
                if (_networkPromotionService.Promotions.FindAll(promo => promo.Enabled).Count == 0 ||
                    (DateTime.Now - lastShownDate).TotalMinutes < minimumShowIntervalMinutes)
                {
                    Complete();
                    return;
                }
                
                _assets.InstantiatePrefab(ContainedPromotionAssetName, 
                    delegate(GameObject instance)
                    {
                        _popupService.ShowContainerDialog("Get stoked!", "There's a Token deal for YOU live right now.", "STOCK UP", 
                            instance, null,
                            delegate
                            {
                                _shopService.OpenShop(ShopFromPromoPopupTrigger);
                            }, true, PromotionLoaded, true, true);
                        
                    },
                    null);
            }
            catch (Exception)
            {
                Complete();
            }
        }

        private static readonly string ShopFromPromoPopupTrigger = "ShopFromPromoPopup";

        
        private void PromotionLoaded()
        {
            // The interval restarts from the moment the dialog calls back, not from when Execute
            // ran.
            lastShownDate = DateTime.Now;
            Complete();
        }
    }
}
