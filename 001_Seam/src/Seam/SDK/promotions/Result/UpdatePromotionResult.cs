/*
 * Result handed to updatePromotion callbacks; its promotion model is set only on a 200 response
 * and stays null otherwise.
 */
using Seam.SDK.Core;

namespace Seam.SDK.promotions.Result
{
    public class UpdatePromotionResult : SeamBaseResult
    {
        public UpdatePromotionResult() : base()
        {
        }
        public Seam.SDK.promotions.Model.PromotionV1PromotionModel PromotionV1PromotionModel { get; set; }
    }
}
