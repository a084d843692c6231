/*
 * Names the big win camera transitions in and out.
 */
namespace Raltero.Slots.WinTiersSystem.Tasks
{
    public enum BigWinCameraTransitions
    {
        TRANSITION_IN,
        TRANSITION_OUT,
    }
}
