/*
 * Marker state behaviour; the transition view treats leaving its state as the splash-screen fade
 * ending.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.RichesOfEgypt.Transitions {
    public class GameIntroSplashScreenFadeCompleteEvent : MechanimAnimationEvent {
    }
}
