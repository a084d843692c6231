/*
 * An immutable pair of a promotion action type and its integer value.
 */
namespace Frame.Purchases
{
    public class PromoAction
    {
        public readonly ActionType Type;
        public readonly int Value;

        public PromoAction(ActionType type, int value)
        {
            Type = type;
            Value = value;
        }
    }
}
