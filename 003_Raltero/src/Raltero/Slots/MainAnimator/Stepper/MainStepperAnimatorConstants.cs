/*
 * String and int constants for the stepper's main animator: name strings, spin type numbers,
 * highlight trigger names and name prefixes. C# const values are fixed into each caller when that
 * caller is built, so changing a value here needs those callers rebuilt. Each string is matched
 * only by its exact text.
 */
namespace Raltero.Slots.MainAnimator.Stepper {

    public static class MainStepperAnimatorConstants
    {
        /// <summary>
        /// The bool-style names begin with "Bool" and the trigger names with "Trigger", as
        /// LINE_INDICATOR_TOGGLE_PREFIX and the highlight constants show.
        /// </summary>
        public const string BOOL_SPIN = "BoolSpin";
        
        public const string SPIN_TYPE = "SpinType";
        public const string ANTICIPATION = "Anticipation";
        public const string NUDGE = "Nudge";
        public const string BIG_WIN = "BigWin";
        public const string PAYTABLE = "Paytable";

        public const string TRIGGER_STOP = "TriggerStop";
        public const string TRIGGER_INSTANT_STOP = "TriggerInstantStop";

        /// <summary>
        /// Spin type values count up by one, from NO_SPIN_TYPE at 0 to STACK_WIN_SPIN_TYPE at 5.
        /// </summary>
        public const int NO_SPIN_TYPE = 0;
        public const int STANDARD_SPIN_TYPE = 1;
        public const int ANTICIPATION_SPIN_TYPE = 2;
        public const int GOLD_WIN_SPIN_TYPE = 3;
        public const int WIN5X_SPIN_TYPE = 4;
        public const int STACK_WIN_SPIN_TYPE = 5;

        public const string HIGHLIGHTS_BLINK = "TriggerHighlights_Blink";
        public const string HIGHLIGHTS_BLINK_OFF = "TriggerHighlights_Blink_Off";
        public const string HIGHLIGHTS_ON = "TriggerHighlights_On";
        public const string HIGHLIGHTS_OFF = "TriggerHighlights_Off";

        public const string REEL_HIGHLIGHT_PREFIX = "ReelHighlight";

        public const string LINE_INDICATOR_PREFIX = "LineIndicator";
        /// <summary>
        /// This prefix shares no text with LINE_INDICATOR_PREFIX above, although their names are
        /// alike.
        /// </summary>
        public const string LINE_INDICATOR_TOGGLE_PREFIX = "BoolShowLineWins";
    }
}
