/*
 * Task delegate, tagged StartWinlines, that starts win lines with a Completed callback.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    [SPKTask("StartWinlines")]
    public delegate void StartWinLines( Action Completed );
}
