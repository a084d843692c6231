/*
 * Synchronous work callback with no arguments and no result.
 */
namespace Raltero.Slots.Sequences {
    public delegate void ExecuteSyncMethod();
}
