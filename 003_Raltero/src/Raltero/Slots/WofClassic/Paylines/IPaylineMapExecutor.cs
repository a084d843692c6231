/*
 * Maps a payline id string to its int coordinate array.
 */
namespace Raltero.Slots.WofClassic.Paylines {
    public interface IPaylineMapExecutor
    {
        int[] GetPaylineCoords(string paylineId);
    }
}
