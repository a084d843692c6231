/*
 * Looks up tumbling reel settings by animation name and reel config index.
 */
namespace Raltero.Slots.Reels.Tumbling {
    public interface ITumblingReelsConfig {
        TumblingReelAnimConfig GetReelConfig(string animation, int reelConfigIndex);
    }
}
