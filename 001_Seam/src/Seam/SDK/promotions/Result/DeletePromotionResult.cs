/*
 * Result for deletePromotion that carries only the base SeamResponse and no model.
 */
using Seam.SDK.Core;

namespace Seam.SDK.promotions.Result
{
    public class DeletePromotionResult : SeamBaseResult
    {
        public DeletePromotionResult() : base()
        {
        }
    }
}
