/*
 * Names seven values a message can draw on, from free spin counts to win totals and the win line
 * count.
 */
namespace Raltero.Slots.MessageDisplay.Tasks {
    using System;
    
    [Serializable]
    public enum MessageArgument {
        FREESPINS_TOTAL,
        FREESPINS_CURRENT,
        FREESPINS_AWARDED,
        RUNNING_TOTAL_WIN,
        TOTAL_WIN,
        SAVED_TOTAL_WIN,
        WIN_LINES_COUNT
    }
}
