/*
 * Names six int operations, from SET through MODULUS, for the global value tasks.
 */
namespace Raltero.Slots.GlobalValues.Tasks {

    public enum IntOperation
    {
        SET,
        ADD,
        MINUS,
        MULTIPLY,
        DIVIDE,
        MODULUS
    }
}
