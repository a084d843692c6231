/*
 * Marker state behaviour that AnticipationOnReelView finds on its animator to learn when the
 * anticipation state exits.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    public class AnticipationCompletedMechanimEvent : MechanimAnimationEvent
    {
    }
}
