/*
 * Holds the id that both readPromotion overloads put in place of {id}; a null id stops the call.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Path
{
    [JsonSerialization]
    public class ReadPromotionPathObject
    {
        public ReadPromotionPathObject()
        {
            
        }
            public string id { get; set; }
    }
}
