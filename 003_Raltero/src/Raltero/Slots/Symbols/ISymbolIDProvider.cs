/*
 * Gives the wild and scatter symbol ids for the current game.
 */
namespace Raltero.Slots.Symbols {
    public interface ISymbolIDProvider {
        string GetWildSymbolID();
        string GetScatterSymbolID();
    }
}
