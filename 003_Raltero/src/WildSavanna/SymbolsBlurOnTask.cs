/*
 * Sets the provider's blur flag and blurs every registered symbol, then completes immediately.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace WildSavanna
{
    [SPKTask("SymbolsBlurOnTask")]
    public class SymbolsBlurOnTask : AbstractTask
    {
        private readonly ISymbolsProvider _symbolsProvider;

        public SymbolsBlurOnTask(ISymbolsProvider symbolsProvider)
        {
            _symbolsProvider = symbolsProvider;
        }

        public override void Execute()
        {
            // The flag is set first so that symbols registering with this provider later also
            // start blurred through BlurredSymbol.Init.
            _symbolsProvider.BlurOn = true;

            foreach (var symbol in _symbolsProvider.GetAllSymbols())
            {
                symbol.SetBlurEnabled(true);
            }

            Complete();
        }
    }
}
