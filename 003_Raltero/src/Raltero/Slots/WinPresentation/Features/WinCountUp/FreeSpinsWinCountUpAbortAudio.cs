/*
 * Single sound key for aborting the win count-up during free spins.
 */
namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    public enum FreeSpinsWinCountUpAbortAudio
    {
        FreeSpinsWinCountUpAbort,
    }
}
