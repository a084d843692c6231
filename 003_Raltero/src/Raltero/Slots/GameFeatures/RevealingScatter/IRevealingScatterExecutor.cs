/*
 * Shows scatters from a list of ITileView positions with free spin and multiplier amounts, makes
 * the scatters visible on request, and raises Completed with no arguments.
 */
namespace Raltero.Slots.GameFeatures.RevealingScatter {
    using System;
    using System.Collections.Generic;
    using Raltero.Slots.Tiles;

    public interface IRevealingScatterExecutor {
        void ShowScattersFromPosition(List<ITileView> scatterPositions, int freespinsAmount, int multiplierAmount);

        void SetScattersVisible();
        event Action Completed;
    }
}
