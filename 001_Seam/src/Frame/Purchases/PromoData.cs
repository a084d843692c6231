/*
 * Promotion details for a product. The applied list is fixed at construction, while Value and Type
 * stay freely assignable afterwards.
 */
using System.Collections.Generic;

namespace Frame.Purchases
{
    public class PromoData
    {
        public string Value;
        public ActionType Type;
        public readonly List<string> PromotionsApplied;

        public PromoData(List<string> promotionsApplied)
        {
            PromotionsApplied = promotionsApplied;
        }
    }
}
