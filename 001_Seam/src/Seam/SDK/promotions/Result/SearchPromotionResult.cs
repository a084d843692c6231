/*
 * Result handed to searchPromotion callbacks; its search model is set only on a 200 response and
 * stays null otherwise.
 */
using Seam.SDK.Core;

namespace Seam.SDK.promotions.Result
{
    public class SearchPromotionResult : SeamBaseResult
    {
        public SearchPromotionResult() : base()
        {
        }
        public Seam.SDK.promotions.Model.PromotionV1PromotionSearchModel PromotionV1PromotionSearchModel { get; set; }
    }
}
