using System;
using System.Collections.Generic;
using Raltero.Slots.Tiles;

namespace Diamond
{
    /// <summary>
    /// Shows the jackpot-win scatters from tile positions and raises Completed when done.
    /// </summary>
    public interface IDiamondRevealingScatterExecutorJackpotWin
    {
        void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount, string symbolName);

        event Action Completed;
    }
}
