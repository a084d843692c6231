/*
 * Holds the id that deletePromotion puts in place of {id}; a null id stops the call.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Path
{
    [JsonSerialization]
    public class DeletePromotionPathObject
    {
        public DeletePromotionPathObject()
        {
            
        }
            public string id { get; set; }
    }
}
