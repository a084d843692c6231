/*
 * Declares a promotion view that takes a Promotion, toggles active state and handles the
 * promotion's end.
 */
using Frame.Purchases;

namespace Raltero.Modules.Promotions
{
    public interface IPromotionView
    {
        void SetPromoView(Promotion promotion);
        void SetPromotionActive(bool active);
        void OnPromotionEnds();
    }
}
