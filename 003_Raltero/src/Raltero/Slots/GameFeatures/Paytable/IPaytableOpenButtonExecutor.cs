/*
 * Turns the button that opens the paytable on and off through Enable and Disable.
 */
namespace Raltero.Slots.GameFeatures.Paytable {

    public interface IPaytableOpenButtonExecutor {

        void Enable();

        void Disable();
    }
}
