/*
 * Task delegate, tagged TriggerWinCountup, that starts the win count-up with a Completed callback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinCountUp
{
    [SPKTask("TriggerWinCountup")]
    public delegate void TriggerWinCountUp(Action Completed);
}
