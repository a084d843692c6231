/*
 * Sound cues for user interaction with the spin, stop and skip buttons, the bet controls, fast
 * play, the paytable and the autoplay menu. Members run from 0 for SpinButtonTouched to 14 for
 * SkipButtonTouched.
 */
namespace Raltero.Slots.Keypad {

    public enum UserInteractionSFX {

        SpinButtonTouched,
        StopButtonTouched,
        BetIncreasedTouched,
        BetDecreasedTouched,
        FastplayOn,
        FastplayOff,
        PaytableOpenButtonTouched,
        PaytableClosedButtonTouched,
        PaytableBackward,
        PaytableForward,
        AutoplayMenuOpened,
        AutoplayMenuClosed,
        AutoplaySelection,
        AutoplayStopped,
        SkipButtonTouched,
    }
}
