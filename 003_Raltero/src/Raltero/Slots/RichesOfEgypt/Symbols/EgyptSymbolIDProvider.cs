/*
 * Returns the fixed IDs this game uses for its wild ("Z") and scatter ("S") symbols.
 */
namespace Raltero.Slots.RichesOfEgypt.Symbols {
    using Slots.Symbols;
    public class EgyptSymbolIDProvider : ISymbolIDProvider {
        private static string WILD = "Z";
        private static string SCATTER = "S";

        public string GetWildSymbolID() {
            return WILD;
        }

        public string GetScatterSymbolID() {
            return SCATTER;
        }
    }
}
