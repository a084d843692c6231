/*
 * Holds the list of payline arrays handed over by Populate, and Paylines stays null until Populate
 * runs.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Paytable
{
    public class PaylinesModel : IPaylinesModel {
        public List<int[]> Paylines { get; private set; }
    
        public void Populate(List<int[]> payLines) {
            Paylines = payLines;
        }
    }
}
