/*
 * List of free-form documents that both apply methods deserialize from a 200 response.
 */
using System.Collections.Generic;

namespace Seam.SDK.promotions.Model
{
    public class PromotionV1PromotedDocsModel : List<Dictionary<string, object>>
    {
        public PromotionV1PromotedDocsModel ()
        {
        }
    }
}
