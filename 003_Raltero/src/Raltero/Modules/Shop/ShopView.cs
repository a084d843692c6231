/*
 * Shop popup view that lists bundle products and shows an optional promotion banner with a
 * countdown. Zenject injects the shop presenter, the promotion presenter and the shop service.
 * Start registers this view with the promotion presenter and then the shop presenter, which fills
 * the list through PopulateProducts. Product taps are forwarded as ProductSelected. The view
 * closes on the close button, on the service's CloseShopEvent, or when the promotion ends;
 * OnDestroy disposes both presenters and unsubscribes from the service event.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.Promotions;
using Raltero.Modules.Purchases;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Shop
{
    public class ShopView : PopupScreenView, IPromotionView
	{
		[SerializeField] private TimerView _promoTimer;
		[SerializeField] private GameObject _promoTimerContainer;
		[SerializeField] private Image _headerImage;
		[SerializeField] private RawImage _promotionBanner;
		[SerializeField] private GameObject _productsContainer;

		private Presenter<IPromotionView> _promoPresenter;	
		private Presenter<ShopView> _presenter;

		private List<GrandProductItemView> _productsView;

        public event System.Action<ShopElementSelectedSignal> ProductSelected;

		private IShopService _shopService;

        /// <summary>
        /// Remaining promotion time from the timer, which the presenter stamps onto its analytics
        /// signals.
        /// </summary>
        public long PromoMsLeft => _promoTimer.MsLeft;

        [Inject]
		private void Init(Presenter<ShopView> presenter, Presenter<IPromotionView> promoPresenter, IShopService shopService)
		{
			_presenter = presenter;

			_promoPresenter = promoPresenter;

			_productsView = new List<GrandProductItemView>();

			_shopService = shopService;
			_shopService.CloseShopEvent += StartClosePopup;

			// Product slots are the container's existing children, taken in hierarchy order. A
			// child without GrandProductItemView adds a null entry.
			foreach (Transform product in _productsContainer.transform)
            {
            	_productsView.Add(product.GetComponent<GrandProductItemView>());
            }

			// The banner stays hidden until SetPromoView finds a promotion image.
			if (_promotionBanner != null)
			{
				_promotionBanner.gameObject.SetActive(false);
			}
		}

		protected override void Start()
		{
            base.Start();

			_promoPresenter.RegisterView(this);
			
			_presenter.RegisterView(this);

			CloseButton.onClick.AddListener(() =>
            {
                // Clears both the base and the product button listeners before closing.
                CleanButtons();
                StartClosePopup();
            });
		}

		public void PopulateProducts(List<IStoreProduct> products, bool partialOrMultiplePromos, bool showMedallions)
		{
			RalteroLog.LeaveBreadcrumbTrail();
			RalteroLog.LeaveBreadcrumbTrail(string.Format("List of products to populate is null: {0}", products == null), "ShopView", "PopulateProducts");
			// Works on a copy sorted by ascending price amount, so the caller's list keeps its
			// order.
			List<IStoreProduct> sortedProducts = new List<IStoreProduct>(products);
			sortedProducts.Sort((prod1, prod2) => prod1.Price.amount.CompareTo(prod2.Price.amount));
			RalteroLog.LeaveBreadcrumbTrail(string.Format("ShopView gameobject is null: {0}", gameObject == null), "ShopView", "PopulateProducts");
			this.gameObject.SetActive(true);
			RalteroLog.LogDebug(string.Format("Products view is null: {0}", _productsView == null), "ShopView", "PopulateProducts");
			// Slot i gets the i-th cheapest product, then moves to that product's position in the
			// original list, so the original order is what shows on screen. Example: products [B
			// at 5, A at 2] sort to [A, B]; slot 0 holds A at sibling index 1, and slot 1 holds B
			// at index 0. Slots beyond the product count are hidden.
			for (int i = 0; i < _productsView.Count; i++)
            {
                if (i < sortedProducts.Count)
                {
                    RalteroLog.LeaveBreadcrumbTrail(string.Format("Setting product view element: {0}", i), "ShopView", "PopulateProducts");
                    RalteroLog.LeaveBreadcrumbTrail(string.Format("Product {0}. Gameobject is null: {1}", i, _productsView[i] == null), "ShopView", "PopulateProducts");

                    _productsView[i].gameObject.SetActive(true);

                    RalteroLog.LeaveBreadcrumbTrail(string.Format("Setting Bundle product for element {0}", i), "ShopView", "PopulateProducts");
                    // The as cast turns a non-bundle product into null before it reaches
                    // SetProduct.
                    _productsView[i].SetProduct(sortedProducts[i] as BundleProduct, partialOrMultiplePromos, showMedallions);
                    var index = i;
                    _productsView[i].Index = index;
                    _productsView[i].purchaseRequested += SelectProduct;

                    _productsView[i].transform.SetSiblingIndex(products.IndexOf(sortedProducts[i]));
                }
                else
                {
                    RalteroLog.LeaveBreadcrumbTrail(string.Format("Deactivating product view element: {0}", i), "ShopView", "PopulateProducts");
                    RalteroLog.LeaveBreadcrumbTrail(string.Format("Product {0}. Gameobject is null: {1}", i, _productsView[i] == null), "ShopView", "PopulateProducts");
                    _productsView[i].gameObject.SetActive(false);
                }
			}
        }

        private void SelectProduct(ShopElementSelectedSignal signal)
        {
            ProductSelected?.Invoke(signal);
        }
        protected override void CleanButtons()
        {
            base.CleanButtons();
            for (int i = 0; i < _productsView.Count; i++)
            {
                _productsView[i].ClearButtons();
            }
        }
        protected override void OnDestroy()
		{
			base.OnDestroy();

			_presenter.Dispose();
			_promoPresenter.Dispose();
            // Unsubscribing stops the shared singleton service from calling into this destroyed
            // view on the next OpenShop or CloseShop.
            _shopService.CloseShopEvent -= StartClosePopup;
		}

		public void SetPromoView(Promotion promotion)
		{
			if (_promotionBanner == null)
			{
				return;
			}

			var promoImage = promotion.Images[ImageType.BUTTON];

			bool hasPromoImage = promoImage != null;

			_headerImage.gameObject.SetActive(!hasPromoImage);
			_promotionBanner.gameObject.SetActive(hasPromoImage);

			if (hasPromoImage)
			{
				_promotionBanner.texture = promoImage;
                var width = _promotionBanner.rectTransform.rect.width;
				// Sets the banner height to keep the image's aspect ratio at the current width.
				// For example, width 600 with a 1024x512 image gives height 300.
				_promotionBanner.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, width * promoImage.height / promoImage.width);
			}

			_promoTimerContainer.gameObject.SetActive(true);
			// All three times share one tick epoch, so the timer gets consistent millisecond
			// values.
			_promoTimer.UpdateValues(DateToMs(promotion.From), DateToMs(promotion.To), DateToMs(System.DateTime.UtcNow));
		}

		private long DateToMs(DateTime time)
		{
			// Ticks are 100 ns, so dividing by TicksPerMillisecond (10,000) gives milliseconds
			// since DateTime.MinValue.
			return time.Ticks / TimeSpan.TicksPerMillisecond;
		}

		/// <summary>
		/// Banner and timer switch together, and the header shows only while no promotion is
		/// active.
		/// </summary>
		public void SetPromotionActive(bool active)
		{
			if (_promotionBanner != null)
			{
				_promotionBanner.gameObject.SetActive(active);
			}
			_promoTimerContainer.gameObject.SetActive(active);
			_headerImage.gameObject.SetActive(!active);
		}

		public void OnPromotionEnds()
		{
			StartClosePopup();
		}
	}
}
