/*
 * Switches the keypad to a mode named by a string.
 */
namespace Raltero.Slots.Keypad {
    
    public interface IGlobalKeypadExecutor
    {
        void SetMode(string modeName);
    }
}
