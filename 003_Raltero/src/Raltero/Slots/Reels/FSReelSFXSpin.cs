/*
 * Names ten per-reel spin sounds, FSSpinReel1 to FSSpinReel10, valued 0 to 9.
 */
namespace Raltero.Slots.Reels {
    public enum FSReelSFXSpin  {
        FSSpinReel1,
        FSSpinReel2,
        FSSpinReel3,
        FSSpinReel4,
        FSSpinReel5,
        FSSpinReel6,
        FSSpinReel7,
        FSSpinReel8,
        FSSpinReel9,
        FSSpinReel10
    }
}
