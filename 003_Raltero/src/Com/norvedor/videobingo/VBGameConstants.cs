/*
 * Holds game-wide limits and string keys for the game id, feature-config lookups and a default
 * coroutine name, as consts that C# copies into every place that uses them.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
	public class VBGameConstants
	{
		public const int META_DAUB_ID = 12;
		public const int CARDS_COUNT_REQ_FOR_SWIPE = 3;
		public const int MAX_COLLECTIBLE_COUNT = 999;
		public const int GAME_END_TIMER_VALUE = 60;
		public const string VB_GAME_ID = "video_bingo";
		public const string FEATURE_CONFIG_KEY = "vbsideloading";
		public const string FEATURE_CONFIG_DEFAULT_KEY_VALUE = "default_tlc";
		public const string COROUTINE_KEY_DEFAULT = "Default-Coroutine";
		public const int FREE_POWERUP_ANALYTIC_COUNT = 100;
        public const string METAGAME_ENABLED_FEATURE_CONFIG_KEY = "videobingo.metagame.isEnabled";
    }
}
