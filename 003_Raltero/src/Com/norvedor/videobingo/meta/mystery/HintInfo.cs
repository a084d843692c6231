/*
 * A value type describing one hint, identified only by an item id.
 */
namespace com.norvedor.videobingo.meta.mystery
{
    public struct HintInfo
    {
        public int itemId;
    }
}
