using System;
using System.Collections.Generic;
using Raltero.Slots.Tiles;

namespace Diamond
{
    /// <summary>
    /// Shows scatters from tile positions, naming the scatter symbol, and raises Completed when done.
    /// </summary>
    public interface IDiamondRevealingScatterExecutor
    {
        void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount, string symbolName);

        void SetScattersVisible();
        event Action Completed;
    }
}
