/*
 * Fixed strings and float timings for the race metagame: header labels, format strings, prefab
 * names, a locked-state marker, and animation, scroll and sequence timings.
 */
namespace com.norvedor.videobingo.meta.race
{
    public class MetaRaceConstants
    {
        public const string BET_HEADER = "SELECTED";
        public const string WIN_HEADER = "WINNINGS";
        /// <summary>
        /// Each format string takes one argument through string.Format, so LEVEL_NAME_TEXT with 3
        /// gives "Level 3" and WIN_TEXT with 1 gives "1 Place".
        /// </summary>
        public const string LEVEL_NAME_TEXT = "Level {0}";
        public const string WIN_TEXT = "{0} Place";
        public const string PREFAB_COIN = "PfCoin";
        public const string PREFAB_TOKEN_AWARD = "PfTokenAward";
        public const string PREFAB_COLLECTIBLE = "PfCollectible";
        public const string LOCKED_STATE = "LOCKED";
        public const string EXTRA_AWARD_TEXT = "{0} for Extra Juice";
        public const float NPC_MOVEMENT_SPEED = 1f;
        public const float MAP_SCROLL_DURATION = 0.8f;
        public const float COLLECTIBLES_ANIM_DURATION = 0.95f;
        public const float EXTRA_COLLECTIBLES_TOKEN_ANIM_DURATION = 2f;
        public const float TOKEN_REWARD_ANIM_DURATION = 0.95f;
        public const float COLLECTIBLES_ANIM_INTERVAL = 2.1f;
        public const float WAIT_DRINKS_FED_ANIM = 0.5f;
        public const float PODIUM_UPDATE_INTERVAL = 1.25f;
        public const float BET_METER_UPDATE_INTERVAL = 1.25f;
        public const float FINISH_SEQUENCE_INTERVAL = 1.5f;
        public const float TRACK_LAOD_TIME = 1f;
        public const float GAME_START_TIME = 2.5f;
        public const float NPC_FINISH_SEQUENCE_INTERVAL = 0.833f;
        /// <summary>
        /// The number of cells per screen differs by one depending on whether the start position is
        /// shown: 7 with it, 8 without.
        /// </summary>
        public const float CELL_PER_SCREEN_WITH_START_POSITION = 7f;
        public const float CELL_PER_SCREEN_WITHOUT_START_POSITION = 8f;
    }
}
