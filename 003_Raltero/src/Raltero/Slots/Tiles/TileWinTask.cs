/*
 * Marker behaviours whose exit ends the waits for WIN_BONUS_INTRO and WIN_BONUS_OUTRO.
 */
using Raltero.Slots.Animation;

namespace Raltero.Slots.Tiles
{
    public class WinBonusIntroCompletedMechanimEvent : MechanimAnimationEvent {}

    public class WinBonusOutroCompletedMechanimEvent : MechanimAnimationEvent {}
}
