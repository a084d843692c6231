/*
 * Serializable list of symbol ids that are treated as wilds.
 */
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data
{
    [global::System.Serializable]
    public class StepperWildsConfiguration
    {
        public List<string> WildSymbols;
    }
}
