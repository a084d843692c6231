/*
 * Marker state behaviour; the transition view treats entering its state as intro completion.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public class GameIntroCompleteEvent : MechanimAnimationEvent {
    }
}
