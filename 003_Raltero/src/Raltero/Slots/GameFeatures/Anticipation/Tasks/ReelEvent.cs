/*
 * Names three reel motion moments: slow down, bounce back and stop.
 */
namespace Raltero.Slots.GameFeatures.Anticipation.Tasks {
  public enum ReelEvent {
    SLOW_DOWN,
    BOUNCE_BACK,
    STOP
  }
}
