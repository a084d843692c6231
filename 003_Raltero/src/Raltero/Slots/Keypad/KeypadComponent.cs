/*
 * IDs for the keypad elements, and the three states an element can be in.
 */
namespace Raltero.Slots.Keypad {
    
    public enum KeypadElementID
    {
        SPIN_BUTTON,
        WIN_BOX,
        AUTO_SPIN_WIDGET,
        BET_BOX,
        PAYTABLE_BUTTON,
        STOP_BUTTON,
        REMAINING_FREESPINS_BOX,
        FREESPINS_WIN_BOX,
        
        /// <summary>
        /// Numbering continues across the blank line from FREESPINS_WIN_BOX (7), so AUTO_SPIN_STOP
        /// is 8 and REMAINING_FREESPINS_BOX_SKIP is 10. Inserting a member earlier shifts every
        /// later value.
        /// </summary>
        AUTO_SPIN_STOP,
        SKIP_WIN_PRESENTATION_BUTTON,
        REMAINING_FREESPINS_BOX_SKIP,
    }

    public enum KeypadElementState
    {
        ENABLED,
        DISABLED,
        HIDDEN
    }
    
}
