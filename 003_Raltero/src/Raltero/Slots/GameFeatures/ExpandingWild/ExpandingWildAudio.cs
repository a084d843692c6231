/*
 * Two audio ids used by the expanding wild feature.
 */
namespace Raltero.Slots.GameFeatures.ExpandingWild {
  public enum ExpandingWildAudio {
    EXPAND_WILD,
    VO_WILD
  }
}
