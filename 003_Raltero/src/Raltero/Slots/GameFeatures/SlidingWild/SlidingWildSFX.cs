/*
 * Single-member enum naming the sound for sliding a wild.
 */
namespace Raltero.Slots.GameFeatures.SlidingWild {

    public enum SlidingWildSFX {
        SlideWild
    }
}
