/*
 * Shared limits, timing values and prefab name keys for the mystery metagame; the room fade level
 * is also passed to the progression screen info.
 */
namespace com.norvedor.videobingo.meta.mystery
{
    public class MetaMysteryConstants
    {
		public const int MAX_OBJECTS_TO_DISPLAY = 5;
		
		public const int FADE_PF_ROOM_LEVEL = 8;

		public const float ROOM_LOADINGSCREEN_DURATION = 0.5f;
		
		public const float HINT_DISPLAY_DURATION = 6f;

		public const float HINT_TEXTDISPLAY_DURATION = 3f;

		public const string PREFAB_AWARD_TEXT = "PfItemAwardText";

		public const string PREFAB_HINT_GLOW = "PfHintItem";

		public const string DEFAULT_CHARACTER_NAME = "Detective Daub";
	}
}
