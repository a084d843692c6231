/*
 * Names the tile animations, and each member carries a Description string that differs from the
 * member name in spelling and case. Enum.ToString gives the member name, so code that needs the
 * text form has to read the attribute: WIN gives "WIN", not "TriggerWin".
 */
using System.ComponentModel;

namespace Raltero.Slots.Tiles.Factories {
    public enum TileAnimation {
        /// <summary>
        /// Numeric values follow this order, from ATTENTION at 0 to WIN_CONTINUE at 17, so
        /// inserting a member shifts every value after it.
        /// </summary>
        [Description( "TriggerAttention" )]
        ATTENTION,
        [Description( "TriggerWin" )]
        WIN,
        [Description( "TriggerIdle" )]
        IDLE,
        [Description( "TriggerWinBonusIntro" )]
        WIN_BONUS_INTRO,
        [Description( "TrigerWinBonusOutro" )]
        WIN_BONUS_OUTRO,
        [Description( "TriggerStop" )]
        STOP,
        [Description( "TriggerPotentialWin" )]
        POTENTIAL_WIN,
        [Description( "TriggerDim" )]
        DIM,
        [Description( "TriggerStopDim" )]
        STOP_DIM,
        [Description( "TriggerInstantStopDim" )]
        INSTANT_STOP_DIM,
        [Description( "TriggerInstantDim" )]
        INSTANT_DIM,
        [Description( "TriggerHide" )]
        HIDE,
        [Description( "TriggerShow" )]
        SHOW,
        [Description( "MysteryState" )]
        MYSTERY_STATE,
        [Description( "Multiplier" )]
        MULTIPLIER,
        [Description( "StackBool" )]
        STACK_BOOL,
        [Description( "HideBool" )]
        HIDE_BOOL,
        [Description( "TriggerWinContinue" )]
        WIN_CONTINUE
    }
}
