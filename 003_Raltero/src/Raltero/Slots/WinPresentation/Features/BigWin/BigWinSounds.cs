/*
 * Sound keys for the big win transition, its end, and two coin shower variants.
 */
namespace Raltero.Slots.WinPresentation.Features.BigWin {
    public enum BigWinSounds {
        BIG_WIN_TRANSITION,
        BIG_WIN_END,
        BIG_WIN_COIN_SHOWER,
        BIG_WIN_FG_COIN_SHOWER
    }
}
