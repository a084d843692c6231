/*
 * Declares a parameterless delegate with no return value.
 */
namespace Raltero.Slots.Debug {
  public delegate void ClearDebugStateMachinePanel();
}
