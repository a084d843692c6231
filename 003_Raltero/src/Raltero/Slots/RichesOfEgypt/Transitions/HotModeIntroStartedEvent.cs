/*
 * Marker state behaviour; entering its state makes the transition view start the hot-mode sound.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public class HotModeIntroStartedEvent : MechanimAnimationEvent {
    }
}
