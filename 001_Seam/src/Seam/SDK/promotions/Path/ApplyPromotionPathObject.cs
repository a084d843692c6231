/*
 * Holds the id that applyPromotion puts in place of {id}; a null id stops the call.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Path
{
    [JsonSerialization]
    public class ApplyPromotionPathObject
    {
        public ApplyPromotionPathObject()
        {
            
        }
            public string id { get; set; }
    }
}
