/*
 * Names six game-specific value keys, Multiplier to FreespinsRemaining, valued 0 to 5.
 */
namespace Raltero.Slots.RichesOfEgypt {
    public enum GameSpecificValues { Multiplier, Freespins, HotMode, WildReels, RunningTotalWin, FreespinsRemaining }
}
