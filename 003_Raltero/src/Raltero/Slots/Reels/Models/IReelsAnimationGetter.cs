/*
 * Returns the spin timing set that currently applies to the given reel index.
 */
using Raltero.Slots.Reels.Data;

namespace Raltero.Slots.Reels.Models
{
    public interface IReelsAnimationGetter {
        IReelSpinAnimationConfig GetCurrentReelAnimationConfigForReel(int reelIndex);
    }
}
