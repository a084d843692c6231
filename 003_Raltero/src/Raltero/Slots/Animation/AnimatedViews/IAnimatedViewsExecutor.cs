/*
 * Mirrors IAnimatedView's setters with a leading view ID, so callers address views by ID instead
 * of by reference.
 */
namespace Raltero.Slots.Animation.AnimatedViews {
  public interface IAnimatedViewsExecutor {
    void SetTrigger(string animatedViewID, int triggerHash);
    void SetBool(string animatedViewID, int parameterHash, bool value);
    void SetInt(string animatedViewID, int parameterHash, int value);
    void SetFloat(string animatedViewID, int parameterHash, float value);
  }
}
