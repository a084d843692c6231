/*
 * Names the per-reel stop sounds, valued from 0 in declaration order.
 */
namespace Raltero.Slots.Reels {
    public enum ReelSFXStop  {
        StopReel1,
        StopReel2,
        StopReel3,
        StopReel4,
        StopReel5,
        StopReel6,
        StopReel7,
        StopReel8,
        StopReel10
    }
}
