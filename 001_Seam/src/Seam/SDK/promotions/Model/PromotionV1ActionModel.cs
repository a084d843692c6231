/*
 * JSON-serializable action of a promotion, holding a type string, an integer value and a field
 * name.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Model
{
    [JsonSerialization]
    public class PromotionV1ActionModel
    {
        public PromotionV1ActionModel()
        {
        }
        public string type {get;set;}
        public int value {get;set;}
        public string field {get;set;}
    }
}
