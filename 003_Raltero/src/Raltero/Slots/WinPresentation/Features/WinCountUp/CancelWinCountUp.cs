/*
 * Parameterless task delegate, tagged CancelWinCountup, that cancels the win count-up.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    [SPKTask("CancelWinCountup")]
    public delegate void CancelWinCountUp();
}
