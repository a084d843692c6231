/*
 * Compile-time constants for one metagame: grid size, tween durations, piece padding, material
 * names and text templates with numbered placeholders.
 */
namespace com.norvedor.videobingo.meta.collection1
{
    public static class MetagameCollection1Constants
    {
        public const string METAGAME_ID                   = "TilePuzzleMiniGameEngine";

        /// <summary>
        /// With 2 rows and 3 columns the puzzle holds 2 * 3 = 6 pieces, so anything sized from
        /// these must multiply the two.
        /// </summary>
        public const int PUZZLE_ROW_COUNT                           = 2;
        public const int PUZZLE_COL_COUNT                           = 3;

        public const float SHOW_SCALE_TWEEN_DURATION                = 0.3F;   //Seconds
        public const float SHOW_SNAP_TWEEN_DURATION                 = 0.2F;   //Seconds
        public const float SHOW_ALPHA_TWEEN_DURATION                = 2.0F;   //Seconds
        public const float SHOW_TOOLTIP_ALPHA_TWEEN_DURATION        = 0.3F;   //Seconds
        /// <summary>
        /// Unlike the durations above, this one carries no unit note.
        /// </summary>
        public const float PUZZLE_PIECE_SWAP_TWEEN_DURATION         = 0.5f;

        /// <summary>
        /// Declared uint, so using it in signed int arithmetic needs a cast.
        /// </summary>
        public const uint PADDING_BETWEEN_PUZZLE_PIECES             = 8;

        public const string MATERIAL_DEFAULT                        = "DefaultMaterial";
        public const string MATERIAL_TINT                           = "TintMaterial";
        public const string MATERIAL_GRAY                           = "GrayMaterial";

        /// <summary>
        /// Templates use composite-format placeholders: {0} and {1} must be supplied in that order,
        /// and \n breaks the text onto separate lines.
        /// </summary>
        public const string TEXT_LOCKED                             = " {0} \n Locked ";
        public const string TEXT_UNLOCKED                           = " {0} \n {1} Tickets left ";
        /// <summary>
        /// Takes no arguments, so it can be shown without formatting.
        /// </summary>
        public const string TEXT_INPROGRESS                         = "In progress";
        public const string TEXT_COMPLETED                          = " {0} \n {1} Tokens \n Reward Collected! ";
        public const string TEXT_WON_COINS                          = "{0} Coins";

        public const float MAP_MARKER_MOVE_DURATION                 = 1F;
        public const int STRETCH_GOALS_BEGIN_ID                     = 9;
    }
}
