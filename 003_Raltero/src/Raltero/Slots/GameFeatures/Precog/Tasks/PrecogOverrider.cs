/*
 * Delegate that takes no arguments and returns a string, the same type as SelectPrecog's
 * precogOverride parameter.
 */
namespace Raltero.Slots.GameFeatures.Precog.Tasks {

    public delegate string PrecogOverrider();
}
