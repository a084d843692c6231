/*
 * Rebuilds the minigame data each time the spin data provider reports an update, reading the
 * "bonus" dictionary from the spin's game-specific values. When no bonus entry exists or it is not
 * a string-keyed dictionary, a fresh MinigameData with no parsed values still replaces the
 * previous one, so values from an earlier spin do not carry over.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Parsers;
using System.Collections.Generic;

namespace Diamond.Minigame
{
    public class MinigameDataProvider : IMinigameDataProvider
    {
        public MinigameData Data { get; private set; }

        private ISpinDataProvider spinDataProvider = null;

        public MinigameDataProvider(ISpinDataProvider spinDataProvider)
        {
            this.spinDataProvider = spinDataProvider;
            this.spinDataProvider.SpinDataUpdated += OnSpinResultUpdated;
        }

        private void OnSpinResultUpdated()
        {
            MinigameData data = new MinigameData();

            object bonus = null;
            spinDataProvider.CurrentSpinResult.GameSpecificValues.TryGetValue("bonus", out bonus);

            // The as cast yields null for any other type, which skips parsing.
            Dictionary<string, object> parameters = bonus as Dictionary<string, object>;

            if (parameters != null)
            {
                data.totalWin = ParserTypes.Basic<int>(parameters, "totalWin");
                data.pick = ParserTypes.Basic<int>(parameters, "pick");
                data.extraMultiplier = ParserTypes.Basic<int>(parameters, "extraMultiplier");
                data.remaining = ParserTypes.List<int>(parameters, "remaining");
            }

            Data = data;
        }
    }
}
