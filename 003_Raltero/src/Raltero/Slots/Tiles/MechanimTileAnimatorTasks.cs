using Raltero.Slots.Animation;

namespace Raltero.Slots.Tiles
{
    /// <summary>
    /// Listens for animator animation end
    /// </summary>
    public class AttentionCompletedMechanimEvent : MechanimAnimationEvent {}

    /// <summary>
    /// Listens for animator animation end
    /// </summary>
    public class WinCompletedMechanimEvent : MechanimAnimationEvent {}
}
