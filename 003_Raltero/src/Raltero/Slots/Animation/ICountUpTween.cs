/*
 * Declares a count-up from valueFrom to valueTo over seconds, stepped by Tick(deltaTime).
 */
namespace Raltero.Slots.Animation {
  public interface ICountUpTween {
    void Init(long valueFrom, long valueTo, float timeInSeconds);

    long Tick(float deltaTime);

    double LastTickExcessTime { get; }
    long CurrentValue { get; }

    bool IsFinished();
  }
}
