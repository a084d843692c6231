/*
 * Shared show, hide, enable and disable contract for a keypad element.
 */
namespace Raltero.Slots.Keypad {
    
    public interface IKeypadElement
    {
        void Hide();

        void Show();

        void Enable();

        void Disable();
    }
}
