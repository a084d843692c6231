/*
 * Shared constants for the dice board: prefab names, display text templates and timing values.
 */
namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardConstants
    {
        public const float LOADINGSCREEN_DURATION = 0.5f;
        
        public const string PREFAB_TOKEN_AWARD = "PfCoinAward";
        public const string PREFAB_ITEM_AWARD = "PfItemAward";
        public const string PREFAB_EXTRA_ITEM_AWARD = "PfExtraAward";
		public const string PREFAB_BUCKET_AWARD = "PfBucketAward";
        
        public const string PREFAB_CELEBRATE_PARTICLE = "PfCelebrateEffect";

        /// <summary>
        /// Each template takes one value in its {0} placeholder; for example, formatting
        /// LEVEL_NAME_TEXT with 3 gives "Level 3".
        /// </summary>
        public const string EXTRA_AWARD_TEXT   = "{0} for Extra Candy";
        public const string BUCKET_AWARD_TEXT   = "{0} for Bucket full";
	    public const string LEVEL_NAME_TEXT = "Level {0}";
	    
	    public const float NPC_MOVEMENT_SPEED = 1f;
        public const float WAIT_TIME_TO_SHOW_ITEM = 1f;
        public const float ANIM_DURATION = 2f;
    }
}
