/*
 * Enumerations for a dice board metagame: token award kinds, character animation states, tile
 * award kinds, tile types and tile sprite types.
 */
namespace com.norvedor.videobingo.meta.diceBoard
{
    /// <summary>
    /// Values are set explicitly, so reordering members keeps their numbers; the race enum of the
    /// same name uses 2 for POSITION instead.
    /// </summary>
    public enum E_META_TOKEN_AWARD_TYPE
    {
        TOKEN = 0,
        EXTRA_ITEM = 1,
        BUCKET = 2,
        LEVEL_COMPLETE = 3
    }

    public enum AnimType
    {
        None = 0,
        Back_Walk = 1,
        Front_Walk = 2,
        Celebration = 3,
        Idle_Back = 4,
        Idle_Front = 5,
    }

    public enum E_META_TILE_AWARD_TYPE
    {
        NONE = 0,
        TOKEN = 1,
        ITEM = 2,
        DICE = 3
    }

    public enum E_META_BOARD_TILE_TYPE
    {
        NORMAL,
        TOKEN,
        CANDY1,
        CANDY2,
        CANDY3,
        CANDY4,
        DEFAULT,
        NONE
    }

    /// <summary>
    /// Each candy has a plain and a _GROUP sprite, giving ten members here.
    /// </summary>
    public enum E_META_BOARD_TILE_SPRITE_TYPE
    {
        NORMAL,
        TOKEN,
        CANDY1,
        CANDY1_GROUP,
        CANDY2,
        CANDY2_GROUP,
        CANDY3,
        CANDY3_GROUP,
        CANDY4,
        CANDY4_GROUP
    }
}
