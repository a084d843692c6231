/*
 * Choices for a zero value: show nothing, the digit zero, or a substitute image.
 */
namespace Raltero.Slots.GameFeatures.Freespins {
    public enum DisplayZeroMode {
        SHOULD_DISPLAY_NOTHING,
        SHOULD_DISPLAY_ZERO,
        SHOULD_DISPLAY_SUBSTITUTE_IMAGE
    }
}
