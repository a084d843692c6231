/*
 * Names one spin sound per reel, SpinReel1 to SpinReel10, valued 0 to 9 in order.
 */
namespace Raltero.Slots.Reels {
    public enum ReelSFXSpin  {
        SpinReel1,
        SpinReel2,
        SpinReel3,
        SpinReel4,
        SpinReel5,
        SpinReel6,
        SpinReel7,
        SpinReel8,
        SpinReel9,
        SpinReel10
    }
}
