/*
 * Result handed to currentPromotion callbacks; its promotion list is set only on a 200 response
 * and stays null otherwise.
 */
using Seam.SDK.Core;

namespace Seam.SDK.promotions.Result
{
    public class CurrentPromotionResult : SeamBaseResult
    {
        public CurrentPromotionResult() : base()
        {
        }
        public Seam.SDK.promotions.Model.PromotionV1CurrentPromotionsModel PromotionV1CurrentPromotionsModel { get; set; }
    }
}
