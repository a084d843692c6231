/*
 * Abstract base with only a protected constructor, so only subclasses can be instantiated.
 */
namespace Frame.Purchases
{
    public abstract class BaseOriginalData
    {
        protected BaseOriginalData() { }
    }
}
