/*
 * Paged search response filled by searchPromotion. The data field holds the promotions, while
 * skip, limit, count and total are nullable, so an unset value reads as null instead of 0.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Model
{
    [JsonSerialization]
    public class PromotionV1PromotionSearchModel
    {
        public PromotionV1PromotionSearchModel()
        {
        }
        public int? skip {get;set;}
        public int? limit {get;set;}
        public int? count {get;set;}
        public int? total {get;set;}
        public List<Seam.SDK.promotions.Model.PromotionV1PromotionModel> data {get;set;}
    }
}
