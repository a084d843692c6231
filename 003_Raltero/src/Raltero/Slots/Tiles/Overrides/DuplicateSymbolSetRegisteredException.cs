/*
 * An exception type whose only data is the message passed to System.Exception.
 */
namespace Raltero.Slots.Tiles.Overrides {

    public class DuplicateSymbolSetRegisteredException : System.Exception {
        public DuplicateSymbolSetRegisteredException(string message) : base(message) { }
    }
}
