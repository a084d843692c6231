/*
 * Says whether scatters need animating, and returns the int row of the scatter symbol for a given
 * reel index.
 */
namespace Raltero.Slots.GameFeatures.ScatterAttention {
    public interface IAnimateScattersModel {

        bool IsScattersAnimationNeeded();

        int GetRowScatterSymbol(int reelIndex);
    }
}
