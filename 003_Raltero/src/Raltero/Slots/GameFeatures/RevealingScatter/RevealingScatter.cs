/*
 * Enums for the revealing scatter feature's sound cues, value names and award types, plus
 * ScatterInfo, which pairs an award type with an int amount.
 */
namespace Raltero.Slots.GameFeatures.RevealingScatter {

    public enum RevealingScatterSound {
        Loop,
        ShiftIntoPlace,
        StartRevealing,
        Revealed
    }
    public enum RevealingScatterValues {
        freespins,
        multiplier
    }

    public enum ScatterAwardType {
        Multipler,
        Spins
    }

    /// <summary>
    /// ScatterInfo is a value type, so assigning or passing it copies both fields.
    /// </summary>
    public struct ScatterInfo {
        public ScatterAwardType AwardType;
        public int AwardAmount;
    }
}
