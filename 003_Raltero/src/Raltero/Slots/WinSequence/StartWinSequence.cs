/*
 * Parameterless task delegate, tagged TriggerStartWinSequence, that starts the win sequence.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.WinSequence {
    [SPKTask( "TriggerStartWinSequence" )]
    public delegate void StartWinSequence();
}
