/*
 * Enumerations for a saga map metagame: the NPC animation mode and the NPC animation state.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
    public enum SAGA_NPC_ANIM_TYPE
    {
        WALK_TO_MAIN_NODE,
        FLY_FOR_SUB_NODE_ONLY,
        REGULAR_MAP,
        SINGLE_NPC
    }

    public enum E_NPC_AnimState
    {
        Idle,
        Walk_Inprogress,
        Walk_To_Node,
        Walk_To_Finish,
        Move_To_Drop_Gift
    }
}
