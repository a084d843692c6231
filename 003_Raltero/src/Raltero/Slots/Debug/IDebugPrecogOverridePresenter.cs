/*
 * Binds a DebugPrecogOverride view and returns an override string.
 */
namespace Raltero.Slots.Debug {
  public interface IDebugPrecogOverridePresenter {
    void InitView(DebugPrecogOverride view);
    string Override();
  }
}
