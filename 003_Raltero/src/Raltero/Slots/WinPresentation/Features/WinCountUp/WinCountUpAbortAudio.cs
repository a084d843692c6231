/*
 * Single sound key for aborting the win count-up.
 */
namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    public enum WinCountUpAbortAudio
    {
        WinCountUpAbort,
    }
}
