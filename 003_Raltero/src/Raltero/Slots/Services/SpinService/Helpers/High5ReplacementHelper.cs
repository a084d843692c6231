/*
 * Turns a record's replacement symbol ids into symbol names by looking each up in the symbols
 * model, keeping their order; a null list gives an empty list.
 */
using System.Collections.Generic;
using Raltero.Slots.Extensions;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.MathModel.Pelvonia;
using UnityEngine;

namespace Raltero.Slots.Services.SpinService.Helpers
{
    public class High5ReplacementHelper
    {
        public static List<string> GetReelReplacements(IHigh5SymbolsModel high5SymbolsModel, List<int> replacements)
        {
            List<string> reelReplacements = new List<string>();

            if (replacements != null)
                replacements.ForEach(x => reelReplacements.Add(high5SymbolsModel.GetSymbolForId(x).Name));

            return reelReplacements;
        }
    }
}
