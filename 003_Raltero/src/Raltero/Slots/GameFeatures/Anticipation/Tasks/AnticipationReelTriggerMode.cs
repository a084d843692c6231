/*
 * Two modes naming the reel moment that triggers anticipation: slow-down or stop.
 */
namespace Raltero.Slots.GameFeatures.Anticipation.Tasks {
  public enum AnticipationReelTriggerMode {
    SLOW_DOWN,
    REEL_STOP
  }
}
