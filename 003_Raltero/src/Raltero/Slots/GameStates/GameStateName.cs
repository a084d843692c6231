/*
 * Holds the state names that states report through their Name property. The state machines compare
 * a state's name against IDLE, ignoring case, to decide whether entering that state should also
 * run the idle delegate.
 */
using Raltero.Slots.GameStates.States;

namespace Raltero.Slots.GameStates
{
    /// <summary>
    /// The fields are static readonly rather than const, so they cannot serve as case labels in a
    /// switch.
    /// </summary>
    public class GameStateName
    {
        public static readonly string LOADING = "LOADING";
        public static readonly string IDLE = "IDLE";
        public static readonly string SPINNING = "SPINNING";
        public static readonly string FREESPINS = "FREESPINS";
        public static readonly string WIN_PRESENTATION = "WIN_PRESENTATION";
        public static readonly string NOT_ENOUGH_COINS = "NOT_ENOUGH_COINS";
        public static readonly string WIN = "WIN";
        public static readonly string NO_WIN = "NO_WIN";
        public static readonly string ENTER_FREESPINS = "ENTER_FREESPINS";
        public static readonly string EXIT_FREESPINS = "EXIT_FREESPINS";
        public static readonly string FREESPINS_IDLE = "FREESPINS_IDLE";
        public static readonly string FREESPINS_SPINNING = "FREESPINS_SPINNING";
        public static readonly string FREESPINS_WIN_PRESENTATION = "FREESPINS_WIN_PRESENTATION";
        public static readonly string FREESPINS_WIN = "FREESPINS_WIN";
        public static readonly string FREESPINS_NO_WIN = "FREESPINS_NO_WIN";
    }
}
