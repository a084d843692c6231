/*
 * Token award kinds for the race metagame, numbered explicitly from 0 to 3.
 */
namespace com.norvedor.videobingo.meta.race
{
    public enum E_META_TOKEN_AWARD_TYPE
    {
        TOKEN = 0,
        EXTRA_ITEM = 1,
        POSITION = 2,
        LEVEL_COMPLETE = 3
    }
}
