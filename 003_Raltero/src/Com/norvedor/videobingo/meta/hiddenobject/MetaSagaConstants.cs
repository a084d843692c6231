/*
 * Shared constants for the saga screens: timing values, scale and offset values, format strings
 * for tooltips and level labels, NPC animation names and prefab names.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaSagaConstants
	{
		public const float NPC_WALK_DURATION = 3f;
		public const float NPC_FLY_DURATION = 4f;
		public const float DROP_ITEM_DURATION = 2f;
		public const float CANVAS_SCALE_FACTOR = 64f;
		public const float NPC_POSITION_OFFSET = 160f;
		public const float DROP_ITEMS_SPAWN_INTERVAL = 0.35f;
		public const int MIN_ITEM_COUNT_FOR_GIFT_STACK = 2;

		public const string LOCKED_TOOLTIP_TEXT = "LOCKED";
		/// <summary>
		/// The {0} placeholders take a value through composite formatting; for example, 5 gives "5
		/// Left" here and "Level 5" with LEVEL_NAME_TEXT.
		/// </summary>
		public const string UNLOCKED_TOOLTIP_TEXT = "{0} Left";
		public const string COMPLETED_TOOLTIP_TEXT = "Reward Collected";
		public const string TOKEN_TOOLTIP_TEXT = "{0} Tokens";
		public const string LEVEL_NAME_TEXT = "Level {0}";

		public const string NPC_ANIM_IDLE = "Idle1";
		public const string NPC_ANIM_WALK_ACTION = "Main1";
		public const string NPC_ANIM_FLY_ACTION = "animation";
		
		public const string PREFAB_AWARD_TEXT = "PfSubNodeReward";
		public const string PREFAB_DROP_ITEM = "PfDropItem";

		public const float LEVEL_REWARD_POPUP_DELAY = 0.7f;

	}
}
