/*
 * Sets a named animation trigger on the background.
 */
namespace Raltero.Slots.Background {
  public interface IBackgroundExecutor {
    void SetAnimationTrigger(string trigger);
  }
}
