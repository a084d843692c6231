/*
 * Holds the id that updatePromotion puts in place of {id}; a null id stops the call.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Path
{
    [JsonSerialization]
    public class UpdatePromotionPathObject
    {
        public UpdatePromotionPathObject()
        {
            
        }
            public string id { get; set; }
    }
}
