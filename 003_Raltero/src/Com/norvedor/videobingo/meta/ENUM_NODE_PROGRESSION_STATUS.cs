/*
 * Node progress states, from LOCKED (0) to COMPLETED (3), in that order.
 */
namespace com.norvedor.videobingo.meta
{
    public enum ENUM_NODE_PROGRESSION_STATUS
    {
        LOCKED,
        UNLOCKED,
        INPROGRESS,
        COMPLETED,

    }
}
