/*
 * Result handed to applyPromotion callbacks; its promoted-docs model is set only on a 200 response
 * and stays null otherwise.
 */
using Seam.SDK.Core;

namespace Seam.SDK.promotions.Result
{
    public class ApplyPromotionResult : SeamBaseResult
    {
        public ApplyPromotionResult() : base()
        {
        }
        public Seam.SDK.promotions.Model.PromotionV1PromotedDocsModel PromotionV1PromotedDocsModel { get; set; }
    }
}
