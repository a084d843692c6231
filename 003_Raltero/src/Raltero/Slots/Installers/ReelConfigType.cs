/*
 * Reel layout kinds, where NORMAL is an alias rather than a fourth kind.
 */
namespace Raltero.Slots.Installers {

    public enum ReelConfigType {
        VIDEO_SLOTS,
        STEPPER,
        TUMBLING_REELS,
        /// <summary>
        /// NORMAL equals VIDEO_SLOTS (0), so the two compare equal and a switch cannot list both as
        /// cases.
        /// </summary>
        NORMAL = VIDEO_SLOTS,
    }
}
