/*
 * Maps a payline id string to its int coordinate array.
 */
namespace Raltero.Slots.Wof10x.Paylines {
    public interface Wof2x4xIPaylineMapExecutor
    {
        int[] GetPaylineCoords(string paylineId);
    }
}
