/*
 * List of free-form string-keyed documents that both apply methods serialize as their request
 * body.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.promotions.Model
{
    public class PromotionV1DocsToPromoteModel : List<Dictionary<string, object>>
    {
        public PromotionV1DocsToPromoteModel ()
        {
        }
    }
}
