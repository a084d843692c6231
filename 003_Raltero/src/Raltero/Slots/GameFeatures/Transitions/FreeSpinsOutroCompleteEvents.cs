/*
 * Declares four empty MechanimAnimationEvent subtypes. FreeSpinsPopupOutro waits on the exits of
 * the outro fade-in and fade-out states through the last two.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Transitions
{
    public class FreeSpinsIntroCompleteEvent : MechanimAnimationEvent { }
    public class FreeSpinsOutroCompleteEvent : MechanimAnimationEvent { }
    public class FreeSpinsOutroFadeInCompleteEvent : MechanimAnimationEvent { }
    public class FreeSpinsOutroFadeOutCompleteEvent : MechanimAnimationEvent { }
}
