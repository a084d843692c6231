/*
 * Maps a symbol id to another id per reel, as an interface or as a delegate, with two named
 * strategies.
 */
namespace Raltero.Slots.Symbols {
    public interface ISymbolIDModifier {
        string ModifySymbolID(string symbolId, int reelIndex);
    }

    public delegate string ModifySymbolID(string symbolId, int reelIndex);

    public enum SymbolIdModifierStrategy {
        RandomMathModel,
        MysteryFeature,
    }
}
