/*
 * Parameterless task delegate, tagged TriggerCompleteWinSequence, that completes the win sequence.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.WinSequence {
    [SPKTask( "TriggerCompleteWinSequence" )]
    public delegate void CompleteWinSequence();
}
