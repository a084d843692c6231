/*
 * Stores the game's paylines, each an int array, set through Populate and read through Paylines.
 */
namespace Raltero.Slots.GameFeatures.Paytable {
    using System.Collections.Generic;
    
    public interface IPaylinesModel {
        List<int[]> Paylines { get; }

        void Populate(List<int[]> payLines);
    }
}
