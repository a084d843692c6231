/*
 * Writes boost prices into text labels and works out the combo discount shown on the wager screen.
 * Prices come from ProductPurchaseConfigModel, where each product's creditTierDictionary is keyed
 * by a bet amount and holds prices indexed by position. That position is either 0 or a count of
 * boosts already bought, taken from BoostsModel. The mediator sets IsCreditsEnabled and the three
 * models; SetCredits needs all three and runs again whenever the wager screen's interaction is
 * toggled. Every label is optional and is skipped when unassigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CreditsView : VBSceneView
    {
        /// <summary>
        /// Shown instead of a percentage when credits are disabled; DISCOUNT_TEXT_ON_BET takes the
        /// whole-number percentage as {0}.
        /// </summary>
        private static string DISCOUNT_TEXT_DEFAULT = "HOT ITEM!";
        private static string DISCOUNT_TEXT_ON_BET = "SAVE {0}%";

        [SerializeField]
        public TextMeshProUGUI comboDiscountText;

        [SerializeField]
        public TextMeshProUGUI _WildBallCredits;

        [SerializeField]
        public TextMeshProUGUI _BonusPatternCredits;

        [SerializeField]
        public TextMeshProUGUI _ExtraPatternCredits;

        [SerializeField]
        public TextMeshProUGUI _ComboCredits;

        [SerializeField]
        public TextMeshProUGUI _SingleDaubCredits;

        [SerializeField]
        public TextMeshProUGUI _ExtraBallsCredits;

        [SerializeField]
        public TextMeshProUGUI _ExtraDaubCredits;

        public ProductPurchaseConfigModel productConfigModel { get; set; }
        public GameModel gameModel { get; set; }
        public BoostsModel boostModel { get; set; }
        public bool IsCreditsEnabled { get; set; }

        public override bool InitView()
        {
            base.InitView();
            // Only the wild ball, bonus pattern, extra pattern and combo labels are shown or
            // hidden here; the single daub, extra ball and extra daub labels keep their scene
            // state.
            ShowCreditElements(IsCreditsEnabled);
            return true;
        }

        public override void Cleanup()
        {
            Destroy(_WildBallCredits);
            Destroy(_BonusPatternCredits);
            Destroy(_ExtraPatternCredits);
            Destroy(_ComboCredits);
            Destroy(_SingleDaubCredits);
            Destroy(_ExtraBallsCredits);
            Destroy(_ExtraDaubCredits);
            Destroy(comboDiscountText);
            base.Cleanup();
        }

        private void ShowCreditElements(bool show)
        {
            if (_WildBallCredits != null)
            {
                _WildBallCredits.gameObject.SetActive(show);
            }
            if(_BonusPatternCredits != null)
            {
                _BonusPatternCredits.gameObject.SetActive(show);
            }
            if (_ExtraPatternCredits != null)
            {
                _ExtraPatternCredits.gameObject.SetActive(show);
            }
            if (_ComboCredits != null)
            {
                _ComboCredits.gameObject.SetActive(show);
            }
        }

        public void SetCredits()
        {
            // Most products are priced by total bet: betPerCard 50 with 4 cards looks up key 200.
            long totalBet = gameModel.betPerCard * gameModel.cardsSelected;
            if (_WildBallCredits != null)
            {
                _WildBallCredits.text = productConfigModel.GetProductByName("wild_balls").creditTierDictionary[totalBet][0].ToString();
            }
            if (_BonusPatternCredits != null)
            {
                _BonusPatternCredits.text = productConfigModel.GetProductByName("bonus_patterns").creditTierDictionary[totalBet][0].ToString();
            }
            if (_ExtraPatternCredits != null)
            {
                _ExtraPatternCredits.text = productConfigModel.GetProductByName("extra_patterns").creditTierDictionary[totalBet][0].ToString();
            }
            if (_ComboCredits != null)
            {
                _ComboCredits.text = productConfigModel.GetProductByName("combo_pack").creditTierDictionary[totalBet][0].ToString();
            }
            if (_SingleDaubCredits != null)
            {
                // Single daub is keyed by the per-card bet, not the total, and its tier index is
                // the number of single daubs already bought, so the price moves with each
                // purchase.
                _SingleDaubCredits.text =
                    productConfigModel.GetProductByName("single_daub").creditTierDictionary[gameModel.betPerCard][
                        boostModel.numberOfSingleDaubsPurchased].ToString();
            }
            // Skipped when extra balls are unavailable, which leaves the last written text in
            // place; the tier index adds the extra balls and extra daubs already bought.
            if (_ExtraBallsCredits != null && boostModel.isExtraBallsAvailable())
            {
                _ExtraBallsCredits.text =
                productConfigModel.GetProductByName("extra_balls").creditTierDictionary[totalBet][
                    boostModel.numberOfExtraBallsPurchased + boostModel.numberOfExtraDaubsPurchased].ToString();
            }
            if (_ExtraDaubCredits != null)
            {
                // The tier index here is the number of extra balls bought.
                _ExtraDaubCredits.text =
                    productConfigModel.GetProductByName("extra_daubs").creditTierDictionary[totalBet][
                        boostModel.numberOfExtraBallsPurchased].ToString();
            }

            SetComboDiscountText(totalBet);
        }

        public void SetComboDiscountText(long totalBet)
        {
            if (comboDiscountText != null)
            {
                // With credits off, no prices are read and the fixed label is shown.
                if (!IsCreditsEnabled)
                {
                    comboDiscountText.text = DISCOUNT_TEXT_DEFAULT;
                    return;
                }
                int costWild = productConfigModel.GetProductByName("wild_balls").creditTierDictionary[totalBet][0];
                int costPattern = productConfigModel.GetProductByName("bonus_patterns").creditTierDictionary[totalBet][0];
                int costExtra = productConfigModel.GetProductByName("extra_patterns").creditTierDictionary[totalBet][0];
                int costCombo = productConfigModel.GetProductByName("combo_pack").creditTierDictionary[totalBet][0];
                // The discount is how far the combo price falls below the three separate boosts.
                // Wild 10, bonus 20 and extra 30 sum to 60; a combo price of 45 gives 1 - 45/60 =
                // 0.25, which is shown as SAVE 25%. FloorToInt drops fractions, so 33.3 becomes
                // 33.
                float x = costWild + costPattern + costExtra;
                x = (1f - (   costCombo / (float)x)) ;
                x *= 100;
                comboDiscountText.text = string.Format(DISCOUNT_TEXT_ON_BET, Mathf.FloorToInt(x));
            }
        }

        public override void ToggleInteraction(InteractionVO vo)
        {
            base.ToggleInteraction(vo);
            // Reprices whenever the wager screen's interaction is toggled, so the labels reflect
            // the bet and purchase counts at that moment.
            if (vo.toggleObjectId == UIConstants.WAGER_SCREEN)
            {
                SetCredits();
            }
        }
    }
}
