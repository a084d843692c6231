/*
 * Gives a concrete, serializable list type for MechanimTileAnimationEventPayload values, backed by
 * ListWrapper's array.
 */
using Raltero.Slots.Tiles.Animation;

namespace Raltero.Slots.Utils
{
    [System.Serializable]
    public class AnimationPayloadList : ListWrapper<MechanimTileAnimationEventPayload>
    {
    }
}
