/*
 * Fills one shop row from a BundleProduct and turns taps into purchase requests. SetProduct writes
 * the price, amount, promo strike-through, multiplier, medallion count, decorators and bonus
 * banner. It then rebinds the row and price buttons, so the same row can be reused for another
 * product. Both taps raise purchaseRequested with the row Index, the stored product and a tap-area
 * tag of "row" or "button".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Frame.Utils;
using Raltero.Modules.Analytics;
using Raltero.Modules.Purchases;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.Shop
{
    public class GrandProductItemView : MonoBehaviour
    {
        [SerializeField]
        protected TMP_Text PriceText;
        [SerializeField]
        protected TMP_Text AmountText;
        [SerializeField]
        protected Button RowButton;
        [SerializeField]
        protected Button PriceButton;

        [SerializeField]
        private TMP_Text _oldValueText;
        [SerializeField]
        private GameObject _oldValueLine;

        [SerializeField]
        private GameObject _multiplierContainer;
        [SerializeField]
        private TMP_Text _multiplierText;

        [SerializeField]
        private GameObject _medallionContainer;
        [SerializeField]
        private TMP_Text _medallionText;

        [SerializeField]
        private GameObject _infoBanner;
        [SerializeField]
        private TMP_Text _infoBannerText;

        [SerializeField]
        private List<GameObject> _bestValueDecorators;
        [SerializeField]
        private List<GameObject> _mostPopularDecorators;

        /// <summary>
        /// Single callback slot that both tap handlers invoke; while it is null, taps do nothing.
        /// </summary>
        public Action<ShopElementSelectedSignal> purchaseRequested;

        /// <summary>
        /// Sent as RowNumber in every request; SetProduct does not set it, so the owner must.
        /// </summary>
        public int Index { get; set; }
        private BundleProduct _product;

        protected NumberFormatInfo CurrencyFormat;

        public void SetProduct(BundleProduct product, bool showMultiplierIfPromo, bool showMedallions)
        {
            // A culture is built from the invariant name on each call and given a "$" symbol, so
            // "C2" renders a price of 4.99 as "$4.99" whatever the device locale.
            CurrencyFormat = new CultureInfo(CultureInfo.InvariantCulture.Name).NumberFormat;
            CurrencyFormat.CurrencySymbol = "$";
            _product = product;

            PriceText.text = product.Price.amount.ToString("C2", CurrencyFormat);
            AmountText.text = FormattingTools.FormatCoins(product.BalanceAmount);
            
            // Earlier listeners are removed first, so a reused row raises one request per tap
            // rather than one per product it has shown.
            ClearButtons();
            RowButton.onClick.AddListener(OnRowPressed);
            PriceButton.onClick.AddListener(OnButtonPressed);
            
            // Hidden parts are set active again for promo products, so a reused row shows them when a
            // later product has a promo.
            if (product != null && product.OriginalData != null && product.HasPromo)
            {
                _oldValueText.text = FormattingTools.FormatCoins(product.OriginalData.TokensAmount);
                _oldValueText.gameObject.SetActive(true);
                _oldValueLine.SetActive(true);
            }
            else
            {
                _oldValueText.gameObject.SetActive(false);
                _oldValueLine.SetActive(false);
            }

            // The multiplier badge needs the caller's flag, a promo, and original data to compare
            // against.
            _multiplierContainer.SetActive(showMultiplierIfPromo && product.HasPromo && product.OriginalData != null);
            if (product.HasPromo && product.OriginalData != null)
            {
                // Ratio of the promo amount to the original amount: 500 over 100 shows "5x". The
                // text is written even when the badge above is hidden.
                _multiplierText.text = product.BalanceAmount / product.OriginalData.TokensAmount + "x";
            }

            // The label is updated even when the container is hidden, for example for a count of
            // 0.
            _medallionContainer.SetActive(showMedallions && product.Medallions > 0);
            _medallionText.text = FormattingTools.FormatCoins(product.Medallions);

            // Whenever multiplier mode is requested, the best-value and most-popular decorators
            // are hidden, whether or not this product has a promo.
            _bestValueDecorators.ForEach(go => go.SetActive(!showMultiplierIfPromo && product.IsBestValue));
            _mostPopularDecorators.ForEach(go => go.SetActive(!showMultiplierIfPromo && product.IsMostPopular));

            _infoBannerText.text = $"+{product.PercentageIncrease}%";
            // Shown only for non-promo products with a positive increase: a PercentageIncrease of
            // 20 reads "+20%".
            _infoBanner.SetActive(!product.HasPromo && product.PercentageIncrease > 0);
        }

        private void OnRowPressed()
        {
            purchaseRequested?.Invoke(new ShopElementSelectedSignal()
            {
                RowNumber = Index,
                Product = _product,
                TapArea = "row"
            });
        }

        private void OnButtonPressed()
        {
            purchaseRequested?.Invoke(new ShopElementSelectedSignal()
            {
                RowNumber = Index,
                Product = _product,
                TapArea = "button"
            });
        }

        public void ClearButtons()
        {
            RowButton.onClick.RemoveAllListeners();
            PriceButton.onClick.RemoveAllListeners();
        }
    }
}
