/*
 * Lets IAnimatedView instances be registered and deregistered by reference.
 */
namespace Raltero.Slots.Animation.AnimatedViews {
  public interface IAnimatedViewsRegistry {
    void Register(IAnimatedView view);
    void Deregister(IAnimatedView view);
  }
}
