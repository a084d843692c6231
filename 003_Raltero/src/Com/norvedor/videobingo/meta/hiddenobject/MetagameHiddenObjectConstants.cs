/*
 * Shared constants for the hidden-object game: effect and prefab names, a display limit, hint
 * durations in seconds and status texts. The {0} and {1} placeholders in those texts are filled by
 * string formatting.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetagameHiddenObjectConstants
    {
        public const string COMPLETION_FX = "Completion-FX";
        public const string INPROGRESS_FX = "InProgress-FX";

        public const string COMPLETION_PARTICLE = "RevealParticl _Jan18";
        
        public const int MAX_OBJECTS_TO_DISPLAY = 5;
        
        public const float HINT_DISPLAY_DURATION = 6f;
        public const float HINT_TEXTDISPLAY_DURATION = 3f;
        
        public const string PREFAB_AWARD_TEXT = "PfHiddenObjectFloatText";

        public const string AWARD_TEXT_STRING = "{0}";

        public const string LOCKED_STATUS_TEXT = "Collect more Pearls to unlock!";

        public const string UNLOCKED_STATUS_TEXT = "{0} Pearls left";

        /// <summary>
        /// Two placeholders split by a newline, so the formatted text spans two lines.
        /// </summary>
        public const string COMPLETED_STATUS_TEXT = "{0} from\n{1}";

    }
}
