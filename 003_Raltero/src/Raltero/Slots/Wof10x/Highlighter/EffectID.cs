/*
 * Highlighter effect ids: a fire effect and a highlight effect.
 */
namespace Raltero.Slots.Wof10x.Highlighter {
    public enum EffectID {
        fireEffect,
        HighlightEffect,
    }
}
