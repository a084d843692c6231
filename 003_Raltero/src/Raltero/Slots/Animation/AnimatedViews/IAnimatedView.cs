/*
 * An animated view with an ID that takes triggers and bool, int and float parameters addressed by
 * integer hash.
 */
namespace Raltero.Slots.Animation.AnimatedViews {
  public interface IAnimatedView {
    string ID { get; }

    void SetTrigger(int triggerHash);
    void SetBool(int parameterHash, bool value);
    void SetInt(int parameterHash, int value);
    void SetFloat(int parameterHash, float value);
  }
}
