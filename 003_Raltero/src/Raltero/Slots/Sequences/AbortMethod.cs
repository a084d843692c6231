/*
 * Callback with no arguments and no result, named for aborting.
 */
namespace Raltero.Slots.Sequences {
    public delegate void AbortMethod();
}
