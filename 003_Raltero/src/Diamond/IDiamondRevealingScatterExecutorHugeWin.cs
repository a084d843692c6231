using System;
using System.Collections.Generic;
using Raltero.Slots.Tiles;

namespace Diamond
{
    /// <summary>
    /// Starts the huge-win scatter animation and raises Completed when done.
    /// </summary>
    public interface IDiamondRevealingScatterExecutorHugeWin
    {
        void Show_Anim();

        void ShowScattersFromPosition(List<ITileView> scatterTiles, int freespinsAmount, int multiplierAmount, string symbolName);

        void SetScattersVisible();
        event Action Completed;
    }
}
