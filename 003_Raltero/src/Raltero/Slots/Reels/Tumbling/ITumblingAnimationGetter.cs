/*
 * Returns the tumbling animation settings that currently apply to the given reel.
 */
using UnityEngine;

namespace Raltero.Slots.Reels.Tumbling
{
    public interface ITumblingAnimationGetter {
        TumblingReelAnimConfig GetCurrentReelAnimationConfigForReel(int reelIndex);
    }
}
