/*
 * Single-member enum naming the scatter attention sound.
 */
namespace Raltero.Slots.GameFeatures.ScatterAttention {

    public enum ScatterAttentionAudio {
        ScatterAttention
    }
}
