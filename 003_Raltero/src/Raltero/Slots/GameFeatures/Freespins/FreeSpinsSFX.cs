/*
 * Sound effect ids for wheel intro, outro and spinning, the last free spin, and retrigger.
 */
namespace Raltero.Slots.GameFeatures.Freespins {
    public enum FreeSpinsSFX {
        WheelIntro,
        WheelOutro,
        LastFreeSpin,
        WheelSpinning,
        Retrigger,
    }
}
