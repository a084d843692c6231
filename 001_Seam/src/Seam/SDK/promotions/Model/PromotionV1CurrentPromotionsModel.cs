/*
 * List of promotion models that currentPromotion fills from a successful response.
 */
using System.Collections.Generic;

namespace Seam.SDK.promotions.Model
{
    public class PromotionV1CurrentPromotionsModel : List<PromotionV1PromotionModel>
    {
        public PromotionV1CurrentPromotionsModel ()
        {
        }
    }
}
